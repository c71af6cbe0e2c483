/*
 * Declares the option licensing calls of a device. They read and set the option, fetch the request
 * and validation codes, activate or transfer with byte data, and read the activation time stamp,
 * duration, validity, flags and error code.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The option licensing of a device: options, activation, transfer, validation and their state.
    /// </summary>
    public interface ILicensing
    {
        ushort GetOption(byte callerId = 0);
        bool SetOption(ushort option, byte callerId = 0);
        byte[] GetActivationRequestCode(byte callerId = 0);
        byte[] GetTransferRequestCode(byte callerId = 0);
        bool Activate(byte[] data, byte callerId = 0);
        bool Transfer(byte[] data, byte callerId = 0);
        /// <summary>
        /// Returns two byte arrays at once, as Item1 and Item2 of a Tuple.
        /// </summary>
        Tuple<byte[], byte[]> ValidateLicense(byte callerId = 0);
        ulong GetActivationTimeStamp(byte callerId = 0);
        uint GetActivationDuration(byte callerId = 0);
        ushort Valid(byte callerId = 0);
        LicensingFlags Flags(byte callerId = 0);
        ushort GetNumberOfOptions(byte callerId = 0);
        byte[] GetValidationCode(byte callerId = 0);
        LicensingResult GetErrorCode(byte callerId = 0);
        bool ClearOption(byte callerId = 0);
    }
}
