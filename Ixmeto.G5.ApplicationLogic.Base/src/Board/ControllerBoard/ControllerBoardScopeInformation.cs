/*
 * Binds the board scope-information logic to the controller board's
 * ControllerBoardScopeInformation group. The public constructor takes device type, device id and
 * board id from an IBoard and chains to the private one, which loads the items through
 * InitObjectItems.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardScopeInformation : Board.ScopeInformation
    {
        private ControllerBoardScopeInformation(ValueItemFactoryBase valueItemFactory,
                                                IValueItemHelper valueItemHelper,
                                                ITopConIo topConIo,
                                                G5DeviceType deviceType,
                                                ushort deviceId,
                                                ushort boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        public ControllerBoardScopeInformation(ValueItemFactoryBase valueItemFactory,
                                               IValueItemHelper valueItemHelper,
                                               ITopConIo topConIo,
                                               IBoard board) :
            this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        /// <summary>
        /// Delegates to the group overload for ControllerBoardScopeInformation and returns its
        /// result. The private constructor also calls it, and there the result is discarded.
        /// </summary>
        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.ControllerBoardScopeInformation);
        }
    }
}
