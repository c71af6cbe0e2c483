/*
 * Adds to firmware update the reading and setting of the controller board firmware type.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public interface IControllerBoardFirmwareUpdate : IFirmwareUpdate
    {
        ControllerBoardFirmwareType GetFirmwareType(byte callerId = 0);
        bool SetFirmwareType(ControllerBoardFirmwareType firmwareType, byte callerId = 0);
    }
}
