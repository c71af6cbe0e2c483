/*
 * An IFirmwareUpdate that also accepts a Board.BroadcastFirmwareType, reporting acceptance as
 * bool.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public interface IFirmwareBroadCast : IFirmwareUpdate
    {
        bool SetFirmwareType(Board.BroadcastFirmwareType firmwareType, byte callerId = 0);
    }
}
