/*
 * Binds the generic Commands logic to one board; the constructor runs InitObjectItems at once, so
 * the object items are set up when construction ends.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardCommands : Commands
    {
        public ControllerBoardCommands(IValueItemHelper valueItemHelper,
                                       ITopConIo topConIo,
                                       IBoard board) :
            base(valueItemHelper, topConIo, board)
        {
            InitObjectItems();
        }
    }
}
