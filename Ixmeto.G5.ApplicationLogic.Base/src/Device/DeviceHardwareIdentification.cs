/*
 * Reads a device's low-voltage status and reads or writes its user-defined name through
 * object-directory items looked up by device type. Construction resolves both items from the
 * repository's identification group. If the lookup throws an ArgumentException or
 * ValueItemException, both fields are cleared and initialization returns false. The accessors pass
 * the cached items and the caller id to the inherited ReadValue, WriteValue and GetValueItem.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// This class implements the IDeviceHardwareIdentification and IDeviceHardwareIdentificationMonitoring interface
/// providing the functionality to control the further specified additional hardware identification functions of a device.
/// </summary>
public sealed class DeviceHardwareIdentification : DataMonitoring, IDeviceHardwareIdentification, IDeviceHardwareIdentificationMonitoring
{
    private Ixmeto.Common.ObjectDirectory.IDeviceObjectItem? _lowVoltageHardwareObjectItem;
    private Ixmeto.Common.ObjectDirectory.IDeviceObjectItem? _deviceNameObjectItem;

    /// <summary>
    /// Both constructors run InitObjectItems once; the public one uses TopCon5Io.LocalBoardId when
    /// the device has no controller board.
    /// </summary>
    private DeviceHardwareIdentification(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
      : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        InitObjectItems();
    }
    /// <summary>
    /// Creates the hardware identification functions for the given device.
    /// </summary>
    /// <param name="valueItemFactory">The item factory.</param>
    /// <param name="valueItemHelper">The I/O item helper.</param>
    /// <param name="topConIo">The connection of the device.</param>
    /// <param name="device">The controlled device</param>
    public DeviceHardwareIdentification(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
      : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {
    }

    /// <inheritdoc />
    public bool IsHardwareLowVoltage(byte callerId = 0)
    {
        // The zero start value is what the method reports on if ReadValue leaves it unchanged.
        ushort lowVoltageStatus = 0;
        ReadValue(_lowVoltageHardwareObjectItem!, ref lowVoltageStatus, callerId);

        // Any nonzero status counts as low voltage, so a read of 2 or 1 both give true.
        return lowVoltageStatus != 0;
    }

    /// <inheritdoc/>
    public string GetUserDefinedDeviceName(byte callerId)
    {
        // The empty string is returned if ReadValue leaves the reference unchanged.
        string deviceName = string.Empty;
        ReadValue(_deviceNameObjectItem!, ref deviceName, callerId);

        return deviceName;
    }

    /// <inheritdoc/>
    public bool SetUserDefinedDeviceName(string deviceName, byte callerId)
    {
        WriteValue(_deviceNameObjectItem!, deviceName, callerId);

        // The result does not reflect WriteValue; true is returned whenever WriteValue completes
        // without throwing.
        return true;
    }

    /// <inheritdoc />
    public ValueItem GetUserDefinedDeviceNameValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_deviceNameObjectItem!, updateFrequency, callerId);
    }

    /// <inheritdoc />
    public override bool InitObjectItems()
    {
        var deviceObjectManager = DeviceObjectItemRepository.Instance;
        var eFunctionsGroup = EFunctionsGroups.IdentificationFunctions;

        // Only these two exception types are caught; any other exception from the lookup
        // propagates to the caller.
        Exception? exception = null;
        try
        {
            _lowVoltageHardwareObjectItem = deviceObjectManager.GetDeviceObjectItem(DeviceType, eFunctionsGroup, EFunctionObject.LowVoltageStatus);
            _deviceNameObjectItem = deviceObjectManager.GetDeviceObjectItem(DeviceType, eFunctionsGroup, EFunctionObject.DeviceName);
        }
        catch (ArgumentException argumentException)
        {
            exception = argumentException;
        }
        catch (ValueItemException valueItemException)
        {
            exception = valueItemException;
        }

        if (exception != null)
        {
            // Clearing both fields means a failure on the second lookup also discards the first,
            // so the items are never half set.
            ResetObjectItems();
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
        _lowVoltageHardwareObjectItem = null;
        _deviceNameObjectItem = null;
    }
}
