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
/// This abstract class provides access to the multi unit system configuration.
/// </summary>
public abstract class MultiUnitSystemConfigurationBase : DataMonitoring, IMultiUnitSystemConfigurationBase
{
    #region monitoring
    #region properties
    #endregion
    #endregion

    #region construction / de-construction
    /// <summary>
    /// The private constructor passes the addressing through. The protected constructor always uses
    /// the local device and board ids, so this configuration always targets the local unit.
    /// </summary>
    private MultiUnitSystemConfigurationBase(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
        G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(
            valueItemFactory,
            valueItemHelper,
            topConIo,
            deviceType,
            deviceId,
            boardId)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    protected MultiUnitSystemConfigurationBase(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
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
    /// Initializes this instance with functions group dependent information.
    /// </summary>
    public abstract override bool InitObjectItems();
    #endregion

    #region implementation detail
    /// <summary>
    /// The multi unit system configuration device object item.
    /// </summary>
    protected IDeviceObjectItem DeviceLimitationObjectItem;

    /// <summary>
    /// The multi unit system configuration device object item.
    /// </summary>
    protected IDeviceObjectItem ActiveDevicesObjectItem;

    /// <summary>
    /// The multi unit system configuration device object item.
    /// </summary>
    protected IDeviceObjectItem OperatingModeObjectItem;

    /// <summary>
    /// The multi unit system configuration device object item.
    /// </summary>
    protected IDeviceObjectItem MatrixMidpointConnectionObjectItem;

    /// <summary>
    /// The multi unit system configuration device object item.
    /// </summary>
    protected IDeviceObjectItem ParallelDevicesObjectItem;
    
    /// <summary>
    /// The multi unit system configuration device object item.
    /// </summary>
    protected IDeviceObjectItem SerialDevicesObjectItem;

    /// <summary>
    /// This method returns the device limitation state of a multi unit system configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>True if the multi unit system configuration has device limitation active, otherwise false.</returns>
    public bool IsDeviceLimitationEnabled(byte callerId = 0)
    {
        // The result starts at 0, so if the read leaves it untouched, limitation reports as
        // disabled.
        ushort result = 0;
        ReadValue(DeviceLimitationObjectItem, ref result, callerId);
        // Any nonzero value counts as enabled, not only 1.
        return result > 0;
    }

    /// <summary>
    /// This method returns the number of active devices in a multi unit system configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>Number of active devices in a multi unit system configuration.</returns>
    public ushort GetNumberOfActiveDevices(byte callerId = 0)
    {
        // The result stays 0 when the read does not fill it, so a count of 0 can also mean nothing
        // was read.
        ushort result = 0;
        ReadValue(ActiveDevicesObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// This method returns the operating mode of a G5 4Q-Unit within a multi unit system configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>Operating mode for a multi unit system configuration.</returns>
    public OperatingMode GetOperatingMode(byte callerId = 0)
    {
        // The result starts at Rectifier, so an untouched read falls back to the same mode that
        // the parser uses for unknown values.
        ushort result = (ushort)OperatingMode.Rectifier;
        ReadValue(OperatingModeObjectItem, ref result, callerId);
        // An unknown numeric value from the device maps to Rectifier instead of throwing.
        return EnumParser.ParseEnum((int)result, OperatingMode.Rectifier);
    }

    /// <summary>
    /// This method returns the matrix connection type configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>True if matrix midpoint connection is enabled otherwise false.</returns>
    public bool IsMatrixMidpointConnectionEnabled(byte callerId = 0)
    {
        ushort result = 0;
        ReadValue(MatrixMidpointConnectionObjectItem, ref result, callerId);
        // Only an exact match with EnableState.Enable counts as midpoint. Any other value reads as
        // star.
        return result == (ushort)EnableState.Enable;
    }

    /// <summary>
    /// This method returns the number of parallel devices in a multi unit system configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access to check.</param>
    /// <returns>Number of parallel devices in a multi unit system configuration.</returns>
    public ushort GetNumberOfParallelDevices(byte callerId = 0)
    {
        // The result defaults to 0 when the read does not fill it.
        ushort result = 0;
        ReadValue(ParallelDevicesObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// This method returns the number of serial devices in a multi unit system configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access to check.</param>
    /// <returns>Number of serial devices in a multi unit system configuration.</returns>
    public ushort GetNumberOfSerialDevices(byte callerId = 0)
    {
        ushort result = 0;
        ReadValue(SerialDevicesObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// This method returns the device limitation value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The value item instance if successful, otherwise null.</returns>
    public ValueItem EnableDeviceLimitationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        // The returned value item follows the given update frequency and may be null on failure,
        // as the method documentation states.
        return GetValueItem(DeviceLimitationObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// This method returns the active devices value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The value item instance if successful, otherwise null.</returns>
    public ValueItem NumberOfActiveDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(ActiveDevicesObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// This method returns the operating mode value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The value item instance if successful, otherwise null.</returns>
    public ValueItem OperatingModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(OperatingModeObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// This method returns the matrix connection type value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The value item instance if successful, otherwise null.</returns>
    public ValueItem MatrixConnectionTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(MatrixMidpointConnectionObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// This method returns the number of parallel devices value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The value item instance if successful, otherwise null.</returns>
    public ValueItem NumberOfParallelDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(ParallelDevicesObjectItem, updateFrequency, callerId);
    }
    
    /// <summary>
    /// This method returns the number of serial devices value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    /// <returns>The value item instance if successful, otherwise null.</returns>
    public ValueItem NumberOfSerialDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(SerialDevicesObjectItem, updateFrequency, callerId);
    }
    
    /// <summary>
    /// Resets the local object item references to null.
    /// </summary>
    public override void ResetObjectItems()
    {
        // All items are cleared together, so a partly resolved set never stays in place after a
        // failed init.
        DeviceLimitationObjectItem = null;
        ActiveDevicesObjectItem = null;
        OperatingModeObjectItem = null;
        MatrixMidpointConnectionObjectItem = null;
        ParallelDevicesObjectItem = null;
        SerialDevicesObjectItem = null;
    }

    /// <summary>
    /// Initialize the object items depending on the given device type and functions group.
    /// </summary>
    /// <param name="functionsGroup">The functions group to use.</param>
    /// <returns>True if all object items could be resolved, otherwise false.</returns>
    protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
    {
        // The items are looked up by device type, functions group and function object. The
        // subclasses choose the group, so the same function objects can resolve to different items
        // per group.
        DeviceObjectItemRepository deviceObjectItemRepo = DeviceObjectItemRepository.Instance;
        Exception exception = null;
        try
        {
            // If any lookup throws, the items assigned before it are discarded by ResetObjectItems
            // below.
            DeviceLimitationObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.MultiUnitSystemConfigurationDeviceLimitation);
            ActiveDevicesObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.MultiUnitSystemConfigurationActiveDevices);
            OperatingModeObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.MultiUnitSystemConfigurationOperatingMode);
            MatrixMidpointConnectionObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.MultiUnitSystemConfigurationMatrixMidpointConnection);
            ParallelDevicesObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.MultiUnitSystemConfigurationParallelDevices);
            SerialDevicesObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.MultiUnitSystemConfigurationSerialDevices);
        }
        catch (ArgumentException ex)
        {
            exception = ex;
        }
        catch (ValueItemException ex)
        {
            exception = ex;
        }

        // Only ArgumentException and ValueItemException are caught. Any other exception escapes,
        // and the items already assigned stay set.
        if (exception != null)
        {
            ResetObjectItems();
            return false;
        }
        return true;
    }
    #endregion
}
