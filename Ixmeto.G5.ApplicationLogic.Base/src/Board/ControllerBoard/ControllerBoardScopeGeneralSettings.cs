/*
 * Binds the board scope general-settings logic to the controller board's
 * ControllerBoardScopeGeneralSettings group, with a public constructor that takes the board data
 * from an IBoard and chains to a private one.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardScopeGeneralSettings : Board.ScopeGeneralSettings
    {
        private ControllerBoardScopeGeneralSettings(ValueItemFactoryBase valueItemFactory,
                                                    IValueItemHelper valueItemHelper,
                                                    ITopConIo topConIo,
                                                    G5DeviceType deviceType,
                                                    ushort deviceId,
                                                    ushort boardId) :          
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The constructor calls the group overload directly with the same group that
            // InitObjectItems uses, so construction and a later InitObjectItems call load
            // identical items.
            InitObjectItems(EFunctionsGroups.ControllerBoardScopeGeneralSettings);
        }

        public ControllerBoardScopeGeneralSettings(ValueItemFactoryBase valueItemFactory,
                                                   IValueItemHelper valueItemHelper,
                                                   ITopConIo topConIo,
                                                   IBoard board) :
            this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        /// <summary>
        /// Returns what the group overload returns for ControllerBoardScopeGeneralSettings; it can
        /// be called again to reload the group.
        /// </summary>
        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.ControllerBoardScopeGeneralSettings);
        }
    }
}
