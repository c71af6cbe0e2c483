/*
 * Reads a controller board's hardware identifier and hardware variant, falling back to adjustment
 * objects when the normal path is refused. Each getter first calls the base implementation. Only a
 * ValueItemException whose Result is ETalkResultRoutingProhibited switches to reading the
 * BoardIdAdjustment or BoardVersionAdjustment item cached by InitObjectItems. Those two items come
 * from the ControllerBoardVersionInformation group, while the base items come from
 * ControllerBoardHardwareInfo.
 */
using System;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardHardwareIdentification : HardwareIdentification, IControllerBoardHardwareIdentification
    {
        /// <summary>
        /// Fallback items for the two getters; set by InitObjectItems and cleared by
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _hardwareIdObjectItem;
        private IDeviceObjectItem _hardwareVariantObjectItem;

        private ControllerBoardHardwareIdentification(IValueItemHelper valueItemHelper,
                                                      ITopConIo topConIo,
                                                      G5DeviceType deviceType,
                                                      ushort deviceId,
                                                      ushort boardId) :
            base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        public ControllerBoardHardwareIdentification(IValueItemHelper valueItemHelper,
                                                     ITopConIo topConIo,
                                                     IBoard board) :
            this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        /// <summary>
        /// Tries the base read first. If the connection is refused with ETalkResultRoutingProhibited, the
        /// adjustment object BoardIdAdjustment is read instead. Other ValueItemException results
        /// are not caught.
        /// </summary>
        public override ushort GetHardwareIdentifier(byte callerId)
        {
            ushort boardId = 0;
            Exception ex = null;
            try
            {
                boardId = base.GetHardwareIdentifier(callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultRoutingProhibited)
            {
                ex = e;
            }

            // The fallback read sits outside the try block, so any exception it raises reaches the
            // caller.
            if (ex != null)
            {
                ReadValue(_hardwareIdObjectItem, ref boardId, callerId);
            }

            return boardId;
        }

        /// <summary>
        /// Follows the same pattern as GetHardwareIdentifier: a base read first and, on
        /// ETalkResultRoutingProhibited, a read of BoardVersionAdjustment. Other ValueItemException
        /// results are not caught. On the fallback path, 0 is returned if ReadValue does not assign
        /// the value.
        /// </summary>
        public override ushort GetHardwareVariant(byte callerId)
        {
            ushort boardVersion = 0;
            Exception ex = null;
            try
            {
                boardVersion = base.GetHardwareVariant(callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultRoutingProhibited)
            {
                ex = e;
            }

            if (ex != null)
            {
                ReadValue(_hardwareVariantObjectItem, ref boardVersion, callerId);
            }

            return boardVersion;
        }

        public override bool InitObjectItems()
        {
            // The fallback lookups are not wrapped in a try, so a failed lookup throws out of this
            // method before the base setup runs.
            var doir = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;
            const EFunctionsGroups deviceObjectItemGroup = EFunctionsGroups.ControllerBoardVersionInformation;

            _hardwareIdObjectItem =
                doir.GetDeviceObjectItem(DeviceType, deviceObjectItemGroup, EFunctionObject.BoardIdAdjustment);

            _hardwareVariantObjectItem =
                doir.GetDeviceObjectItem(DeviceType, deviceObjectItemGroup, EFunctionObject.BoardVersionAdjustment);

            // The result reflects only the base setup for ControllerBoardHardwareInfo, not the two
            // fallback lookups above.
            return InitObjectItems(EFunctionsGroups.ControllerBoardHardwareInfo);
        }

        public override void ResetObjectItems()
        {
            // The local fallback items are cleared before the base reset runs.
            _hardwareIdObjectItem = null;
            _hardwareVariantObjectItem = null;
            base.ResetObjectItems();
        }
    }
}
