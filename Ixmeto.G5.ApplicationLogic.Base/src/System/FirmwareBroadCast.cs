/*
 * Adapts the inherited firmware update logic for broadcast: it binds to the local device and
 * board, resolves its object items from the UserBrdboot functions group, and limits firmware type
 * selection to BroadcastFirmwareType values.
 */
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    #region Class FirmwareBroadCast

    /// <summary>   
    /// Class FirmwareBroadCast for Gen5 control.
    /// </summary>
    public sealed class FirmwareBroadCast : FirmwareUpdate, IFirmwareBroadCast
    {
        private FirmwareBroadCast(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Because this class overrides InitObjectItems, this call runs the UserBrdboot version
            // below, so the object items are bound once construction ends.
            InitObjectItems();
        }

        /// <summary>
        /// Uses the device type that topConIo reports, together with the local device and board ids
        /// from TopCon5Io.
        /// </summary>
        public FirmwareBroadCast(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }
        #region IFirmwareUpdate implementation

        /// <summary>
        /// Sets the firmware type id.
        /// </summary>
        /// <param name="firmwareType">Firmware type</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>True if success.</returns>
        public bool SetFirmwareType(BroadcastFirmwareType firmwareType, byte callerId)
        {
            // Passes the value to the inherited generic overload, with the broadcast enum as its
            // type argument.
            return SetFirmwareType<BroadcastFirmwareType>(firmwareType, callerId);
        }
        #endregion

        #region IDataMonitoring implementation

        /// <summary>
        /// Init all object items for this firmwareType.  
        /// </summary>
        /// <returns>True is success.</returns>
        public override bool InitObjectItems()
        {
            // The inherited group-based overload decides whether this returns true or false.
            return InitObjectItems(EFunctionsGroups.UserBrdboot);
        }
        #endregion
    }
    #endregion
}
