/*
 * Maps a converter board's scope general settings to the ConvBoardScopeGeneralSettings function
 * group as soon as an instance is built.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    internal sealed class ConverterBoardScopeGeneralSettings : ScopeGeneralSettings
    {
        #region Construction and Destruction

        private ConverterBoardScopeGeneralSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        #endregion Construction and Destruction

        #region Methods

        /// <summary>
        /// Public constructor on an internal class; it splits the board into device type, device id
        /// and board id and chains to the private constructor.
        /// </summary>
        public ConverterBoardScopeGeneralSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        public override bool InitObjectItems()
        {
            // The success flag comes straight from the base mapping of this group.
            return InitObjectItems(EFunctionsGroups.ConvBoardScopeGeneralSettings);
        }

        #endregion Methods
    }
}
