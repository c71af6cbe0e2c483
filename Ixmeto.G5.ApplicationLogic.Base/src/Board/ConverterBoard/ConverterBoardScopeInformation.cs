/*
 * Maps a converter board's scope status to the ConvBoardScopeStatus function group. The
 * board-taking constructor chains to the private one, which runs InitObjectItems before returning.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Describes the scope status of the converter board.
    /// </summary>
    public sealed class ConverterBoardScopeInformation : ScopeInformation
    {
        #region Construction and Destruction

        private ConverterBoardScopeInformation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// The board's device type, device id and board id are forwarded to the base together with
        /// the factory, the helper and the I/O object.
        /// </summary>
        public ConverterBoardScopeInformation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion Construction and Destruction

        #region Methods

        public override bool InitObjectItems()
        {
            // The result is the base mapping result for the status group.
            return InitObjectItems(EFunctionsGroups.ConvBoardScopeStatus);
        }

        #endregion Methods
    }
}
