using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using static Ixmeto.Common.DeviceControl.ValueItems.ValueItemFactory;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// This class provides the access to the global device control related settings.
/// </summary>
public sealed class OutputControl : DataMonitoring, IOutputControl
{
    #region monitoring
    private IDeviceObjectItem _controllerInfoObjectItem;

    #region properties
    #endregion
    #endregion

    #region construction / de-construction
    private OutputControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(
            valueItemFactory,
            valueItemHelper,
            topConIo,
            deviceType,
            deviceId,
            boardId)
    {
        // Initialization runs inside the private constructor, so both construction paths resolve
        // the controller info item.
        InitObjectItems();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public OutputControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
        : this(
            valueItemFactory,
            valueItemHelper,
            topConIo,
            topConIo.DeviceType,
            TopCon5Io.LocalDeviceId,
            TopCon5Io.LocalBoardId)
    {
    }
    #endregion

    #region public api
    /// <summary>
    /// This method returns the controller status.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The controller status.</returns>
    public ControllerStatus GetControllerStatus(byte callerId)
    {
        // Each public query reads the controller info once and then decodes it, so two separate
        // calls may see different device states.
        return GetControllerStatus(GetControllerInfo(callerId));
    }

    /// <summary>
    /// This method returns the flag whether the sense voltage limit is active.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The flag whether the sense voltage limit is active or not.</returns>
    public bool IsSenseVoltageLimitActive(byte callerId)
    {
        return IsSenseVoltageLimitActive(GetControllerInfo(callerId));
    }

    /// <summary>
    /// This method returns the flag whether the sense power limit is active.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The flag whether the sense power limit is active or not.</returns>
    public bool IsSensePowerLimitActive(byte callerId)
    {
        return IsSensePowerLimitActive(GetControllerInfo(callerId));
    }

    /// <summary>
    /// This method returns the flag whether the current derating is active.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The flag whether the current derating is active or not.</returns>
    public bool IsCurrentDeratingActive(byte callerId)
    {
        return IsCurrentDeratingActive(GetControllerInfo(callerId));
    }
        
    /// <summary>
    /// Returns the value item for the read controller info function.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The value item instance if successful, otherwise null.</returns>
    public ValueItem GetControllerInfoValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_controllerInfoObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Initializes this instance with functions group dependent information.
    /// </summary>
    public override bool InitObjectItems()
    {
        EFunctionsGroups functionsGroup = EFunctionsGroups.Output;
        DeviceObjectItemRepository deviceObjectItemRepo = DeviceObjectItemRepository.Instance;
        Exception exception = null;
        try
        {
            _controllerInfoObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.OutputControllerInfo);
        }
        catch (ArgumentException ex)
        {
            exception = ex;
        }
        catch (ValueItemException ex)
        {
            exception = ex;
        }

        if (exception != null)
        {
            ResetObjectItems();
            return false;
        }
        return true;
    }

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
        _controllerInfoObjectItem = null;
    }

    /// <summary>
    /// This method returns the controller status.
    /// </summary>
    /// <param name="controllerInfo">The controller info status.</param>
    /// <returns>The controller status.</returns>
    public static ControllerStatus GetControllerStatus(ushort controllerInfo)
    {
        // The low 4 bits hold the status. For example, 0x35 & 0xF gives 5. Values that do not
        // match a ControllerStatus member fall back to Unknown.
        return EnumParser.ParseEnum(controllerInfo & 0xF, ControllerStatus.Unknown);
    }

    /// <summary>
    /// This method returns the flag whether the sense voltage limit is active.
    /// </summary>
    /// <param name="controllerInfo">The controller info status.</param>
    /// <returns>The flag whether the sense voltage limit is active or not.</returns>
    public static bool IsSenseVoltageLimitActive(ushort controllerInfo)
    {
        // Bit 0x10 marks the sense voltage limit, so 0x35 has it set.
        return ((int)controllerInfo & 0x10) != 0;
    }

    /// <summary>
    /// This method returns the flag whether the sense power limit is active.
    /// </summary>
    /// <param name="controllerInfo">The controller info status.</param>
    /// <returns>The flag whether the sense power limit is active or not.</returns>
    public static bool IsSensePowerLimitActive(ushort controllerInfo)
    {
        // Bit 0x40 marks the sense power limit. It is a separate bit, not one of the status bits,
        // so 0x35 has it clear.
        return ((int)controllerInfo & 0x40) != 0;
    }

    /// <summary>
    /// This method returns the flag whether the current derating is active.
    /// </summary>
    /// <param name="controllerInfo">The controller info status.</param>
    /// <returns>The flag whether the current derating is active or not.</returns>
    public static bool IsCurrentDeratingActive(ushort controllerInfo)
    {
        // Bit 0x20 marks current derating. The bit order is voltage 0x10, derating 0x20, power
        // 0x40, and 0x35 has derating set.
        return ((int)controllerInfo & 0x20) != 0;
    }
    
    #endregion

    #region implementation detail
    private ushort GetControllerInfo(byte callerId)
    {
        // The result defaults to 0 if the read does not fill it. All limit flags then read false,
        // and the status decodes whatever value 0 parses to.
        ushort result = 0;
        ReadValue(_controllerInfoObjectItem, ref result, callerId);
        return result;
    }
    #endregion
}
