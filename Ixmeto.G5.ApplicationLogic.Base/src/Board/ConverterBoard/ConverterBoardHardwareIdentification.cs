using System;

using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Represents the generic hardware identification that can be found on every board.
    /// </summary>
    public sealed class ConverterBoardHardwareIdentification : HardwareIdentification, IConverterBoardHardwareIdentification
    {
        #region Object Item Members

        private IDeviceObjectItem _buckHardwareIdObjectItem;
        private IDeviceObjectItem _dabHardwareIdObjectItem;
        private IDeviceObjectItem _pfcHardwareIdObjectItem;

        private IDeviceObjectItem _lowVoltageTypeObjectItem;
        private IDeviceObjectItem _variantIdCheckObjectItem;

        #endregion Object Item Members

        #region Construction and Destruction

        /// <summary>
        /// The base constructor has already stored the device type and ids, so InitObjectItems can
        /// resolve items for this board here.
        /// </summary>
        private ConverterBoardHardwareIdentification(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Resolves the object items at construction, so the read and write methods have their
            // items before their first use.
            InitObjectItems();
        }

        /// <summary>
        /// Copies the device type, device id and board id from the board and delegates to the
        /// private constructor.
        /// </summary>
        public ConverterBoardHardwareIdentification(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion Construction and Destruction

        #region Methods

        /// <summary>
        /// Gets the Buck Converter hardware id.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The Buck Converter hardware id.</returns>
        public ushort GetBuckHardwareIdentifier(byte callerId)
        {
            // If the read leaves the value unchanged, the caller gets 0, and a 0 cannot be told
            // apart from a real id of 0.
            ushort hardwareId = 0;

            ReadValue(_buckHardwareIdObjectItem, ref hardwareId, callerId);

            return hardwareId;
        }

        /// <summary>
        /// Gets the DAB Converter hardware id.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The DAB Converter hardware id.</returns>
        public ushort GetDabHardwareIdentifier(byte callerId)
        {
            ushort hardwareId = 0;

            ReadValue(_dabHardwareIdObjectItem, ref hardwareId, callerId);

            return hardwareId;
        }

        /// <summary>
        /// Gets the PFC Converter hardware id.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The PFC Converter hardware id.</returns>
        public ushort GetPfcHardwareIdentifier(byte callerId)
        {
            ushort hardwareId = 0;

            ReadValue(_pfcHardwareIdObjectItem, ref hardwareId, callerId);

            return hardwareId;
        }

        /// <summary>
        /// Determines whether the hardware is low voltage.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the hardware is low voltage; otherwise, <see langword="false"/>.</returns>
        public bool IsHardwareLowVoltage(byte callerId)
        {
            // The value starts at 0, so a read that leaves it unchanged reports the hardware as
            // not low voltage.
            ushort lowVoltageType = 0;

            ReadValue(_lowVoltageTypeObjectItem, ref lowVoltageType, callerId);

            // Only exactly 1 counts as low voltage. 0 and every other value give false.
            return lowVoltageType == 1;
        }

        /// <summary>
        /// Enables the variant id check.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool EnableVariantIdCheck(byte callerId)
        {
            return EnableVariantIdCheck(true, callerId);
        }

        /// <summary>
        /// Disables the variant id check.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool DisableVariantIdCheck(byte callerId)
        {
            return EnableVariantIdCheck(false, callerId);
        }

        /// <summary>
        /// Determines whether the variant id check is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the variant id check is enabled; otherwise, <see langword="false"/>.</returns>
        public bool IsVariantIdCheckEnabled(byte callerId)
        {
            // The encoding is inverted: 0 means the check is enabled. A read that leaves this
            // default unchanged therefore reports the check as enabled.
            ushort check = 0;

            ReadValue(_variantIdCheckObjectItem, ref check, callerId);

            // Any nonzero value, not just 1, reports the check as disabled.
            return check == 0;
        }

        /// <summary>
        /// The base items of the group are set up first, then the five specific items are taken
        /// from the same group. This method always returns true.
        /// </summary>
        public override bool InitObjectItems()
        {
            EFunctionsGroups functionGroup = EFunctionsGroups.ConvBoardHardwareIdentification;
            InitObjectItems(functionGroup);

            // The repository is a shared singleton, so every instance resolves its items from the
            // same mapping.
            DeviceObjectItemRepository dir = DeviceObjectItemRepository.Instance;
            _buckHardwareIdObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.BuckHardwareIdentification);
            _dabHardwareIdObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.DabHardwareIdentification);
            _pfcHardwareIdObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.PfcHardwareIdentification);

            _lowVoltageTypeObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LowVoltageType);
            _variantIdCheckObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.VariantIdCheck);

            return true;
        }

        public override void ResetObjectItems()
        {
            // The base items are cleared first, then the items owned by this class.
            base.ResetObjectItems();

            _buckHardwareIdObjectItem = null;
            _dabHardwareIdObjectItem = null;
            _pfcHardwareIdObjectItem = null;

            _lowVoltageTypeObjectItem = null;
            _variantIdCheckObjectItem = null;
        }

        private bool EnableVariantIdCheck(bool enable, byte callerId)
        {
            // This uses the same inverted encoding as IsVariantIdCheckEnabled: enable writes 0 and
            // disable writes 1.
            ushort check = (ushort)(enable == true ? 0 : 1);

            WriteValue(_variantIdCheckObjectItem, check, callerId);

            // This always returns true. The result of the write is not looked at here.
            return true;
        }

        #endregion Methods
    }
}
