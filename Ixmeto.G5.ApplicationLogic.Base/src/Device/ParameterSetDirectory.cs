/*
 * Reads a device's directory of stored parameter sets over TopCon: the current and maximum set
 * counts, one set looked up by id, and a walk over all sets. The private constructor runs
 * InitObjectItems, which resolves fourteen object items of the FactoryAndUserSettingsDirectory
 * function group for the device type; every query then reads or writes one of them through the
 * inherited ReadValue, WriteValue and GetValueItem. The per-set detail reads take no id, so each
 * one depends on the step just before it choosing a set: writing the set id, or reading the
 * first-set or next-set item. A ParameterNotExist result ends a set read quietly with null, while
 * other ValueItemExceptions propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Provides the instruments parameter set directory commands.
/// </summary>
public sealed class ParameterSetDirectory : DataMonitoring, IParameterSetDirectory, IParameterSetDirectoryMonitoring
{
    #region Fields

    /// <summary>
    /// Handles resolved by InitObjectItems; a failed lookup or ResetObjectItems sets all of them
    /// back to null.
    /// </summary>
    private IDeviceObjectItem _numberOfSetsObjectItem;
    private IDeviceObjectItem _maximumNumberOfSetsObjectItem;
    private IDeviceObjectItem _firstSetObjectItem;
    /// <summary>
    /// Reading the first-set or next-set item yields a set id; 0 or a ParameterNotExist result
    /// means there is no further set.
    /// </summary>
    private IDeviceObjectItem _nextSetObjectItem;
    /// <summary>
    /// Written by SetId to choose a set by id, and read back by GetId as the Id of the set being
    /// described.
    /// </summary>
    private IDeviceObjectItem _setIdObjectItem;
    private IDeviceObjectItem _versionObjectItem;
    private IDeviceObjectItem _objectDirectoryVersionObjectItem;
    private IDeviceObjectItem _userVersionObjectItem;
    private IDeviceObjectItem _nameObjectItem;
    private IDeviceObjectItem _timeStampObjectItem;
    /// <summary>
    /// Its value ends up as RestartRequired in ParameterSetInformation, not under a
    /// load-at-power-up name.
    /// </summary>
    private IDeviceObjectItem _loadAtPowerUpObjectItem;
    private IDeviceObjectItem _numberOfParametersItem;
    private IDeviceObjectItem _loadUserLevelObjectItem;
    private IDeviceObjectItem _storeUserLevelObjectItem;

    #endregion

    #region Constructors

    /// <summary>
    /// The bool from InitObjectItems is discarded here, so after a failed lookup the instance is
    /// still built, with every handle null.
    /// </summary>
    private ParameterSetDirectory(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        InitObjectItems();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterSetDirectory"/> class.
    /// </summary>
    /// <param name="topConIo">TopCon communication object.</param>
    /// <param name="device">The device the data exchange object works with.</param>
    public ParameterSetDirectory(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
        : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {
    }
    #endregion

    #region IParameterSetDirectory Members

    /// <summary>
    /// Returns the current number of parameter sets.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns> The current number of parameter sets.</returns>
    public ushort GetNumberOfParameterSets(byte callerId)
    {
        ushort result = 0;
        // Plain read of the set count; unlike the set reads below, no ValueItemException is caught
        // here.
        ReadValue(_numberOfSetsObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// Returns the maximum number of parameter sets that can be stored into the device's non-volatile memory.
    /// </summary>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns>The maximum number of parameter sets.</returns>
    public ushort GetMaximumNumberOfParameterSets(byte callerId)
    {
        ushort result = 0;
        ReadValue(_maximumNumberOfSetsObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// Returns the parameter set with the specified id.
    /// </summary>
    /// <param name="setId">The id of the parameter set.</param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns>Information interface for the parameter set with the specified settings id.</returns>
    public IParameterSetInformation GetParameterSet(ushort setId, byte callerId)
    {
        try
        {
            // Writing the id chooses the set whose details GetParameterSet(callerId) reads next,
            // so this write must come first.
            SetId(setId, callerId);
        }
        catch (ValueItemException exception)
        {
            // Only an ApplicationSpecificProblem result from the write is turned into
            // ArgumentOutOfRangeException with the original exception inside; any other result is
            // rethrown unchanged.
            if (exception.Result == CommResultT.ETalkResultApplicationSpecificProblem)
            {
                // This overload takes the message and the inner exception, so ParamName stays
                // null.
                throw new ArgumentOutOfRangeException("Invalid parameter set id.", exception);
            }
            throw;
        }

        // Can still return null when one of the detail reads reports ParameterNotExist.
        return GetParameterSet(callerId);
    }

    /// <summary>
    /// Iterates over all parameter sets.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token to cancel parameter read.</param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns>Information interface for all parameter sets.</returns>
    public IList<IParameterSetInformation> GetParameterSets(CancellationToken cancellationToken, byte callerId)
    {
        // Sets are added in the order the device hands them out through the first-set and next-set
        // items.
        var parameterSets = new List<IParameterSetInformation>();

        // With three stored sets, the first read and two next reads each add one entry, and the
        // third next read yields 0 or ParameterNotExist, which ends the loop.
        var info = GetFirstParameterSet(callerId);
        // Cancellation is checked only between sets; a cancelled walk returns the sets gathered so
        // far instead of throwing, and a null from a failed detail read also stops the walk early.
        while ((info != null) && !cancellationToken.IsCancellationRequested)
        {
            parameterSets.Add(info);
            info = GetNextParameterSet(callerId);
        }

        return parameterSets;
    }

    /// <summary>
    /// Returns a ValueItem for <see cref="GetNumberOfParameterSets"/>.
    /// </summary>
    /// <param name="updateFrequency">update frequency of the ValueItem.</param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns>Number of parameter sets ValueItem.</returns>
    public ValueItem GetNumberOfParameterSetsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        // Same object item as GetNumberOfParameterSets, exposed through the inherited GetValueItem
        // with the requested update frequency.
        return GetValueItem(_numberOfSetsObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Returns a ValueItem for <see cref="GetMaximumNumberOfParameterSets"/>.
    /// </summary>
    /// <param name="updateFrequency">update frequency of the ValueItem.</param>
    /// <param name="callerId"> unique caller identifier, necessary for read-write locking.</param>
    /// <returns>Maximum number of parameter sets ValueItem.</returns>
    public ValueItem GetMaximumNumberOfParameterSetsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        // Same object item as GetMaximumNumberOfParameterSets, exposed as a ValueItem in the same
        // way.
        return GetValueItem(_maximumNumberOfSetsObjectItem, updateFrequency, callerId);
    }

    #endregion

    #region DataMonitoring

    /// <summary>
    /// Retrieves all necessary object items.
    /// </summary>
    public override bool InitObjectItems()
    {
        DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        // Every item is looked up in this single function group for the device type of this
        // instance.
        EFunctionsGroups functionGroup = EFunctionsGroups.FactoryAndUserSettingsDirectory;
        Exception exception = null;

        try
        {
            // Lookups run in field order; the first one that throws skips all remaining
            // assignments.
            _numberOfSetsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryNumberOfSets);
            _maximumNumberOfSetsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryMaximumNumberOfSets);
            _firstSetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryFirstSet);
            _nextSetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryNextSet);
            _setIdObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectorySetId);
            _versionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryVersion);
            _objectDirectoryVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryObjectDirectoryVersion);
            _userVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryUserVersion);
            _nameObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryName);
            _timeStampObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryTimeStamp);
            _loadAtPowerUpObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryLoadAtPowerUp);
            _numberOfParametersItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryNumberOfParameters);
            _loadUserLevelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryLoadUserLevel);
            _storeUserLevelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionGroup, EFunctionObject.ParameterDirectoryStoreUserLevel);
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
            // Clears every handle so a partial lookup leaves no mix of resolved and null items,
            // and reports false.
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
        // All fourteen handles go back to null; a later InitObjectItems call can resolve them
        // again.
        _numberOfSetsObjectItem = null;
        _maximumNumberOfSetsObjectItem = null;
        _firstSetObjectItem = null;
        _nextSetObjectItem = null;
        _setIdObjectItem = null;
        _versionObjectItem = null;
        _objectDirectoryVersionObjectItem = null;
        _userVersionObjectItem = null;
        _nameObjectItem = null;
        _timeStampObjectItem = null;
        _loadAtPowerUpObjectItem = null;
        _numberOfParametersItem = null;
        _loadUserLevelObjectItem = null;
        _storeUserLevelObjectItem = null;
    }

    #endregion

#pragma warning disable CA1822

    /// <summary>
    /// Reads the id of the first stored set; a ParameterNotExist result leaves id at 0, so an empty
    /// directory and a returned id of 0 both yield null.
    /// </summary>
    private IParameterSetInformation GetFirstParameterSet(byte callerId)
    {
        ushort id = 0;

        try
        {
            ReadValue(_firstSetObjectItem, ref id, callerId);
        }
        catch (ValueItemException exception)
        {
            // Any other failure result is rethrown, so the caller of GetParameterSets sees it.
            if (exception.Result != CommResultT.ETalkResultParameterNotExist)
            {
                throw;
            }
        }

        // A nonzero id only decides whether details are read; the id itself is not passed on,
        // GetParameterSet reads it again from the set-id item.
        return id == 0 ? null : GetParameterSet(callerId);
    }

    /// <summary>
    /// Same steps as GetFirstParameterSet, but reads the next-set item, so it must follow a
    /// first-set or earlier next-set read.
    /// </summary>
    private IParameterSetInformation GetNextParameterSet(byte callerId)
    {
        ushort id = 0;

        try
        {
            ReadValue(_nextSetObjectItem, ref id, callerId);
        }
        catch (ValueItemException exception)
        {
            if (exception.Result != CommResultT.ETalkResultParameterNotExist)
            {
                throw;
            }
        }

        // Returning null here is what ends the loop in GetParameterSets.
        return id == 0 ? null : GetParameterSet(callerId);
    }

    /// <summary>
    /// Reads the ten details of the chosen set one by one and bundles them; a ParameterNotExist
    /// from any read drops the partial values and returns null, while other ValueItemExceptions
    /// propagate.
    /// </summary>
    private IParameterSetInformation GetParameterSet(byte callerId)
    {
        try
        {
            var id = GetId(callerId);
            var name = GetName(callerId);
            var version = GetVersion(callerId);
            var timeStamp = GetTimeStamp(callerId);
            var numberOfParameters = GetNumberOfParameters(callerId);
            var objectDirectoryVersion = GetObjectDirectoryVersion(callerId);
            var userVersion = GetUserVersion(callerId);
            var loadUserLevel = GetLoadUserLevel(callerId);
            var storeUserLevel = GetStoreUserLevel(callerId);
            // The load-at-power-up flag is passed in the restartRequired position of
            // ParameterSetInformation.
            var restartRequired = GetLoadAtPowerUpOnly(callerId);
            return new ParameterSetInformation(id, name, version, timeStamp, numberOfParameters, objectDirectoryVersion, userVersion, loadUserLevel, storeUserLevel, restartRequired);
        }
        catch (ValueItemException exception)
        {
            if (exception.Result != CommResultT.ETalkResultParameterNotExist)
            {
                throw;
            }
        }

        return null;
    }

    #region Object accessors

    private ushort GetId(byte callerId)
    {
        ushort result = 0;
        ReadValue(_setIdObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// Always returns true; a failed write shows only as the exception thrown by WriteValue.
    /// </summary>
    private bool SetId(ushort setId, byte callerId)
    {
        WriteValue(_setIdObjectItem, setId, callerId);
        return true;
    }

    private Version GetVersion(byte callerId)
    {
        // Version decoding is left to the inherited ReadVersion.
        return ReadVersion(_versionObjectItem, callerId);
    }

    private Version GetObjectDirectoryVersion(byte callerId)
    {
        return ReadVersion(_objectDirectoryVersionObjectItem, callerId);
    }

    private ushort GetUserVersion(byte callerId)
    {
        ushort result = 0;
        ReadValue(_userVersionObjectItem, ref result, callerId);
        return result;
    }

    private string GetName(byte callerId)
    {
        // Starts as an empty string so the ref read has a non-null value to replace.
        string result = string.Empty;
        ReadValue(_nameObjectItem, ref result, callerId);
        return result;
    }

    private ulong GetTimeStamp(byte callerId)
    {
        // Raw 64-bit value from the device; no time unit or epoch conversion happens here.
        ulong result = 0;
        ReadValue(_timeStampObjectItem, ref result, callerId);
        return result;
    }

    private bool GetLoadAtPowerUpOnly(byte callerId)
    {
        ushort result = 0;
        ReadValue(_loadAtPowerUpObjectItem, ref result, callerId);
        // Any nonzero value counts as true, so both 1 and 2 give true, and only 0 gives false.
        return result != 0;
    }

    private ushort GetNumberOfParameters(byte callerId)
    {
        ushort result = 0;
        ReadValue(_numberOfParametersItem, ref result, callerId);
        return result;
    }

    private UserLevelType GetLoadUserLevel(byte callerId)
    {
        // Starts as Undefined before the read.
        ushort result = (ushort)UserLevelType.Undefined;
        ReadValue(_loadUserLevelObjectItem, ref result, callerId);
        // The raw ushort is mapped to UserLevelType by EnumParser.ParseEnum, with Undefined passed
        // as the fallback argument.
        return EnumParser.ParseEnum(result, UserLevelType.Undefined);
    }

    private UserLevelType GetStoreUserLevel(byte callerId)
    {
        ushort result = (ushort)UserLevelType.Undefined;
        ReadValue(_storeUserLevelObjectItem, ref result, callerId);
        // Same mapping as GetLoadUserLevel, applied to the store user level item.
        return EnumParser.ParseEnum(result, UserLevelType.Undefined);
    }

    #endregion
}
