using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using Ixmeto.Common.DeviceAccess.DeviceSearcher;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Implementation of the <see cref="IUsbSettings"/>.
/// </summary>
public sealed class UsbSettings : DataMonitoring, IUsbSettings, IUsbSettingsMonitoring
{
    /// <summary>
    /// Object directory items for the USB function group; all are null until InitObjectItems
    /// succeeds and again after ResetObjectItems, so every accessor below relies on a successful
    /// initialization.
    /// </summary>
    private IDeviceObjectItem? _baudRateObjectItem;
    private IDeviceObjectItem? _totalErrorCountObjectItem;
    private IDeviceObjectItem? _timeoutErrorCountObjectItem;
    private IDeviceObjectItem? _breakErrorCountObjectItem;
    private IDeviceObjectItem? _framingErrorCountObjectItem;
    private IDeviceObjectItem? _parityErrorCountObjectItem;
    private IDeviceObjectItem? _overrunErrorCountObjectItem;
    private IDeviceObjectItem? _otherErrorCountObjectItem;

    /// <summary>
    /// Constructor shared by the public overload; it resolves the object items immediately, but
    /// ignores the result, so a failed lookup leaves every item null rather than throwing here.
    /// </summary>
    private UsbSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        // The return value is not checked, so an instance can exist whose items are all null; the
        // accessors would then pass null despite the null-forgiving operator.
        InitObjectItems();
    }

    /// <summary>
    /// When the device has no controller board the local board id is used, so the settings are
    /// addressed to the local board instead of failing.
    /// </summary>
    public UsbSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, IDevice device)
        : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {
    }

    /// <summary>
    /// Gets the baud rate value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The baud rate value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public BaudRate GetBaudRate(byte callerId)
    {
        // The value is read into a signed int because the directory entry is a 32-bit signed baud
        // rate, and BaudRate parsing takes that raw number.
        var baudRate = 0;

        // ReadValue overwrites the initial zero; the zero only survives if the read leaves the
        // buffer untouched.
        ReadValue(_baudRateObjectItem!, ref baudRate, callerId);

        // A raw value the device reports that has no BaudRate member is rejected here rather than
        // being cast into an undefined enum value.
        if (!EnumParser.TryParseEnum<BaudRate>(baudRate, out var baudRateEnum))
        {
            // NotSupportedException is thrown in addition to the documented exceptions, so callers
            // catching only ArgumentException and ValueItemException will let it through.
            throw new NotSupportedException($"BaudRate not supported: {baudRate}");
        }

        return baudRateEnum;
    }

    /// <summary>
    /// Sets the baud rate value.
    /// </summary>
    /// <param name="baudRate">The baud rate value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetBaudRate(BaudRate baudRate, byte callerId)
    {
        // The enum value itself is written as an unsigned 32-bit number, so BaudRate members must
        // carry the numeric rate the device expects.
        WriteValue(_baudRateObjectItem!, (uint)baudRate, callerId);

        // Always returns true; a failed write surfaces only as an exception from WriteValue.
        return true;
    }

    /// <summary>
    /// Gets the total error count value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The total error count value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetTotalErrorCount(byte callerId)
    {
        // The total counter is read independently of the individual counters below; nothing here
        // checks that it equals their sum.
        uint totalErrorCount = 0;

        ReadValue(_totalErrorCountObjectItem!, ref totalErrorCount, callerId);

        return (totalErrorCount);
    }

    /// <summary>
    /// Sets the total error count value.
    /// </summary>
    /// <param name="errorCount">The error count value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetTotalErrorCount(uint errorCount, byte callerId)
    {
        // Writing any value, typically zero, overwrites the device counter directly; there is no
        // separate clear command.
        WriteValue(_totalErrorCountObjectItem!, errorCount, callerId);

        // Like every setter in this class, success is reported unconditionally once WriteValue
        // returns without throwing.
        return true;
    }

    /// <summary>
    /// Gets the timeout error count value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The timeout error count value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetTimeoutErrorCount(byte callerId)
    {
        // Each counter below follows the same pattern: an unsigned 32-bit read from its own
        // directory entry, zero only if the read leaves it unchanged.
        uint errorCount = 0;

        ReadValue(_timeoutErrorCountObjectItem!, ref errorCount, callerId);

        return (errorCount);
    }

    /// <summary>
    /// Sets the timeout error count value.
    /// </summary>
    /// <param name="errorCount">The error count value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetTimeoutErrorCount(uint errorCount, byte callerId)
    {
        WriteValue(_timeoutErrorCountObjectItem!, errorCount, callerId);

        return true;
    }

    /// <summary>
    /// Gets the break error count value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The break error count value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetBreakErrorCount(byte callerId)
    {
        uint errorCount = 0;

        ReadValue(_breakErrorCountObjectItem!, ref errorCount, callerId);

        return (errorCount);
    }

    /// <summary>
    /// Sets the break error count value.
    /// </summary>
    /// <param name="errorCount">The error count value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetBreakErrorCount(uint errorCount, byte callerId)
    {
        WriteValue(_breakErrorCountObjectItem!, errorCount, callerId);

        return true;
    }

    /// <summary>
    /// Gets the framing error count value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The framing error count value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetFramingErrorCount(byte callerId)
    {
        uint errorCount = 0;

        ReadValue(_framingErrorCountObjectItem!, ref errorCount, callerId);

        return (errorCount);
    }

    /// <summary>
    /// Sets the framing error count value.
    /// </summary>
    /// <param name="errorCount">The error count value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetFramingErrorCount(uint errorCount, byte callerId)
    {
        WriteValue(_framingErrorCountObjectItem!, errorCount, callerId);

        return true;
    }

    /// <summary>
    /// Gets the parity error count value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The parity error count value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetParityErrorCount(byte callerId)
    {
        uint errorCount = 0;

        ReadValue(_parityErrorCountObjectItem!, ref errorCount, callerId);

        return (errorCount);
    }

    /// <summary>
    /// Sets the parity error count value.
    /// </summary>
    /// <param name="errorCount">The error count value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetParityErrorCount(uint errorCount, byte callerId)
    {
        WriteValue(_parityErrorCountObjectItem!, errorCount, callerId);

        return true;
    }

    /// <summary>
    /// Gets the overrun error count value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The overrun error count value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetOverrunErrorCount(byte callerId)
    {
        uint errorCount = 0;

        ReadValue(_overrunErrorCountObjectItem!, ref errorCount, callerId);

        return (errorCount);
    }

    /// <summary>
    /// Sets the overrun error count value.
    /// </summary>
    /// <param name="errorCount">The error count value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetOverrunErrorCount(uint errorCount, byte callerId)
    {
        WriteValue(_overrunErrorCountObjectItem!, errorCount, callerId);

        return true;
    }

    /// <summary>
    /// Gets the other error count value.
    /// </summary>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The other error count value.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the read data buffer.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public uint GetOtherErrorCount(byte callerId)
    {
        uint errorCount = 0;

        ReadValue(_otherErrorCountObjectItem!, ref errorCount, callerId);

        return (errorCount);
    }

    /// <summary>
    /// Sets the other error count value.
    /// </summary>
    /// <param name="errorCount">The error count value.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// <c>true</c> if the data has been written successfully; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// Invalid length of the data buffer to be written.;data
    /// </exception>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public bool SetOtherErrorCount(uint errorCount, byte callerId)
    {
        WriteValue(_otherErrorCountObjectItem!, errorCount, callerId);

        return true;
    }

    /// <summary>
    /// Gets the baud rate value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The baud rate value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetBaudRateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        // Returns a value item that the base class keeps updated at the given frequency, for
        // monitoring rather than one-off reads.
        return GetValueItem(_baudRateObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the total error count value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The total error count value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetTotalErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_totalErrorCountObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the timeout error count value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The timeout error count value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetTimeoutErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_timeoutErrorCountObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the break error count value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The break error count value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetBreakErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_breakErrorCountObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the framing error count value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The framing error count value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetFramingErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_framingErrorCountObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the parity error count value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The parity error count value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetParityErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_parityErrorCountObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the overrun error count value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The overrun error count value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetOverrunErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_overrunErrorCountObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the other error count value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The other error count value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetOtherErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_otherErrorCountObjectItem!, updateFrequency, callerId);
    }

    /// <summary>
    /// Initializes the object items.
    /// </summary>
    /// <returns>
    /// true if the object items has been initialized successfully; false otherwise.
    /// </returns>
    public override bool InitObjectItems()
    {
        // All USB entries come from the same function group for this device type; each lookup can
        // throw if the device type has no such entry.
        var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        var functionsGroup = EFunctionsGroups.eFg_USB;
        Exception? ex = null;

        try
        {
            // Assignments happen in sequence, so a failure part way leaves earlier fields set; the
            // reset below clears them so the object is never half initialized.
            _baudRateObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_Baud_Rate_V0_I32);
            _totalErrorCountObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_TotalError_Cnt_V0_U32);
            _timeoutErrorCountObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_Timeout_Error_Cnt_V0_U32);
            _breakErrorCountObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_Break_Error_Cnt_V0_U32);
            _framingErrorCountObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_Framing_Error_Cnt_V0_U32);
            _parityErrorCountObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_Parity_Error_Cnt_V0_U32);
            _overrunErrorCountObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_Overrun_Error_Cnt_V0_U32);
            _otherErrorCountObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_Serial_Interface_Other_Error_Cnt_V0_U32);
        }
        catch (ArgumentException e)
        {
            ex = e;
        }
        catch (ValueItemException e)
        {
            ex = e;
        }

        if (ex != null)
        {
            // Clearing every item on failure keeps the all-or-nothing rule that the accessors
            // depend on.
            ResetObjectItems();

            return false;
        }

        return true;
    }

    /// <summary>
    /// Resets the object items.
    /// </summary>
    public override void ResetObjectItems()
    {
        // After this, every accessor passes null to the base class until InitObjectItems is called
        // again successfully.
        _baudRateObjectItem = null;
        _totalErrorCountObjectItem = null;
        _timeoutErrorCountObjectItem = null;
        _breakErrorCountObjectItem = null;
        _framingErrorCountObjectItem = null;
        _parityErrorCountObjectItem = null;
        _overrunErrorCountObjectItem = null;
        _otherErrorCountObjectItem = null;
    }
}
