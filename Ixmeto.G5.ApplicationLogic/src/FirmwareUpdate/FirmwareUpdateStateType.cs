/*
 * Distinguishes an update from a cancellation; Update is the enum's default zero value.
 */
namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    public enum FirmwareUpdateStateType
    {
        Update,
        Cancel,
    }
}
