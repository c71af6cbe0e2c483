/*
 * Extends the base board commands with prepare and leave steps for voltage-on.
 */
using Ixmeto.Common.DeviceControl.Board;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardCommands : ICommands
{
    bool VoltageOnPrepare(byte callerId = 0);
    bool VoltageOnLeave(byte callerId = 0);
}
