/*
 * Gives firmware-update access for a controller board, with the firmware-type enum fixed to
 * ControllerBoardFirmwareType and the item group fixed to ControllerBoardFirmware. The public
 * constructor takes device type, device id and board id from an IBoard and chains to the private
 * one, which loads the object items.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardFirmwareUpdate : FirmwareUpdate, IControllerBoardFirmwareUpdate
    {
        private ControllerBoardFirmwareUpdate(ValueItemFactoryBase valueItemFactory,
                                              IValueItemHelper valueItemHelper,
                                              ITopConIo topConIo,
                                              G5DeviceType deviceType,
                                              ushort deviceId,
                                              ushort boardId) :
            base (valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        public ControllerBoardFirmwareUpdate(ValueItemFactoryBase valueItemFactory,
                                             IValueItemHelper valueItemHelper,
                                             ITopConIo topConIo,
                                             IBoard board) :
            this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }
        
        /// <summary>
        /// Reads through the generic base method, typed as ControllerBoardFirmwareType.
        /// </summary>
        public ControllerBoardFirmwareType GetFirmwareType(byte callerId)
        {
            return GetFirmwareType<ControllerBoardFirmwareType>(callerId);
        }

        /// <summary>
        /// callerId defaults to 0, and the result is whatever the generic base setter returns.
        /// </summary>
        public bool SetFirmwareType(ControllerBoardFirmwareType firmwareType, byte callerId = 0)
        {
            return SetFirmwareType<ControllerBoardFirmwareType>(firmwareType, callerId);
        }

        /// <summary>
        /// Called from the constructor; because it is public, it can also be called later to reload
        /// the ControllerBoardFirmware group.
        /// </summary>
        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.ControllerBoardFirmware);
        }
    }
}
