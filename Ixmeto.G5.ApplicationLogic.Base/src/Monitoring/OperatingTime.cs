/*
 * Gives one board its operating-time counters. The constructor resolves six object items from the
 * OperatingTimeMonitoring functions group for the board's device type. The four counter getters
 * read 32-bit values through the inherited ReadValue, and the two reset methods write the 16-bit
 * value 1 through WriteValue. The ValueItem getters pass the same items, with an update frequency,
 * to GetValueItem for monitoring. The six item fields are the only state; after ResetObjectItems
 * nulls them, only another InitObjectItems call fills them again.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.ApplicationLogic.Base.Monitoring
{
    /// <summary>
    /// Reads the total and relative operating time counters, with and without voltage on, and
    /// resets the relative ones; also hands out value items for monitoring.
    /// </summary>
    public sealed class OperatingTime : DataMonitoring, IOperatingTime, IOperatingTimeMonitoring
    {
        private IDeviceObjectItem _operatingTimeObjectItem = null;
        private IDeviceObjectItem _operatingTimeVoltageOnObjectItem = null;
        private IDeviceObjectItem _relativeOperatingTimeObjectItem = null;
        private IDeviceObjectItem _relativeOperatingTimeVoltageOnObjectItem = null;
        private IDeviceObjectItem _resetRelativeOperatingTimeObjectItem = null;
        private IDeviceObjectItem _resetRelativeOperatingTimeVoltageOnObjectItem = null;


        /// <summary>
        /// Reached only through the public constructor below, which takes the device type, device
        /// id and board id from the IBoard.
        /// </summary>
        private OperatingTime(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Items are resolved during construction, so the getters can be used straight away.
            InitObjectItems();
        }

        public OperatingTime(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        public uint GetOperatingTime(byte callerId)
        {
            // Each counter getter starts from 0, so a read that leaves the value untouched returns
            // 0.
            uint value = 0;
            ReadValue(_operatingTimeObjectItem, ref value, callerId);
            return value;
        }

        public uint GetOperatingTimeVoltageOn(byte callerId)
        {
            uint value = 0;
            ReadValue(_operatingTimeVoltageOnObjectItem, ref value, callerId);
            return value;
        }

        public uint GetRelativeOperatingTime(byte callerId)
        {
            uint value = 0;
            ReadValue(_relativeOperatingTimeObjectItem, ref value, callerId);
            return value;
        }

        public uint GetRelativeOperatingTimeVoltageOn(byte callerId)
        {
            uint value = 0;
            ReadValue(_relativeOperatingTimeVoltageOnObjectItem, ref value, callerId);
            return value;
        }

        public bool ResetRelativeOperatingTime(byte callerId)
        {
            // Writing 1 to the reset item restarts the relative counter; the total counter is not
            // affected.
            ushort value = 1;
            // Always returns true; the result does not report whether the write reached the
            // device.
            WriteValue(_resetRelativeOperatingTimeObjectItem, value, callerId);
            return true;
        }

        public bool ResetRelativeOperatingTimeVoltageOn(byte callerId)
        {
            ushort value = 1;
            // Same pattern on the voltage-on reset item: the value 1 is written and true is
            // returned regardless of the write.
            WriteValue(_resetRelativeOperatingTimeVoltageOnObjectItem, value, callerId);
            return true;
        }

        public ValueItem GetOperatingTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The ValueItem getters pass the fields as they stand, so after ResetObjectItems they
            // hand a null item to GetValueItem.
            return GetValueItem(_operatingTimeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetOperatingTimeVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_operatingTimeVoltageOnObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetRelativeOperatingTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_relativeOperatingTimeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetRelativeOperatingTimeVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_relativeOperatingTimeVoltageOnObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetResetRelativeOperatingTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The reset items can be monitored as well; they are the same items that the reset
            // methods write to.
            return GetValueItem(_resetRelativeOperatingTimeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetResetRelativeOperatingTimeVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_resetRelativeOperatingTimeVoltageOnObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Unlike the board classes, this neither catches lookup failures nor clears items on them;
        /// an exception propagates, including out of the constructor, and true is returned only
        /// when all six items are resolved.
        /// </summary>
        public override bool InitObjectItems()
        {
            var repository = DeviceObjectItemRepository.Instance;
            // The group is fixed here, whereas the board classes take it from their derived types.
            var functionsGroup = EFunctionsGroups.OperatingTimeMonitoring;
            // If a lookup throws partway through, the fields already assigned keep their new items
            // and the rest keep their previous values.
            _operatingTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.OperatingTime);
            _operatingTimeVoltageOnObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.OperatingTimeVoltageOn);
            _relativeOperatingTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.RelativeOperatingTime);
            _relativeOperatingTimeVoltageOnObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.RelativeOperatingTimeVoltageOn);
            _resetRelativeOperatingTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ResetRelativeOperatingTime);
            _resetRelativeOperatingTimeVoltageOnObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ResetRelativeOperatingTimeVoltageOn);
            // Reaching this line means every lookup returned; the returned items are not checked
            // for null.
            return true;
        }

        /// <summary>
        /// Nothing in this class calls this; after it runs, every getter and ValueItem getter uses
        /// a null item until InitObjectItems is called again.
        /// </summary>
        public override void ResetObjectItems()
        {
            _operatingTimeObjectItem = null;
            _operatingTimeVoltageOnObjectItem = null;
            _relativeOperatingTimeObjectItem = null;
            _relativeOperatingTimeVoltageOnObjectItem = null;
            _resetRelativeOperatingTimeObjectItem = null;
            _resetRelativeOperatingTimeVoltageOnObjectItem = null;
        }
    }
}
