/*
 * Reads and writes a device's safety parameters as typed values: safety state and configuration,
 * interlock-check timing, discharge at voltage off, safety-relay availability, residual voltage,
 * maximum voltage against PE and the SELV limits. Construction calls InitObjectItems, which looks
 * up one device object item per parameter from DeviceObjectItemRepository for the device type and
 * the Safety function group and stores it in a field. Each getter, setter and ValueItem accessor
 * then hands its field and the callerId to the inherited ReadValue, WriteValue or GetValueItem. If
 * any lookup throws ArgumentException or ValueItemException, every field is reset to null and
 * InitObjectItems returns false.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Sealed facade over the Safety function group; all device access goes through the
    /// DataMonitoring base, and this class only chooses the object item and converts between raw
    /// integers and booleans or enums.
    /// </summary>
    public sealed class Safety : DataMonitoring, ISafety, ISafetyMonitoring
    {
        /// <summary>
        /// Each of the seventeen fields holds the object item resolved by InitObjectItems; all are
        /// null before a successful init and after a failed one.
        /// </summary>
        private IDeviceObjectItem _safetyStateObjectItem;
        private IDeviceObjectItem _safetyConfigurationObjectItem;
        private IDeviceObjectItem _interlockCheckPowerUpTimeObjectItem;
        private IDeviceObjectItem _interlockCheckIsrDelayObjectItem;
        private IDeviceObjectItem _dischargeObjectItem;
        private IDeviceObjectItem _safetyRelayAvailableObjectItem;
        private IDeviceObjectItem _residualVoltageStateObjectItem;
        private IDeviceObjectItem _residualVoltageLevelObjectItem;
        private IDeviceObjectItem _maximumVoltageAgainstPeObjectItem;
        private IDeviceObjectItem _selvEnableObjectItem;
        private IDeviceObjectItem _selvVoltageLimitObjectItem;
        private IDeviceObjectItem _selvErrorLimitObjectItem;
        private IDeviceObjectItem _selvMaximumDischargeTimeObjectItem;
        private IDeviceObjectItem _selvVoltageRedundancyDelayObjectItem;
        private IDeviceObjectItem _selvAbsoluteMaximumOutputVoltageObjectItem;
        private IDeviceObjectItem _selvMaximumOutputVoltageObjectItem;
        private IDeviceObjectItem _selvMaximumRedundancyVoltageErrorObjectItem;


        /// <summary>
        /// The base constructor runs first, so DeviceType is set before InitObjectItems uses it for
        /// the lookups; the bool result of InitObjectItems is not checked here.
        /// </summary>
        private Safety(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Targets the local device and board through TopCon5Io.LocalDeviceId and LocalBoardId, and
        /// takes the device type from topConIo.
        /// </summary>
        public Safety(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {

        }

        /// <summary>
        /// The state is read as a ushort, and only the low three bits (mask 0x0007) are accepted;
        /// the value starts at 0, so if ReadValue leaves it unchanged the result is the enum value
        /// 0.
        /// </summary>
        public SafetyState GetSafetyState(byte callerId)
        {
            ushort value = 0;
            ReadValue(_safetyStateObjectItem, ref value, callerId);

            // A value with any bit above bit 2 set fails this test: 0x0005 & 0x0007 = 0x0005 is
            // cast, while 0x0009 & 0x0007 = 0x0001 differs from 0x0009, so None is returned. Any
            // value from 0 to 7 is cast directly, whether or not SafetyState names it.
            if ((value & 0x0007) != value)
            {
                // unknown bits are set
                return SafetyState.None;
            }

            return (SafetyState)value;
        }

        /// <summary>
        /// Same decoding as GetSafetyState: a raw value outside bits 0 to 2 gives
        /// SafetyConfiguration.None instead of a cast.
        /// </summary>
        public SafetyConfiguration GetSafetyConfiguration(byte callerId)
        {
            ushort value = 0;
            ReadValue(_safetyConfigurationObjectItem, ref value, callerId);

            if ((value & 0x0007) != value)
            {
                // unknown bits are set
                return SafetyConfiguration.None;
            }

            return (SafetyConfiguration)value;
        }

        /// <summary>
        /// The enum is written as its ushort value without the three-bit check the getter applies;
        /// the method returns true whatever WriteValue does.
        /// </summary>
        public bool SetSafetyConfiguration(SafetyConfiguration safetyConfiguration, byte callerId)
        {
            var value = (ushort)safetyConfiguration;
            WriteValue(_safetyConfigurationObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Returns the raw ushort from the device with no unit conversion; 0 is also the starting
        /// value if the read does not fill it in.
        /// </summary>
        public ushort GetInterlockCheckPowerUpTime(byte callerId)
        {
            ushort time = 0;
            ReadValue(_interlockCheckPowerUpTimeObjectItem, ref time, callerId);
            return time;
        }

        public bool SetInterlockCheckPowerUpTime(ushort time, byte callerId)
        {
            WriteValue(_interlockCheckPowerUpTimeObjectItem, time, callerId);
            return true;
        }

        /// <summary>
        /// Reads the item resolved from SafteyInterlockCheckIsrDelay, the same field that the
        /// setter and GetInterlockCheckSafetyRelayDelayValueItem use.
        /// </summary>
        public ushort GetInterlockCheckSafetyRelayDelay(byte callerId)
        {
            ushort delay = 0;
            ReadValue(_interlockCheckIsrDelayObjectItem, ref delay, callerId);
            return delay;
        }

        public bool SetInterlockCheckSafetyRelayDelay(ushort delay, byte callerId)
        {
            WriteValue(_interlockCheckIsrDelayObjectItem, delay, callerId);
            return true;
        }

        /// <summary>
        /// Public wrappers over the private overload, so callers choose the direction by method
        /// name instead of by a flag.
        /// </summary>
        public bool EnableDischargeOutputAtVoltageOff(byte callerId)
        {
            return EnableDischargeOutputAtVoltageOff(true, callerId);
        }

        public bool DisableDischargeOutputAtVoltageOff(byte callerId)
        {
            return EnableDischargeOutputAtVoltageOff(false, callerId);
        }

        /// <summary>
        /// Encodes the flag as 1 or 0 in a ushort; IsDischargeOutputAtVoltageOffEnabled reads the
        /// same item back.
        /// </summary>
        private bool EnableDischargeOutputAtVoltageOff(bool enable, byte callerId)
        {
            ushort enableValue = (ushort)(enable ? 1 : 0);
            WriteValue(_dischargeObjectItem, enableValue, callerId);
            return true;
        }

        /// <summary>
        /// Any nonzero raw value counts as enabled, not just 1.
        /// </summary>
        public bool IsDischargeOutputAtVoltageOffEnabled(byte callerId)
        {
            ushort enableValue = 0;
            ReadValue(_dischargeObjectItem, ref enableValue, callerId);
            return enableValue != 0;
        }

        /// <summary>
        /// Writes 1 for available and 0 otherwise; like the other setters it reports true whether
        /// or not the write succeeds.
        /// </summary>
        public bool SetSafetyRelayAvailability(bool available, byte callerId)
        {
            ushort value = (ushort)(available ? 1 : 0);
            WriteValue(_safetyRelayAvailableObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Nonzero means available, so a device value such as 2 reads as true.
        /// </summary>
        public bool IsSafetyRelayAvailable(byte callerId)
        {
            ushort value = (ushort)(0);
            ReadValue(_safetyRelayAvailableObjectItem, ref value, callerId);
            return value != 0;
        }

        /// <summary>
        /// The value starts at -1 rather than 0 and is read as a signed short; EnumParser.ParseEnum
        /// receives ResidualVoltageState.Unknown as its fallback.
        /// </summary>
        public ResidualVoltageState GetResidualVoltageState(byte callerId)
        {
            short value = -1;
            ReadValue(_residualVoltageStateObjectItem, ref value, callerId);
            return EnumParser.ParseEnum(value, ResidualVoltageState.Unknown);
        }

        /// <summary>
        /// The level is read as a float exactly as the device reports it; 0 is the starting value.
        /// </summary>
        public float GetResidualVoltageLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_residualVoltageLevelObjectItem, ref level, callerId);
            return level;
        }

        /// <summary>
        /// Shares one object item with SetMaximumVoltageAgainstPe, so a read after a write returns
        /// the stored limit.
        /// </summary>
        public float GetMaximumVoltageAgainstPe(byte callerId)
        {
            float level = 0;
            ReadValue(_maximumVoltageAgainstPeObjectItem, ref level, callerId);
            return level;
        }

        /// <summary>
        /// The float is passed through unchanged, with no range check here.
        /// </summary>
        public bool SetMaximumVoltageAgainstPe(float maximum, byte callerId)
        {
            WriteValue(_maximumVoltageAgainstPeObjectItem, maximum, callerId);
            return true;
        }

        /// <summary>
        /// SELV enable and disable follow the same pattern as the discharge flag: a private
        /// overload writes 1 or 0 to a single item.
        /// </summary>
        public bool EnableSafetyExtraLowVoltage(byte callerId)
        {
            return EnableSafetyExtraLowVoltage(true, callerId);
        }

        public bool DisableSafetyExtraLowVoltage(byte callerId)
        {
            return EnableSafetyExtraLowVoltage(false, callerId);
        }

        /// <summary>
        /// Writes to the item resolved from SafetyEnableSelvSafetyCircuit.
        /// </summary>
        private bool EnableSafetyExtraLowVoltage(bool enable, byte callerId)
        {
            ushort enableValue = (ushort)(enable ? 1 : 0);
            WriteValue(_selvEnableObjectItem, enableValue, callerId);
            return true;
        }

        /// <summary>
        /// Any nonzero raw value reports the SELV circuit as enabled.
        /// </summary>
        public bool IsSafetyExtraLowVoltageEnabled(byte callerId)
        {
            ushort enableValue = 0;
            ReadValue(_selvEnableObjectItem, ref enableValue, callerId);
            return enableValue != 0;
        }

        /// <summary>
        /// The SELV voltage limit and error limit are separate float items, each with its own
        /// getter and setter pair.
        /// </summary>
        public float GetSafetyExtraLowVoltageVoltageLimit(byte callerId)
        {
            float limit = 0;
            ReadValue(_selvVoltageLimitObjectItem, ref limit, callerId);
            return limit;
        }

        public bool SetSafetyExtraLowVoltageVoltageLimit(float limit, byte callerId)
        {
            WriteValue(_selvVoltageLimitObjectItem, limit, callerId);
            return true;
        }

        public float GetSafetyExtraLowVoltageErrorLimit(byte callerId)
        {
            float limit = 0;
            ReadValue(_selvErrorLimitObjectItem, ref limit, callerId);
            return limit;
        }

        public bool SetSafetyExtraLowVoltageErrorLimit(float limit, byte callerId)
        {
            WriteValue(_selvErrorLimitObjectItem, limit, callerId);
            return true;
        }

        /// <summary>
        /// The SELV discharge time and redundancy delay are read and written as uint, unlike the
        /// ushort interlock-check times above.
        /// </summary>
        public uint GetSafetyExtraLowVoltageMaximumDischargeTime(byte callerId)
        {
            uint time = 0;
            ReadValue(_selvMaximumDischargeTimeObjectItem, ref time, callerId);
            return time;
        }

        public bool SetSafetyExtraLowVoltageMaximumDischargeTime(uint time, byte callerId)
        {
            WriteValue(_selvMaximumDischargeTimeObjectItem, time, callerId);
            return true;
        }

        public uint GetSafetyExtraLowVoltageVoltageRedundancyDelay(byte callerId)
        {
            uint time = 0;
            ReadValue(_selvVoltageRedundancyDelayObjectItem, ref time, callerId);
            return time;
        }

        /// <summary>
        /// The parameter is named delay, but the local variable in the matching getter is named
        /// time; both refer to the same SafetySelvVoltageRedundancyDelay item.
        /// </summary>
        public bool SetSafetyExtraLowVoltageVoltageRedundancyDelay(uint delay, byte callerId)
        {
            WriteValue(_selvVoltageRedundancyDelayObjectItem, delay, callerId);
            return true;
        }

        /// <summary>
        /// The absolute maximum output voltage has its own item, separate from the one
        /// GetSafetyExtraLowVoltageMaximumOutputVoltage reads.
        /// </summary>
        public float GetSafetyExtraLowVoltageAbsoluteMaximumOutputVoltage(byte callerId)
        {
            float voltage = 0;
            ReadValue(_selvAbsoluteMaximumOutputVoltageObjectItem, ref voltage, callerId);
            return voltage;
        }

        public bool SetSafetyExtraLowVoltageAbsoluteMaximumOutputVoltage(float voltage, byte callerId)
        {
            WriteValue(_selvAbsoluteMaximumOutputVoltageObjectItem, voltage, callerId);
            return true;
        }

        /// <summary>
        /// This class has no setter for this value; it can only be read here or through its
        /// ValueItem accessor.
        /// </summary>
        public float GetSafetyExtraLowVoltageMaximumOutputVoltage(byte callerId)
        {
            float voltage = 0;
            ReadValue(_selvMaximumOutputVoltageObjectItem, ref voltage, callerId);
            return voltage;
        }

        /// <summary>
        /// The redundancy voltage error is a float, while the redundancy delay is a uint.
        /// </summary>
        public float GetSafetyExtraLowVoltageMaximumRedundancyVoltageError(byte callerId)
        {
            float value = 0;
            ReadValue(_selvMaximumRedundancyVoltageErrorObjectItem, ref value, callerId);
            return value;
        }

        public bool SetSafetyExtraLowVoltageMaximumRedundancyVoltageError(float value, byte callerId)
        {
            WriteValue(_selvMaximumRedundancyVoltageErrorObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Each ValueItem accessor passes its field, the requested update frequency and the
        /// callerId to the base GetValueItem, which supplies the value item for that parameter.
        /// </summary>
        public ValueItem GetSafetyStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_safetyStateObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyConfigurationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_safetyConfigurationObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetInterlockCheckPowerUpTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_interlockCheckPowerUpTimeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item for the Isr delay field, the same item
        /// GetInterlockCheckSafetyRelayDelay reads.
        /// </summary>
        public ValueItem GetInterlockCheckSafetyRelayDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_interlockCheckIsrDelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDischargeOutputAtVoltageOffValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dischargeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyRelayAvailabilityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_safetyRelayAvailableObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetResidualVoltageStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_residualVoltageStateObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetResidualVoltageLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_residualVoltageLevelObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetMaximumVoltageAgainstPeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumVoltageAgainstPeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the item behind both the SELV enable writes and IsSafetyExtraLowVoltageEnabled.
        /// </summary>
        public ValueItem GetEnableSafetyExtraLowVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvEnableObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyExtraLowVoltageVoltageLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvVoltageLimitObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyExtraLowVoltageErrorLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvErrorLimitObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyExtraLowVoltageMaximumDischargeTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvMaximumDischargeTimeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyExtraLowVoltageVoltageRedundancyDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvVoltageRedundancyDelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyExtraLowVoltageAbsoluteMaximumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvAbsoluteMaximumOutputVoltageObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyExtraLowVoltageMaximumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvMaximumOutputVoltageObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSafetyExtraLowVoltageMaximumRedundancyVoltageErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_selvMaximumRedundancyVoltageErrorObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Resolves all seventeen items in a single pass. Success returns true with every field
        /// set, and a caught failure returns false with every field null, so callers never see a
        /// partial set from this method. Exceptions other than the two caught types propagate out,
        /// and in that case the fields already assigned stay set.
        /// </summary>
        public override bool InitObjectItems()
        {
            // Every lookup uses the same function group and the DeviceType held by the base; only
            // the EFunctionObject key changes.
            var funcGroup = EFunctionsGroups.Safety;
            var helper = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // Clears the results of an earlier call first, so a repeated init cannot leave
                // items from a previous device type mixed with new ones.
                ResetObjectItems();
                _safetyStateObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetyState);
                _safetyConfigurationObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetyConfiguration);
                // The EFunctionObject names are used as spelled in that enum.
                _interlockCheckPowerUpTimeObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafteyInterlockCheckPowerUpTime);
                _interlockCheckIsrDelayObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafteyInterlockCheckIsrDelay);
                _dischargeObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafteyDischargeAtVoltageOff);
                _safetyRelayAvailableObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetyRelayAvailability);
                _residualVoltageStateObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetyResidualVoltageState);
                _residualVoltageLevelObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetyResidualVoltageLevel);
                _maximumVoltageAgainstPeObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetyMaximumVoltageAgainstPe);
                _selvEnableObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetyEnableSelvSafetyCircuit);
                _selvVoltageLimitObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetySelvVoltageLimit);
                _selvErrorLimitObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetySelvErrorLimit);
                _selvMaximumDischargeTimeObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetySelvMaximumDischargeTime);
                _selvVoltageRedundancyDelayObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetySelvVoltageRedundancyDelay);
                _selvAbsoluteMaximumOutputVoltageObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetySelvAbsoluteMaximumOutputVoltage);
                _selvMaximumOutputVoltageObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetySelvMaximumOutputVoltage);
                _selvMaximumRedundancyVoltageErrorObjectItem = helper.GetDeviceObjectItem(DeviceType, funcGroup, EFunctionObject.SafetySelvMaximumRedundancyVoltageError);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            // Fields assigned before the failure would otherwise stay set, so the second reset
            // discards them and init reports false.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets all seventeen item fields to null; InitObjectItems calls it both before the lookups
        /// and after a caught failure.
        /// </summary>
        public override void ResetObjectItems()
        {
            _safetyStateObjectItem = null;
            _safetyConfigurationObjectItem = null;
            _interlockCheckPowerUpTimeObjectItem = null;
            _interlockCheckIsrDelayObjectItem = null;
            _dischargeObjectItem = null;
            _safetyRelayAvailableObjectItem = null;
            _residualVoltageStateObjectItem = null;
            _residualVoltageLevelObjectItem = null;
            _maximumVoltageAgainstPeObjectItem = null;
            _selvEnableObjectItem = null;
            _selvVoltageLimitObjectItem = null;
            _selvErrorLimitObjectItem = null;
            _selvMaximumDischargeTimeObjectItem = null;
            _selvVoltageRedundancyDelayObjectItem = null;
            _selvAbsoluteMaximumOutputVoltageObjectItem = null;
            _selvMaximumOutputVoltageObjectItem = null;
            _selvMaximumRedundancyVoltageErrorObjectItem = null;
        }
    }
}
