using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Licensing access for one device and board; every member reads or writes a device object item
/// that InitObjectItems resolves from the licensing function group.
/// </summary>
public sealed class Licensing : DataExchange, ILicensing
{
    /// <summary>
    /// Request codes, keys, validation codes and the activation time stamp are all 8 bytes;
    /// ValidateLicense reads twice this.
    /// </summary>
    private const uint     LicensingDataSize = 8;

    private IDeviceObjectItem _optionObjectItem;
    private IDeviceObjectItem _activationCodeObjectItem;
    private IDeviceObjectItem _activateObjectItem;
    private IDeviceObjectItem _transferRequestObjectItem;
    private IDeviceObjectItem _transferObjectItem;
    private IDeviceObjectItem _validateLicenseObjectItem;
    private IDeviceObjectItem _activationDateObjectItem;
    private IDeviceObjectItem _activationDurationObjectItem;
    private IDeviceObjectItem _validObjectItem;
    private IDeviceObjectItem _flagsObjectItem;
    private IDeviceObjectItem _numberOfOptionsObjectItem;
    private IDeviceObjectItem _validationCodeObjectItem;
    private IDeviceObjectItem _errorCodeObjectItem;
    private IDeviceObjectItem _clearOptionObjectItem;

    private Licensing(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) :
        base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        // Runs during construction. A failed lookup leaves every item null instead of throwing, so
        // later calls act on null items.
        InitObjectItems();
    }

    /// <summary>
    /// Uses the local board id when the device reports no controller board.
    /// </summary>
    public Licensing(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId) { }

    public ushort GetOption(byte callerId = 0)
    {
        ushort option = 0;
        // Stays 0 if the read does not set the value.
        ReadValue(_optionObjectItem, ref option, callerId);
        return option;
    }

    public bool SetOption(ushort option, byte callerId = 0)
    {
        WriteValue(_optionObjectItem, option, callerId);
        // Always true; any failure shows up only as an exception from WriteValue.
        return true;
    }

    /// <summary> Acquires the activation request code. </summary>
    /// <param name="callerId">(Optional) Identifier for the caller.</param>
    /// <returns> 8 Byte request code </returns>
    public byte[] GetActivationRequestCode(byte callerId = 0)
    {
        // The error code is read after the request-code read so that it reflects that operation.
        // Reading it first would report the previous operation's state.
        byte[]           requestCode = ReadData(_activationCodeObjectItem, LicensingDataSize, callerId);
        LicensingResult error        = GetErrorCode(callerId);

        // The code that was read is discarded when the device reports a fault, so callers never
        // get a code from a failed request.
        if (error != LicensingResult.NoFault) throw new LicensingException("Acquiring an activation request code failed.", error);

        return requestCode;
    }

    /// <summary> Acquires the transfer request code. </summary>
    /// <param name="callerId">(Optional) Identifier for the caller.</param>
    /// <returns> 8 Byte request code </returns>
    public byte[] GetTransferRequestCode(byte callerId = 0)
    {
        byte[]           requestCode = ReadData(_transferRequestObjectItem, LicensingDataSize, callerId);
        LicensingResult error        = GetErrorCode(callerId);

        if (error != LicensingResult.NoFault) throw new LicensingException("Acquiring a transfer request code failed.", error);

        return requestCode;
    }

    /// <summary> Activates the internal option encoded by a 8 Byte key. </summary>
    /// <param name="data">     key for license activation. </param>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns>  True iff source code is execuded without error.</returns>
    /// <exception cref="ArgumentNullException">    key is null. </exception>
    /// <exception cref="ArgumentException">        key array length is not 8.</exception>
    public bool Activate(byte[] data, byte callerId = 0)
    {
        if (data == null) throw new ArgumentNullException(nameof(data));
        // Any length other than 8 is rejected before anything is written to the device. Both empty
        // and 9-byte arrays fail here.
        if (data.Length != LicensingDataSize) throw new ArgumentException(nameof(data));

        bool            result = WriteData(_activateObjectItem, data, callerId);
        // The device error code overrides the transport result; a true write can still end in an
        // exception.
        LicensingResult error  = GetErrorCode(callerId);

        if (error != LicensingResult.NoFault) throw new LicensingException("License activation failed.", error);

        return result;
    }

    /// <summary> Starts a license transfer where an option is moved from one device to another
    ///     <para>
    ///     With the option code the license is revoked from this device and moved to another where
    ///     the transfer code can be used for activation. </para>
    /// </summary>
    /// <param name="data">     key for license transfer. </param>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> True iff source code is execuded without error.</returns>
    /// <exception cref="ArgumentNullException">    transfer key is null. </exception>
    /// <exception cref="ArgumentException">        transfer key length is not 8. </exception>
    public bool Transfer(byte[] data, byte callerId = 0)
    {
        if (data == null) throw new ArgumentNullException(nameof(data));
        // Same 8-byte rule as Activate.
        if (data.Length != LicensingDataSize) throw new ArgumentException(nameof(data));

        bool            result = WriteData(_transferObjectItem, data, callerId);
        // Read after the write so that the fault belongs to this transfer.
        LicensingResult error  = GetErrorCode(callerId);

        if (error != LicensingResult.NoFault) throw new LicensingException("Starting a transfer request failed.", error);

        return result;
    }

    /// <summary> Validates the license. </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> The request code and validation code encoded with the valid option's license key. </returns>
    public Tuple<byte[], byte[]> ValidateLicense(byte callerId = 0)
    {
        // One 16-byte read holds the request code in bytes 0 to 7 and the validation code in bytes
        // 8 to 15.
        const uint dataSize = LicensingDataSize * 2;

        // Unlike the other requests, the device error code is not checked here.
        byte[] response = ReadData(_validateLicenseObjectItem, dataSize, callerId);

        var rdata = new byte[LicensingDataSize];
        // Assumes the response has at least 16 bytes; BlockCopy throws on a shorter array.
        Buffer.BlockCopy(response, 0,                       rdata, 0, (int) LicensingDataSize);
        var vdata = new byte[LicensingDataSize];
        Buffer.BlockCopy(response, (int) LicensingDataSize, vdata, 0, (int) LicensingDataSize);

        return new Tuple<byte[], byte[]>(rdata, vdata);
    }

    /// <summary> Acquires the activation time stamp. </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> The time stamp of license activation. </returns>
    public ulong GetActivationTimeStamp(byte callerId = 0)
    {
        byte[] tstamp   = ReadData(_activationDateObjectItem, LicensingDataSize, callerId);
        ulong  timestamp = 0L;

        // Any result that is null or not 8 bytes yields 0 instead of throwing. The bytes are
        // decoded in the platform's byte order.
        if (tstamp?.Length == LicensingDataSize) timestamp = BitConverter.ToUInt64(tstamp, 0);

        return timestamp;
    }

    /// <summary> Acquires the activation duration (now - activation time). </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> The activation duration. </returns>
    public uint GetActivationDuration(byte callerId = 0)
    {
        uint duration = 0;
        ReadValue(_activationDurationObjectItem, ref duration, callerId);
        return duration;
    }

    /// <summary> Gets a value indicating whether [valid]. </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> True iff authentication of device option's checks out.</returns>
    public ushort Valid(byte callerId = 0)
    {
        ushort valid = 0;
        ReadValue(_validObjectItem, ref valid, callerId);
        return valid;
    }

    /// <summary> Gets the licensing flags. </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> The licensing flags. </returns>
    public LicensingFlags Flags(byte callerId = 0)
    {
        ushort flags = 0;
        ReadValue(_flagsObjectItem, ref flags, callerId);

        // Only bits 0 to 2 are accepted; any other set bit turns the whole value into None. For
        // example, 0x0005 is returned as is, while 0x0009 becomes None.
        if ((flags & 7) != flags) return LicensingFlags.None;

        return (LicensingFlags) flags;
    }

    /// <summary> Gets the number of options. </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> The number of options. </returns>
    public ushort GetNumberOfOptions(byte callerId = 0)
    {
        ushort numberOfOptions = 0;
        ReadValue(_numberOfOptionsObjectItem, ref numberOfOptions, callerId);
        return numberOfOptions;
    }

    /// <summary> Acquires the validation code. </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> The validation code. </returns>
    public byte[] GetValidationCode(byte callerId = 0)
    {
         // Returned without checking the device error code.
         return ReadData(_validationCodeObjectItem, LicensingDataSize, callerId);
    }

    /// <summary> Acquires the licensing error code. </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> The error code. </returns>
    public LicensingResult GetErrorCode(byte callerId = 0)
    {
        ushort error = 0;
        ReadValue(_errorCodeObjectItem, ref error, callerId);
        // Error values with no LicensingResult member map to NoFault, so unknown device faults
        // never raise LicensingException.
        return EnumParser.ParseEnum((int) error, LicensingResult.NoFault);
    }

    /// <summary> Clears the option.
    ///     <para>
    ///     Remmoves an option from the G5 device. </para>
    /// </summary>
    /// <param name="callerId"> (Optional) Identifier for the caller.</param>
    /// <returns> True iff execution of the opperation is possible. </returns>
    public bool ClearOption(byte callerId = 0)
    {
        // Writing 1 triggers the clear; the method always returns true.
        WriteValue(_clearOptionObjectItem, (ushort)1, callerId);
        return true;
    }

    /// <summary> Initialises the object items.</summary>
    /// <returns> True iff init works without error.</returns>
    public override bool InitObjectItems()
    {
        DeviceObjectItemRepository repository    = DeviceObjectItemRepository.Instance;
        EFunctionsGroups           functionGroup = EFunctionsGroups.Licensing;

        // Only these two exception types are caught; anything else propagates out of the
        // constructor.
        Exception exception = null;

        try
        {
            // The order of lookups matters only in that a failure partway leaves earlier fields
            // set until ResetObjectItems clears them.
            _optionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingOption);
            _activationCodeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.Licensing_ActivationRequestCode);
            _activateObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingActivate);
            _transferRequestObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.Licensing_TransferRequestCode);
            _transferObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingTransfer);
            _validateLicenseObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.Licensing_Validate);
            _activationDateObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingActivationDate);
            _activationDurationObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingActivationDuration);
            _validObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingValid);
            _flagsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingFlags);
            _numberOfOptionsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.Licensing_NumberOfLicenseOptions);
            _validationCodeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingValidationCode);
            _errorCodeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingErrorCode);
            _clearOptionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LicensingClearOption);
        }
        catch (ArgumentException e)
        {
            exception = e;
        }
        catch (Ixmeto.Common.DeviceControl.ValueItems.ValueItemException e)
        {
            exception = e;
        }

        if (exception != null)
        {
            // Clears any partially resolved items so that the object holds either all items or
            // none.
            ResetObjectItems();
            return false;
        }

        return true;
    }

    /// <summary> Resets the object items.</summary>
    public override void ResetObjectItems()
    {
        _optionObjectItem = null;
        _activationCodeObjectItem = null;
        _activateObjectItem = null;
        _transferRequestObjectItem = null;
        _transferObjectItem = null;
        _validateLicenseObjectItem = null;
        _activationDateObjectItem = null;
        _activationDurationObjectItem = null;
        _validObjectItem = null;
        _flagsObjectItem = null;
        _numberOfOptionsObjectItem = null;
        _validationCodeObjectItem = null;
        _errorCodeObjectItem = null;
        _clearOptionObjectItem = null;
    }
}
