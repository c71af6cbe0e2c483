/*
 * Adds to flash access the flash addresses of the factory FPGA design, the FPGA design and the
 * file system, plus enabling, disabling and querying file system write access.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public interface IControllerBoardFlashAccess : IFlashAccess
    {
        uint GetFactoryFpgaDesignAddress(byte callerId = 0);
        uint GetFpgaDesignAddress(byte callerId = 0);
        uint GetFileSystemAddress(byte callerId = 0);
        bool IsFileSystemWriteAccessEnabled(byte callerId = 0);
        bool EnableFileSystemWriteAccess(byte callerId = 0);
        bool DisableFileSystemWriteAccess(byte callerId = 0);
    }
}
