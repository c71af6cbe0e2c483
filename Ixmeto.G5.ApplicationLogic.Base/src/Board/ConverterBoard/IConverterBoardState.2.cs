/*
 * Adds boolean queries for output enable, PFC presence, a second module and initialization.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardState : IState
{
    bool IsOutputEnabled(byte callerId = 0);
    bool HasPfc(byte callerId = 0);
    bool HasSecondModule(byte callerId = 0);
    bool IsInitialized(byte callerId = 0);
}
