using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Class for control of identification adjusment group control, used on electro statical board
    /// </summary>
    public sealed class IdentificationAdjustment : DataMonitoring, IIdentificationAdjustmentMonitoring
    {
        #region Private Members
        private IDeviceObjectItem _hwidOffsetObjectItem;
        private IDeviceObjectItem _hwidGainObjectItem;
        private IDeviceObjectItem _hwidRawValueObjectItem;
        private IDeviceObjectItem _vidOffsetObjectItem;
        private IDeviceObjectItem _vidGainObjectItem;
        private IDeviceObjectItem _vidRawValueObjectItem;
        private IDeviceObjectItem _hwidOffsetReferenceObjectItem;
        private IDeviceObjectItem _hwidGainReferenceObjectItem;
        #endregion

        #region CTor
        private IdentificationAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The constructor resolves the IdentificationAdjustment group at once. A failed lookup
            // leaves all eight items null and does not throw.
            InitObjectItems();
        }

        /// <summary>
        /// Identification adjusment constructior
        /// </summary>
        /// <param name="valueItemFactory">value item factory</param>
        /// <param name="valueItemHelper">value item helper</param>
        /// <param name="topConIo">top con io object</param>
        /// <param name="board">board of module</param>
        public IdentificationAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        { }
        #endregion

        #region IIdentificationAdjustmentMonitoring Members
        /// <summary>
        /// Gets the identification module hardware Id offset value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>hardware Id offset value item</returns>
        public ValueItem GetHardwareIdOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // There is no direct read method here. Each item is exposed only as a value item
            // through GetValueItem.
            return GetValueItem(_hwidOffsetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the identification module hardware Id gain offset value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>hardware Id gain value item</returns>
        public ValueItem GetHardwareIdGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_hwidGainObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the identification module hardware Id raw value value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>hardware Id raw value value item</returns>
        public ValueItem GetHardwareIdRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_hwidRawValueObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the identification module vendor Id offset value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>vendor Id offset value item</returns>
        public ValueItem GetVendorIdOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_vidOffsetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the identification module vendor Id gain offset value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>vendor Id gain value item</returns>
        public ValueItem GetVendorIdGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_vidGainObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the identification module vendor Id raw value value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>vendor Id raw value value item</returns>
        public ValueItem GetVendorIdRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_vidRawValueObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the identification module hardware Id offset reference value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>hardware Id offset reference value item</returns>
        public ValueItem GetHardwareIdOffsetReferenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_hwidOffsetReferenceObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the identification module hardware Id gain reference value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>hardware Id gain reference value item</returns>
        public ValueItem GetHardwareIdGainReferenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_hwidGainReferenceObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes identification adjusment group list of device object items
        /// </summary>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public override bool InitObjectItems()
        {
            // There is no reset before the lookups. Each field is overwritten in order as its
            // lookup succeeds.
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.IdentificationAdjustment;
            global::System.Exception exception = null;

            try
            {
                // Eight items are resolved for the same DeviceType: offset, gain and raw value for
                // the hardware Id and the vendor Id, plus offset and gain references for the
                // hardware Id only.
                _hwidOffsetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentHardwareIdOffset);
                _hwidGainObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentHardwareIdGain);
                _hwidRawValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentHardwareIdRawValue);
                _vidOffsetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentVendorIdOffset);
                _vidGainObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentVendorIdGain);
                _vidRawValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentVendorIdRawValue);
                _hwidOffsetReferenceObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentHardwareIdOffsetReference);
                _hwidGainReferenceObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IdentificationAdjustmentHardwareIdGainReference);
            }
            catch (global::System.ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            // Any lookup failure clears all eight fields, including those already assigned in this
            // pass, so no partial set remains.
            if (null != exception)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets identification adjusment group list of device object items
        /// </summary>
        public override void ResetObjectItems()
        {
            _hwidOffsetObjectItem = null;
            _hwidGainObjectItem = null;
            _hwidRawValueObjectItem = null;
            _vidOffsetObjectItem = null;
            _vidGainObjectItem = null;
            _vidRawValueObjectItem = null;
            _hwidOffsetReferenceObjectItem = null;
            _hwidGainReferenceObjectItem = null;
        }
        #endregion
    }
}
