/*
 * Reads a device's or the local system's firmware identification. That covers a package ID, the
 * controller board's bootloader, firmware, FPGA and downgrade-limit versions, and the converter
 * board's bootloader, firmware, FPGA and DAB lookup table versions. The constructors fix the
 * device type, device ID and board ID handed to the DataExchange base.
 * InitObjectItems(functionsGroup) looks each value's device object item up in the shared
 * repository, using the base's DeviceType and the given functions group. The getters then pass
 * that item to ReadValue or ReadVersion, so a successful initialization must come first: until
 * then, and after ResetObjectItems, every item field is null.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base;

public abstract class FirmwareVersionsOverview : DataExchange, IFirmwareVersionsOverview
{
    /// <summary>
    /// Holds the object item for the package ID. Like the eight fields below it, it is null until
    /// InitObjectItems(functionsGroup) succeeds and becomes null again after ResetObjectItems.
    /// </summary>
    private IDeviceObjectItem? _firmwarePackageIdObjectItem;

    private IDeviceObjectItem? _controllerBoardBootLoaderVersionObjectItem;
    private IDeviceObjectItem? _controllerBoardFirmwareVersionObjectItem;
    private IDeviceObjectItem? _controllerBoardFpgaFirmwareVersionObjectItem;
    private IDeviceObjectItem? _controllerBoardFirmwareVersionDowngradeLimitObjectItem;

    private IDeviceObjectItem? _converterBoardBootLoaderVersionObjectItem;
    private IDeviceObjectItem? _converterBoardFirmwareVersionObjectItem;
    private IDeviceObjectItem? _converterBoardFpgaFirmwareVersionObjectItem;
    private IDeviceObjectItem? _converterBoardDabLookupTableVersionObjectItem;

    public abstract override bool InitObjectItems();

    /// <summary>
    /// Both public constructors funnel through here, so the base always receives an explicit device
    /// type, device ID and board ID.
    /// </summary>
    private FirmwareVersionsOverview(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        
    }

    /// <summary>
    /// Targets the given device; if GetControllerBoard returns null, the board ID falls back to
    /// TopCon5Io.LocalBoardId.
    /// </summary>
    public FirmwareVersionsOverview(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
        : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {

    }

    /// <summary>
    /// Targets the local unit: the device type comes from topConIo, and the device and board IDs
    /// are the local ones.
    /// </summary>
    public FirmwareVersionsOverview(IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
        : this(valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
    {

    }

    public uint GetFirmwarePackageId(byte callerId)
    {
        // Starts at 0 and is passed by ref, so the returned value is whatever ReadValue leaves in
        // it.
        uint firmwarePackageId = 0;
        ReadValue(_firmwarePackageIdObjectItem!, ref firmwarePackageId, callerId);
        return firmwarePackageId;
    }

    public Version GetControllerBoardBootLoaderVersion(byte callerId)
    {
        // The ! only silences the compiler's null check; the field must already have been set by a
        // successful InitObjectItems(functionsGroup) call.
        return ReadVersion(_controllerBoardBootLoaderVersionObjectItem!, 0);
    }

    public Version GetControllerBoardFirmwareVersion(byte callerId)
    {
        return ReadVersion(_controllerBoardFirmwareVersionObjectItem!, 0);
    }

    public Version GetControllerBoardFpgaFirmwareVersion(byte callerId)
    {
        return ReadVersion(_controllerBoardFpgaFirmwareVersionObjectItem!, 0);
    }

    public Version GetControllerBoardFirmwareVersionDowngradeLimit(byte callerId)
    {
        return ReadVersion(_controllerBoardFirmwareVersionDowngradeLimitObjectItem!, 0);
    }

    public Version GetConverterBoardBootLoaderVersion(byte callerId)
    {
        return ReadVersion(_converterBoardBootLoaderVersionObjectItem!, 0);
    }

    public Version GetConverterBoardFirmwareVersion(byte callerId)
    {
        return ReadVersion(_converterBoardFirmwareVersionObjectItem!, 0);
    }

    public Version GetConverterBoardFpgaFirmwareVersion(byte callerId)
    {
        return ReadVersion(_converterBoardFpgaFirmwareVersionObjectItem!, 0);
    }

    public Version GetConverterBoardDabLookupTableVersion(byte callerId)
    {
        return ReadVersion(_converterBoardDabLookupTableVersionObjectItem!, 0);
    }

    /// <summary>
    /// Clears all nine items so the getters cannot reuse lookups made for an earlier device type or
    /// functions group; InitObjectItems also calls this on failure.
    /// </summary>
    public override void ResetObjectItems()
    {
        _firmwarePackageIdObjectItem = null;
        _controllerBoardBootLoaderVersionObjectItem = null;
        _converterBoardBootLoaderVersionObjectItem = null;
        _controllerBoardFpgaFirmwareVersionObjectItem = null;
        _controllerBoardFirmwareVersionDowngradeLimitObjectItem = null;
        _converterBoardFirmwareVersionObjectItem = null;
        _controllerBoardFirmwareVersionObjectItem = null;
        _converterBoardFpgaFirmwareVersionObjectItem = null;
        _converterBoardDabLookupTableVersionObjectItem = null;
    }

    protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
    {
        // Every lookup below uses the base's DeviceType with the same functions group, and one
        // failed lookup discards the whole set.
        DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        Exception? exception = null;
        try
        {
            _firmwarePackageIdObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwarePackageId);
            _controllerBoardBootLoaderVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ControllerBoardBootLoaderVersion);
            _controllerBoardFirmwareVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ControllerBoardFirmwareVersion);
            _controllerBoardFpgaFirmwareVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ControllerBoardFpgaFirmwareVersion);
            _controllerBoardFirmwareVersionDowngradeLimitObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ControllerBoardFirmwareDowngradeLimit);
            _converterBoardBootLoaderVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ConverterBoardBootLoaderVersion);
            _converterBoardFirmwareVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ConverterBoardFirmwareVersion);
            _converterBoardFpgaFirmwareVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ConverterBoardFpgaFirmwareVersion);
            _converterBoardDabLookupTableVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ConverterBoardDabLookupTableVersion);
        }
        catch (ArgumentException e)
        {
            // Only ArgumentException and ValueItemException are handled here; any other exception
            // from a lookup propagates and leaves the fields assigned before it in place.
            exception = e;
        }
        catch (ValueItemException e)
        {
            exception = e;
        }
        if (exception != null)
        {
            Logger.LogError("Firmware object initialization failed.", exception);
            // Resetting after a partial run keeps the object from holding a mix of set and null
            // items, for example when the first four lookups succeeded and the fifth threw.
            ResetObjectItems();
            return false;
        }
        return true;
    }
}
