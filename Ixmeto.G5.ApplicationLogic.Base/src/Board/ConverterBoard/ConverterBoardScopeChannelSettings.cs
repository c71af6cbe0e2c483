/*
 * Builds a converter board's scope channel settings as eight object-item groups, one for each
 * scope channel, stored in ObjectItems under keys 1 through 8. Both constructors end in
 * InitObjectItems, which resets first and then looks up each channel's function group in order.
 * Channel n therefore sits under key n with the ConvBoardScopeGeneralSettingsChannel group of the
 * same number.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public sealed class ConverterBoardScopeChannelSettings : ScopeChannelSettings
    {
        #region Construction and Destruction

        /// <summary>
        /// The public constructor splits the board into its device type, device id and board id and
        /// chains here, and the channels are mapped at once.
        /// </summary>
        private ConverterBoardScopeChannelSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        #endregion Construction and Destruction

        public ConverterBoardScopeChannelSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        public override bool InitObjectItems()
        {
            // Runs the reset before any group is added, so each call builds the eight channels
            // from a reset state.
            ResetObjectItems();

            // General
            EFunctionsGroups functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel1;

            var channelSettingsGroup = InitObjectItemGroup(functionGroup);

            // Keys are one-based: channel 1 is stored under key 1, not 0, and channel 8 under key
            // 8.
            ObjectItems.Add(1, channelSettingsGroup);

            functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel2;

            channelSettingsGroup = InitObjectItemGroup(functionGroup);

            ObjectItems.Add(2, channelSettingsGroup);

            functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel3;

            channelSettingsGroup = InitObjectItemGroup(functionGroup);

            ObjectItems.Add(3, channelSettingsGroup);

            functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel4;

            channelSettingsGroup = InitObjectItemGroup(functionGroup);

            ObjectItems.Add(4, channelSettingsGroup);

            functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel5;

            channelSettingsGroup = InitObjectItemGroup(functionGroup);

            ObjectItems.Add(5, channelSettingsGroup);

            functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel6;

            channelSettingsGroup = InitObjectItemGroup(functionGroup);

            ObjectItems.Add(6, channelSettingsGroup);

            functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel7;

            channelSettingsGroup = InitObjectItemGroup(functionGroup);

            ObjectItems.Add(7, channelSettingsGroup);

            functionGroup = EFunctionsGroups.ConvBoardScopeGeneralSettingsChannel8;

            channelSettingsGroup = InitObjectItemGroup(functionGroup);

            ObjectItems.Add(8, channelSettingsGroup);
            // True is returned after all eight groups are added; the value does not depend on the
            // group lookups.
            return true;
        }
    }
}
