/*
 * Reads four firmware versions of a controller board as Version objects: DSP, PRU, function
 * generator and multi-unit protocol. Construction chains from an IBoard to a private constructor
 * that calls InitObjectItems. That runs the base setup for the ControllerBoardVersionInformation
 * group and then resolves one device object item per version. Each getter passes its cached item
 * to ReadVersion, so the items must be resolved first. After a failed setup or a call to
 * ResetObjectItems, the fields are null.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public sealed class ControllerBoardFirmwareVersions : FirmwareVersions, IControllerBoardFirmwareVersions
    {
        /// <summary>
        /// Cached device object items, one per version getter; filled by InitObjectItems(group) and
        /// set to null by ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _dspFirmwareVersionObjectItem;
        private IDeviceObjectItem _pruFirmwareVersionObjectItem;
        private IDeviceObjectItem _functionGeneratorVersionObjectItem;
        private IDeviceObjectItem _multiUnitProtocolVersionObjectItem;

        private ControllerBoardFirmwareVersions(IValueItemHelper valueItemHelper,
                                                ITopConIo topConIo,
                                                G5DeviceType deviceType,
                                                ushort deviceId,
                                                ushort boardId) :
            base (valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        public ControllerBoardFirmwareVersions(IValueItemHelper valueItemHelper,
                                               ITopConIo topConIo,
                                               IBoard board) :
            this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        /// <summary>
        /// The four getters differ only in which cached item they pass to ReadVersion.
        /// </summary>
        public Version GetDspFirmwareVersion(byte callerId)
        {
            return ReadVersion(_dspFirmwareVersionObjectItem, callerId);
        }

        public Version GetPruFirmwareVersion(byte callerId)
        {
            return ReadVersion(_pruFirmwareVersionObjectItem, callerId);
        }

        public Version GetFunctionGeneratorVersion(byte callerId)
        {
            return ReadVersion(_functionGeneratorVersionObjectItem, callerId);
        }

        public Version GetMultiUnitHighLevelProtocolVersion(byte callerId)
        {
            return ReadVersion(_multiUnitProtocolVersionObjectItem, callerId);
        }

        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.ControllerBoardVersionInformation);
        }

        public override void ResetObjectItems()
        {
            // The base reset comes first and the four cached items are dropped after it, so a
            // reset leaves neither base items nor local items usable.
            base.ResetObjectItems();

            _dspFirmwareVersionObjectItem = null;
            _pruFirmwareVersionObjectItem = null;
            _functionGeneratorVersionObjectItem = null;
            _multiUnitProtocolVersionObjectItem = null;
        }

        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // If the base setup for the group fails, the local items are not looked up and false
            // is returned.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            var DeviceObjectItemRepository = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

            Exception ex = null;

            // The four lookups run in order, so one that throws leaves the fields assigned before
            // it in place until the reset below.
            try
            {
                _dspFirmwareVersionObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FirmwareVersionDSP);

                _pruFirmwareVersionObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FirmwareVersionPRU);

                _functionGeneratorVersionObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FirmwareVersionFunctionGenerator);

                _multiUnitProtocolVersionObjectItem = DeviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionsGroup,
                    EFunctionObject.FirmwareVersionMultiUnitPcInterface);
            }
            catch (ArgumentException e)
            {
                ex = e;
            }
            catch (ValueItemException e)
            {
                ex = e;
            }

            // On ArgumentException or ValueItemException, everything is reset, base items
            // included, and false is returned. Any other exception propagates with the earlier
            // fields still set.
            if (ex != null)
            {
                ResetObjectItems();
                return false;
            }

            // True only when the base setup and all four lookups succeeded.
            return true;
        }
    }
}
