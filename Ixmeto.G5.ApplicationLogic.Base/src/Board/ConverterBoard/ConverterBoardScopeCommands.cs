/*
 * Binds a converter board's scope commands to the ConvBoardScopeCommandSettings function group.
 * The public constructor splits the board into device type, device id and board id, and the
 * private one it chains to maps the items at once.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Describes the scope commands of the converter board.
    /// </summary>
    public sealed class ConverterBoardScopeCommands : ScopeCommands
    {
        #region Construction and Destruction

        private ConverterBoardScopeCommands(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        public ConverterBoardScopeCommands(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        public override bool InitObjectItems()
        {
            // The success flag comes straight from the base mapping of this group.
            return InitObjectItems(EFunctionsGroups.ConvBoardScopeCommandSettings);
        }

        #endregion Methods
    }
}
