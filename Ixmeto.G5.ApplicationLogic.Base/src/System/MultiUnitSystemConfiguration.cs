using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using static Ixmeto.Common.DeviceControl.ValueItems.ValueItemFactory;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// This class provides access to the multi unit system configuration.
/// </summary>
public sealed class MultiUnitSystemConfiguration : MultiUnitSystemConfigurationBase, IMultiUnitSystemConfiguration, IMultiUnitSystemConfigurationMonitoring
{
    #region monitoring
    #region properties
    #endregion
    #endregion

    #region construction / de-construction
    /// <summary>
    /// Constructor
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public MultiUnitSystemConfiguration(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
        : base(
            valueItemFactory,
            valueItemHelper,
            topConIo,
            system)
    {
        // The constructor resolves the object items once, so every getter and setter can use them
        // right away; if resolution fails, the items stay null and later reads and writes run
        // against null items.
        InitObjectItems();
    }
    #endregion

    #region public api
    /// <summary>
    /// Initializes this instance with functions group dependent information.
    /// </summary>
    public override bool InitObjectItems()
    {
        // The result of the group-specific initialization is ignored, so this method always
        // reports true, even when the items could not be resolved and were reset to null.
        InitObjectItems(EFunctionsGroups.MultiUnitSystemConfiguration);
        return true;
    }

    /// <summary>
    /// This method enables the distribution of the nominal currents/powers to the involved devices in a multi unit system configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool EnableDeviceLimitation(byte callerId)
    {
        // Enable and disable share one private writer, so both paths write the same object item
        // and differ only in the value 1 or 0.
        return EnableDeviceLimitation(true, callerId);
    }

    /// <summary>
    /// This method disables the distribution of the nominal currents/powers to the involved devices in a multi unit system configuration.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool DisableDeviceLimitation(byte callerId)
    {
        return EnableDeviceLimitation(false, callerId);
    }

    /// <summary>
    /// This method sets the number of active devices in a multi unit system configuration.
    /// </summary>
    /// <param name="nDevices">Number of active devices in a multi unit system configuration.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool SetNumberOfActiveDevices(ushort nDevices, byte callerId)
    {
        // The count is written unchecked, so zero or any ushort value reaches the device as given.
        // The method returns true whatever the write did.
        WriteValue(ActiveDevicesObjectItem, nDevices, callerId);
        return true;
    }

    /// <summary>
    /// This method sets the operating mode of a G5 4Q-Unit within a multi unit system configuration.
    /// </summary>
    /// <param name="operatingMode">Operating mode for a multi unit system configuration.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool SetOperatingMode(OperatingMode operatingMode, byte callerId)
    {
        // The enum is cast to ushort, so the device stores the enum's numeric value.
        // GetOperatingMode parses that value back and falls back to Rectifier.
        WriteValue(OperatingModeObjectItem, (ushort)operatingMode, callerId);
        return true;
    }

    /// <summary>
    /// This method configures the matrix midpoint connection.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool EnableMatrixMidpointConnection(byte callerId)
    {
        // True selects the midpoint connection; false selects the star connection.
        return EnableMatrixMidpointConnection(true, callerId);
    }

    /// <summary>
    /// This method configures the matrix star connection.
    /// </summary>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool DisableMatrixMidpointConnection(byte callerId)
    {
        return EnableMatrixMidpointConnection(false, callerId);
    }

    /// <summary>
    /// This method sets the number of parallel devices in a multi unit system configuration.
    /// </summary>
    /// <param name="nDevices">Number of parallel devices in a multi unit system configuration.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool SetNumberOfParallelDevices(ushort nDevices, byte callerId)
    {
        // As with the active count, the value is not checked against the serial count or the
        // active count here.
        WriteValue(ParallelDevicesObjectItem, nDevices, callerId);
        return true;
    }

    /// <summary>
    /// This method sets the number of serial devices in a multi unit system configuration.
    /// </summary>
    /// <param name="nDevices">Number of serial devices in a multi unit system configuration.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    public bool SetNumberOfSerialDevices(ushort nDevices, byte callerId)
    {
        WriteValue(SerialDevicesObjectItem, nDevices, callerId);
        return true;
    }
    #endregion

    #region implementation detail
    /// <summary>
    /// Writes the device limitation state of the multi unit system configuration.
    /// </summary>
    /// <param name="enable">True to enable the device limitation, false to disable it.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    private bool EnableDeviceLimitation(bool enable, byte callerId)
    {
        // The device expects a numeric flag, where 1 means enabled and 0 means disabled. The
        // reader treats any value above zero as enabled.
        ushort value = (ushort)(enable ? 1 : 0);
        WriteValue(DeviceLimitationObjectItem, value, callerId);
        return true;
    }

    /// <summary>
    /// Writes the matrix midpoint connection state of the multi unit system configuration.
    /// </summary>
    /// <param name="enable">True for the midpoint connection, false for the star connection.</param>
    /// <param name="callerId">The caller id as information for application access level check.</param>
    private bool EnableMatrixMidpointConnection(bool enable, byte callerId)
    {
        // The value 1 selects midpoint and 0 selects star. The reader compares against
        // EnableState.Enable, so it reports true only if that enum value is also 1.
        ushort value = (ushort)(enable ? 1 : 0);
        WriteValue(MatrixMidpointConnectionObjectItem, value, callerId);
        return true;
    }
    #endregion
}
