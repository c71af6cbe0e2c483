/*
 * Gives a board its hardware identifier and variant as two 16-bit reads. A derived board's
 * InitObjectItems() chooses a functions group, and the shared repository maps it, together with
 * the device type, to the two object items. Each getter then reads one item through the inherited
 * ReadValue. The two item fields are the only state: they start null and go back to null through
 * ResetObjectItems, including after a failed lookup, so both getters need a successful
 * initialisation first.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using Ixmeto.Common.DeviceControl.ValueItems;



namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// Reads the hardware identifier and variant of one board through two object items resolved per
    /// functions group.
    /// </summary>
    public abstract class HardwareIdentification : DataExchange, IHardwareIdentification
    {
        /// <summary>
        /// Both fields stay null until InitObjectItems(EFunctionsGroups) succeeds.
        /// </summary>
        private IDeviceObjectItem _hardwareIdObjectItem = null;
        private IDeviceObjectItem _hardwareVariantObjectItem = null;

        /// <summary>
        /// Derived boards supply the functions group by calling InitObjectItems(EFunctionsGroups).
        /// </summary>
        public abstract override bool InitObjectItems();


        protected HardwareIdentification(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        public HardwareIdentification(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        public virtual ushort GetHardwareIdentifier(byte callerId)
        {
            // Returns 0 when the read leaves the value unchanged.
            ushort hardwareId = 0;
            ReadValue(_hardwareIdObjectItem, ref hardwareId, callerId);
            return hardwareId;
        }

        public virtual ushort GetHardwareVariant(byte callerId)
        {
            // Like the identifier, the variant falls back to the preset 0 when the read does not
            // change it.
            ushort hardwareVariant = 0;
            ReadValue(_hardwareVariantObjectItem, ref hardwareVariant, callerId);
            return hardwareVariant;
        }

        /// <summary>
        /// ResetObjectItems is virtual and called on the failure path below, so a further derived
        /// override also runs there.
        /// </summary>
        public override void ResetObjectItems()
        {
            _hardwareIdObjectItem = null;
            _hardwareVariantObjectItem = null;
        }

        /// <summary>
        /// Either both items are resolved or both are cleared and false is returned.
        /// </summary>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            try
            {
                // If the second lookup throws, this first field is already set; the failure path
                // below clears it again.
                _hardwareIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HardwareId);
                _hardwareVariantObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HardwareVariant);
            }
            catch (ArgumentException ae)
            {
                // Only ArgumentException and ValueItemException become a false result; any other
                // exception leaves the method with whatever fields were already assigned.
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }
    }
}
