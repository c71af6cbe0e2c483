/*
 * Sets up the object items for the controller board's eight scope channels. InitObjectItems,
 * called from the private constructor, resets any existing items. It then asks InitObjectItemGroup
 * for one item map per channel group and stores each map in ObjectItems under its channel number.
 */
using System.Collections.Generic;

using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardScopeChannelSettings : Board.ScopeChannelSettings
    {
        private ControllerBoardScopeChannelSettings(ValueItemFactoryBase valueItemFactory,
                                                    IValueItemHelper valueItemHelper,
                                                    ITopConIo topConIo,
                                                    G5DeviceType deviceType,
                                                    ushort deviceId,
                                                    ushort boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Public entry point: takes device type, device id and board id from the IBoard and chains
        /// to the private constructor.
        /// </summary>
        public ControllerBoardScopeChannelSettings(ValueItemFactoryBase valueItemFactory,
                                                   IValueItemHelper valueItemHelper,
                                                   ITopConIo topConIo,
                                                   IBoard board) :
            this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }
        public override bool InitObjectItems()
        {
            // The reset runs first so that the keys 1 to 8 added below start from the base's reset
            // state on every call, including a repeated one.
            ResetObjectItems();

            // Channel numbers are 1-based: channel group N is stored under key N, so
            // ControllerBoardScopeChannel1 is key 1 and ControllerBoardScopeChannel8 is key 8.
            var functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel1;
            Dictionary<EFunctionObject, Ixmeto.Common.ObjectDirectory.IDeviceObjectItem> objectItems =
                InitObjectItemGroup(functionsGroup);
            // Each map is stored as returned, without checking how many items it holds.
            ObjectItems.Add(1, objectItems);

            functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel2;
            objectItems = InitObjectItemGroup(functionsGroup);
            ObjectItems.Add(2, objectItems);

            functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel3;
            objectItems = InitObjectItemGroup(functionsGroup);
            ObjectItems.Add(3, objectItems);

            functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel4;
            objectItems = InitObjectItemGroup(functionsGroup);
            ObjectItems.Add(4, objectItems);

            functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel5;
            objectItems = InitObjectItemGroup(functionsGroup);
            ObjectItems.Add(5, objectItems);

            functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel6;
            objectItems = InitObjectItemGroup(functionsGroup);
            ObjectItems.Add(6, objectItems);

            functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel7;
            objectItems = InitObjectItemGroup(functionsGroup);
            ObjectItems.Add(7, objectItems);

            functionsGroup = EFunctionsGroups.ControllerBoardScopeChannel8;
            objectItems = InitObjectItemGroup(functionsGroup);
            ObjectItems.Add(8, objectItems);

            // Returns true whatever each group lookup produced; the eight maps are not inspected
            // before success is reported.
            return true;
        }
    }
}
