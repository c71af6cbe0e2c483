using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Provides the instruments parameter management commands.
/// </summary>
public sealed class ParameterManagement : DataExchange, IParameterManagement
{
    #region Constants

    /// <summary>
    /// Valid user settings IDs form the closed range 1 to 3; every user settings method rejects
    /// values outside it before any device access.
    /// </summary>
    private const ushort MinimalSettingsId = 1;
    private const ushort MaximalSettingsId = 3;

    #endregion

    #region Fields

    /// <summary>
    /// These items stay null until InitObjectItems succeeds, and ResetObjectItems sets them back to
    /// null after any failed lookup.
    /// </summary>
    private IDeviceObjectItem _storeSettingsObjectItem;
    private IDeviceObjectItem _loadSettingsObjectItem;
    private IDeviceObjectItem _deleteSettingsObjectItem;
    private IDeviceObjectItem _storeFactoryDefaultSettingsObjectItem;
    private IDeviceObjectItem _loadFactoryDefaultSettingsObjectItem;
    private IDeviceObjectItem _loadFactoryDefaultSettingsWithoutAdjustmentsObjectItem;
    private IDeviceObjectItem _hasFactoryDefaultSettingsObjectItem;
    private IDeviceObjectItem _storeUserSettingsObjectItem;
    private IDeviceObjectItem _loadUserSettingsObjectItem;
    private IDeviceObjectItem _loadUserSettingsWithoutAdjustmentsObjectItem;
    private IDeviceObjectItem _deleteUserSettingsObjectItem;
    private IDeviceObjectItem _hasUserSettingsObjectItem;

    #endregion

    #region Constructors

