/*
 * Status codes 0 to 4 that follow a flash file system format command through to success or
 * failure.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public enum FlashFileSystemFormatCommandStatus
    {
        NotExecuted = 0x00,
        Pending = 0x01,
        Running = 0x02,
        Succeeded = 0x03,
        Failed = 0x04
    }
}
