/*
 * Exposes a device's high capacity mode as typed get and set calls over object-directory entries
 * of the HighCapMode group. The constructor resolves one IDeviceObjectItem per setting through
 * DeviceObjectItemRepository. Each accessor reads or writes its entry through the inherited
 * ReadValue and WriteValue, with the caller id defaulting to ProcessCallerId.Undefined. The state
 * entry is parsed into HighCapacityState with Disabled as the fallback. The ValueItem getters
 * return the same entries for monitoring at a chosen update frequency. When a lookup throws a
 * caught exception, InitObjectItems nulls all nine entries and returns false.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public sealed class HighCapacity : DataMonitoring, IHighCapacity, IHighCapacityMonitoring
    {
        /// <summary>
        /// Resolved from the SupportHighCapMode object. EnableHighCapMode writes 1 or 0 to it, and
        /// IsHighCapacityEnabled treats any nonzero read as enabled.
        /// </summary>
        private IDeviceObjectItem _enableObjectItem;
        private IDeviceObjectItem _relayVoltageThresholdObjectItem;
        private IDeviceObjectItem _lowCapCapacityObjectItem;
        /// <summary>
        /// The low and high capacity mode module capacities are separate entries, both read and
        /// written as floats. The actual capacity entry below has only a getter and a ValueItem
        /// getter.
        /// </summary>
        private IDeviceObjectItem _highCapCapacityObjectItem;
        private IDeviceObjectItem _capacityObjectItem;
        private IDeviceObjectItem _stateObjectItem;
        private IDeviceObjectItem _timeOutObjectItem;
        private IDeviceObjectItem _relayDelayObjectItem;
        private IDeviceObjectItem _relayTimeThresholdObjectItem;

        /// <summary>
        /// The bool result of InitObjectItems is not checked, so construction completes even when
        /// the lookup failed and the entries are null.
        /// </summary>
        private HighCapacity(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Uses topConIo's device type together with TopCon5Io's local device and board ids; that
        /// device type selects the entries that get resolved.
        /// </summary>
        public HighCapacity(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// EnableHighCapacity and DisableHighCapacity return true whatever the write does, as does
        /// every setter in this class.
        /// </summary>
        public bool EnableHighCapacity(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return EnableHighCapMode(true, callerId);
        }

        public bool DisableHighCapacity(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return EnableHighCapMode(false, callerId);
        }

        public bool IsHighCapacityEnabled(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            ushort actualValue = 0;
            ReadValue(_enableObjectItem, ref actualValue, callerId);

            return actualValue != 0;
        }

        public float GetHighCapacityVoltageThreshold(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            float value = 0;
            ReadValue(_relayVoltageThresholdObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// The threshold float is written unchanged; no range is enforced in this class.
        /// </summary>
        public bool SetHighCapacityVoltageThreshold(float threshold, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            WriteValue(_relayVoltageThresholdObjectItem, threshold, callerId);
            return true;
        }

        public float GetLowCapacityModuleCapacity(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            float capacity = 0;
            ReadValue(_lowCapCapacityObjectItem, ref capacity, callerId);

            return capacity;
        }

        public bool SetLowCapacityModuleCapacity(float capacity, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            WriteValue(_lowCapCapacityObjectItem, capacity, callerId);
            return true;
        }

        public float GetHighCapacityModuleCapacity(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            float capacity = 0;
            ReadValue(_highCapCapacityObjectItem, ref capacity, callerId);

            return capacity;
        }

        public bool SetHighCapacityModuleCapacity(float capacity, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            WriteValue(_highCapCapacityObjectItem, capacity, callerId);
            return true;
        }

        public float GetActualCapacity(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            float capacity = 0;
            ReadValue(_capacityObjectItem, ref capacity, callerId);

            return capacity;
        }

        public HighCapacityState GetHighCapacityState(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            // Seeded with Disabled, so Disabled is the result both when the read leaves value
            // unchanged and when the raw value is not a defined member.
            var value = (ushort)HighCapacityState.Disabled;
            ReadValue(_stateObjectItem, ref value, callerId);

            return EnumParser.ParseEnum<HighCapacityState>(value, HighCapacityState.Disabled);
        }

        /// <summary>
        /// Despite its name, this overload returns the raw ushort timeout. A call with no arguments
        /// or only a caller id resolves here, while passing an update frequency selects the
        /// ValueItem overload.
        /// </summary>
        public ushort GetCapacityModeSwitchTimeOutValueItem(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            ushort value = 0;
            ReadValue(_timeOutObjectItem, ref value, callerId);

            return value;
        }

        public bool SetCapacityModeSwitchTimeOutValueItem(ushort timeout, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            WriteValue(_timeOutObjectItem, timeout, callerId);
            return true;
        }

        /// <summary>
        /// Relay delay and time threshold are raw ushort values; this class performs no unit
        /// conversion on them.
        /// </summary>
        public ushort GetHighCapacityRelayDelay(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            ushort value = 0;
            ReadValue(_relayDelayObjectItem, ref value, callerId);

            return value;
        }

        public bool SetHighCapacityRelayDelay(ushort delay, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            WriteValue(_relayDelayObjectItem, delay, callerId);
            return true;
        }

        public ushort GetHighCapacityTimeThreshold(byte callerId = (byte)ProcessCallerId.Undefined)
        {
            ushort value = 0;
            ReadValue(_relayTimeThresholdObjectItem, ref value, callerId);

            return value;
        }

        public bool SetHighCapacityTimeThreshold(ushort threshold, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            WriteValue(_relayTimeThresholdObjectItem, threshold, callerId);
            return true;
        }

        /// <summary>
        /// Each ValueItem getter wraps the same entry as its read or write counterpart through the
        /// inherited GetValueItem at the requested update frequency.
        /// </summary>
        public ValueItem GetEnableHighCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_enableObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetHighCapacityVoltageThresholdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_relayVoltageThresholdObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLowCapacityModuleCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_lowCapCapacityObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetHighCapacityModuleCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_highCapCapacityObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetActualCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_capacityObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetHighCapacityStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetCapacityModeSwitchTimeOutValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_timeOutObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetHighCapacityRelayDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_relayDelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetHighCapacityTimeThresholdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)ProcessCallerId.Undefined)
        {
            return GetValueItem(_relayTimeThresholdObjectItem, updateFrequency, callerId);
        }

        public override bool InitObjectItems()
        {
            // Every lookup uses the HighCapMode group and the DeviceType fixed at construction.
            var functionsGroup = EFunctionsGroups.HighCapMode;
            var deviceObjectItemsRepository = DeviceObjectItemRepository.Instance;

            Exception ex = null;

            try
            {
                // Clears all nine entries before the lookups. If an exception other than the two
                // caught types escapes, entries not yet reached are then null rather than left
                // over from an earlier call.
                ResetObjectItems();
                _enableObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SupportHighCapMode);
                _relayVoltageThresholdObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HighCapModeVoltageThreshold);
                _lowCapCapacityObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.LowCapModuleCapacity);
                _highCapCapacityObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HighCapModeCapacity);
                _capacityObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ActualCapacity);
                _stateObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HighCapModeState);
                _timeOutObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HighCapModeSwitchTimeout);
                _relayDelayObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HighCapModeRelayDelay);
                _relayTimeThresholdObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HighCapModeTimeThreshold);
            }
            catch (ArgumentException ae)
            {
                ex = ae;
            }
            catch (ValueItemException re)
            {
                ex = re;
            }

            // After a caught ArgumentException or ValueItemException, every entry is nulled again
            // and false is returned. True means all nine lookups completed.
            if (ex is not null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Nulls all nine entries; InitObjectItems calls this before every lookup pass and again
        /// after a caught failure.
        /// </summary>
        public override void ResetObjectItems()
        {
            _enableObjectItem = null;
            _relayVoltageThresholdObjectItem = null;
            _lowCapCapacityObjectItem = null;
            _highCapCapacityObjectItem = null;
            _capacityObjectItem = null;
            _stateObjectItem = null;
            _timeOutObjectItem = null;
            _relayDelayObjectItem = null;
            _relayTimeThresholdObjectItem = null;
        }

        private bool EnableHighCapMode(bool enable, byte callerId)
        {
            // True writes 1 and false writes 0, the same entry that IsHighCapacityEnabled reads
            // back.
            ushort value = (ushort)(enable ? 1 : 0);
            WriteValue(_enableObjectItem, value, callerId);

            return true;
        }
    }
}