    /// <summary>
    /// Object items are looked up in the constructor, so a failed lookup leaves the instance built
    /// but with null items and no exception.
    /// </summary>
    private ParameterManagement(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        InitObjectItems();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterManagement"/> class.
    /// </summary>
    /// <param name="topConIo">TopCon communication object.</param>
    /// <param name="device">The device the data exchange object works with.</param>
    public ParameterManagement(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
        : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {
    }

    #endregion

    #region IParameterManagement Members

    /// <summary>
    /// Store all configuration and user parameters to a non-volatile memory.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool StoreSettings(byte callerId)
    {
        // The command is triggered by writing the value 1; the method reports true whenever
        // WriteValue returns without throwing.
        WriteValue(_storeSettingsObjectItem, (ushort)1, callerId);
        return true;
    }

    /// <summary>
    /// Load all configuration and user parameters from a non-volatile memory.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool LoadSettings(byte callerId)
    {
        WriteValue(_loadSettingsObjectItem, (ushort)1, callerId);
        return true;
    }

    /// <summary>
    /// Delete all configuration and user parameters from a non-volatile memory.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool DeleteSettings(byte callerId)
    {
        WriteValue(_deleteSettingsObjectItem, (ushort)1, callerId);
        return true;
    }

    /// <summary>
    /// Store all configuration and user parameters as factory default settings to a non-volatile memory.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool StoreFactoryDefaultSettings(byte callerId)
    {
        WriteValue(_storeFactoryDefaultSettingsObjectItem, (ushort)1, callerId);
        return true;
    }

    /// <summary>
    /// Load all factory default configuration and user parameters from a non-volatile memory.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool LoadFactoryDefaultSettings(byte callerId)
    {
        WriteValue(_loadFactoryDefaultSettingsObjectItem, (ushort)1, callerId);
        return true;
    }

    /// <summary>
    /// Load all factory default configuration and user parameters from a non-volatile memory without
    /// applying any adjustments.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool LoadFactoryDefaultSettingsWithoutAdjustments(byte callerId)
    {
        WriteValue(_loadFactoryDefaultSettingsWithoutAdjustmentsObjectItem, (ushort)1, callerId);
        return true;
    }

    /// <summary>
    /// Check if non-volatile memory contains factory default settings.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if factory settings are available, otherwise false.</returns>
    public bool HasFactoryDefaultSettings(byte callerId)
    {
        // Starts at 0, so the method yields false unless the device reports a nonzero value.
        ushort result = 0;
        ReadValue(_hasFactoryDefaultSettingsObjectItem, ref result, callerId);
        return result != 0;
    }

    /// <summary>
    /// Store all configuration and user parameters under a specific individual setting ID to a non-volatile memory.
    /// </summary>
    /// <param name="settingsId"> The user settings ID to use. Must be in the range from 1 up to 3. </param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool StoreUserSettings(ushort settingsId, byte callerId)
    {
        // The range is checked on the host so an invalid ID never reaches the device, for example
        // 0 or 4 throw while 1, 2 and 3 pass.
        if (settingsId < MinimalSettingsId || settingsId > MaximalSettingsId)
        {
            throw new ArgumentOutOfRangeException(nameof(settingsId));
        }

        // For user settings the settings ID itself is the written value, unlike the general
        // commands which write 1.
        WriteValue(_storeUserSettingsObjectItem, settingsId, callerId);
        return true;
    }

    /// <summary>
    /// Load all configuration and user parameters of a specified setting ID from a non-volatile memory.
    /// </summary>
    /// <param name="settingsId"> The user settings ID to use. Must be in the range from 1 up to 3. </param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool LoadUserSettings(ushort settingsId, byte callerId)
    {
        if (settingsId < MinimalSettingsId || settingsId > MaximalSettingsId)
        {
            throw new ArgumentOutOfRangeException(nameof(settingsId));
        }

        WriteValue(_loadUserSettingsObjectItem, settingsId, callerId);
        return true;
    }

    /// <summary>
    /// Load all configuration and user parameters of a specified setting ID from a non-volatile memory
    /// without applying any adjustments.
    /// </summary>
    /// <param name="settingsId"> The user settings ID to use. Must be in the range from 1 up to 3. </param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool LoadUserSettingsWithoutAdjustments(ushort settingsId, byte callerId)
    {
        if (settingsId < MinimalSettingsId || settingsId > MaximalSettingsId)
        {
            throw new ArgumentOutOfRangeException(nameof(settingsId));
        }

        WriteValue(_loadUserSettingsWithoutAdjustmentsObjectItem, settingsId, callerId);
        return true;
    }

    /// <summary>
    /// Delete all configuration and user parameters of a specified setting ID from a non-volatile memory.
    /// </summary>
    /// <param name="settingsId"> The user settings ID to use. Must be in the range from 1 up to 3. </param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if successful.</returns>
    public bool DeleteUserSettings(ushort settingsId, byte callerId)
    {
        if (settingsId < MinimalSettingsId || settingsId > MaximalSettingsId)
        {
            throw new ArgumentOutOfRangeException(nameof(settingsId));
        }

        WriteValue(_deleteUserSettingsObjectItem, settingsId, callerId);
        return true;
    }

    /// <summary>
    /// Check if non-volatile memory contains user settings of a specified setting ID.
    /// </summary>
    /// <param name="settingsId"> The user settings ID to use. Must be in the range from 1 up to 3. </param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> True if user settings are available, otherwise false.</returns>
    public bool HasUserSettings(ushort settingsId, byte callerId)
    {
        if (settingsId < MinimalSettingsId || settingsId > MaximalSettingsId)
        {
            throw new ArgumentOutOfRangeException(nameof(settingsId));
        }

        // The existence check is done by writing the ID, and the device signals a missing set by
        // failing the function.
        try
        {
            WriteValue(_hasUserSettingsObjectItem, settingsId, callerId);
            return true;
        }
        catch (ValueItemException exception)
        {
            // Only a failed function execution is read as a missing set; every other value item
            // error propagates unchanged.
            if (exception.Result == CommResultT.ETalkResultApplicationSpecificProblem)
            {
                // requested parameter set not existing
                return false;
            }
            throw;
        }
    }
    #endregion

    #region DataExchange

    /// <summary>
    /// Retrieves all necessary object items.
    /// </summary>
    public override bool InitObjectItems()
    {
        // All twelve items come from the FactoryAndUserSettings group for this device type.
        DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        EFunctionsGroups functionGroup = EFunctionsGroups.FactoryAndUserSettings;
        Exception exception = null;

        // Both exception kinds are caught so one missing object stops the whole init, and the
        // class is never left half initialized.
        try
        {
            _storeSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementStoreSettings);
            _loadSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementLoadSettings);
            _deleteSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementDeleteSettings);
            _storeFactoryDefaultSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementStoreFactoryDefaultSettings);
            _loadFactoryDefaultSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementLoadFactoryDefaultSettings);
            _loadFactoryDefaultSettingsWithoutAdjustmentsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementLoadFactorySettingsWithoutAdjustments);
            _hasFactoryDefaultSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementHasFactoryDefaultSettings);
            _storeUserSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementStoreUserSettings);
            _loadUserSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementLoadUserSettings);
            _loadUserSettingsWithoutAdjustmentsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementLoadUserSettingsWithoutAdjustment);
            _deleteUserSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementDeleteUserSettings);
            _hasUserSettingsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.ParameterManagementHasUserSettings);
        }
        catch (ArgumentException argumentException)
        {
            exception = argumentException;
        }
        catch (ValueItemException valueItemException)
        {
            exception = valueItemException;
        }

        // reset if init was not successful
        if (exception != null)
        {
            // Clears the items that were assigned before the failing lookup, so after a failure
            // all items are null together.
            ResetObjectItems();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Removes all object items.
    /// </summary>
    public override void ResetObjectItems()
    {
        // Sets every object item to null; InitObjectItems calls this when any lookup fails.
        _storeSettingsObjectItem = null;
        _loadSettingsObjectItem = null;
        _deleteSettingsObjectItem = null;
        _storeFactoryDefaultSettingsObjectItem = null;
        _loadFactoryDefaultSettingsObjectItem = null;
        _loadFactoryDefaultSettingsWithoutAdjustmentsObjectItem = null;
        _hasFactoryDefaultSettingsObjectItem = null;
        _storeUserSettingsObjectItem = null;
        _loadUserSettingsObjectItem = null;
        _loadUserSettingsWithoutAdjustmentsObjectItem = null;
        _deleteUserSettingsObjectItem = null;
        _hasUserSettingsObjectItem = null;
    }
    #endregion
}
