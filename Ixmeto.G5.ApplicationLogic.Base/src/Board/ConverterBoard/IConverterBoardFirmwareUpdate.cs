/*
 * Extends firmware update with a getter and a bool-returning setter for
 * ConverterBoardFirmwareType.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardFirmwareUpdate : IFirmwareUpdate
{
    ConverterBoardFirmwareType GetFirmwareType(byte callerId = 0);
    bool SetFirmwareType(ConverterBoardFirmwareType firmwareType, byte callerId = 0);

}
