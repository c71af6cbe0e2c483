/*
 * Result codes for CAN requests. Zero means no error and every failure is negative. General errors
 * use -1 to -3 and configuration errors use -10 to -17, while -4 to -9 have no name.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum CanMpRequestReturnCode
    {
        NoError = 0,
        MessageNumberOutOfRange = -1,
        UnknownError = -2,
        SignalNotFound = -3,
        ConfigurationNotInitialized = -10,
        ConfigurationIncorrecLength = -11,
        ConfigurationVersionNotSupported = -12,
        ConfigurationNotAllowed = -13,
        ConfigurationMessageNotFound = -14,
        ConfigurationInvalidMessage = -15,
        ConfigurationMessageAlreadyExists = -16,
        ConfigurationNumberOfTxMessagesExceeded = -17,
    }
}
