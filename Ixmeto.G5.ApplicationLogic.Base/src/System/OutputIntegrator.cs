/*
 * Exposes a device's output energy and charge integrators, counters, thresholds and energy-filter
 * settings by reading and writing device object items through the inherited ReadValue and
 * WriteValue helpers. The private constructor calls InitObjectItems, which looks up one object
 * item per quantity for the current device type in the OutputIntegrator function group and caches
 * it in a field. Every getter and setter then works on those cached items and passes the caller id
 * through. Integrator values are built from three separate reads into an IntegratorValue, while
 * shadow-register assignment and integrator reset are two codes written to one shared item. If the
 * lookup fails, every item is cleared and InitObjectItems returns false.
 */
using System;
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Output integrator class.
    /// </summary>
    public sealed class OutputIntegrator : DataExchange, IOutputIntegrator
    {
        #region Fields

        /// <summary>
        /// Divisors used only by the two static conversion-factor helpers below; ScalingRange
        /// appears squared in the energy formula and once in the charge formula.
        /// </summary>
        private const double ControllerFrequency = 47979.79;
        private const double ScalingRange = 4000.0;
        /// <summary>
        /// Low, mid and high words of the energy integrator; GetIntegrator reads them as a triple,
        /// so the three fields must always be passed in this order.
        /// </summary>
        private IDeviceObjectItem _energyIntegratorLowObjectItem;
        private IDeviceObjectItem _energyIntegratorMidObjectItem;
        private IDeviceObjectItem _energyIntegratorHighObjectItem;
        /// <summary>
        /// Same three-word layout as the energy integrator, read for the MPP integrator through the
        /// same GetIntegrator path.
        /// </summary>
        private IDeviceObjectItem _mppEnergyIntegratorLowObjectItem;
        private IDeviceObjectItem _mppEnergyIntegratorMidObjectItem;
        private IDeviceObjectItem _mppEnergyIntegratorHighObjectItem;
        /// <summary>
        /// Single-value items for thresholds and relative counters, each read or written directly
        /// by one getter or setter.
        /// </summary>
        private IDeviceObjectItem _minimumEnergyThresholdObjectItem;
        private IDeviceObjectItem _relativeEnergyCounterObjectItem;
        /// <summary>
        /// Shared by AssignShadowRegister and ResetIntegrators; both write an
        /// EnergyIntegratorOperation code to this one item, so the written value alone selects the
        /// operation.
        /// </summary>
        private IDeviceObjectItem _assignShadowRegisterObjectItem;
        private IDeviceObjectItem _minimumMppIntegrationEnergyObjectItem;
        private IDeviceObjectItem _chargeIntegratorLowObjectItem;
        private IDeviceObjectItem _chargeIntegratorMidObjectItem;
        private IDeviceObjectItem _chargeIntegratorHighObjectItem;
        private IDeviceObjectItem _minimumChargeThresholdObjectItem;
        private IDeviceObjectItem _relativeChargeCounterObjectItem;
        /// <summary>
        /// Device-side conversion factors, read as float; the static Calculate helpers compute the
        /// same kind of factor locally from voltage and current limits.
        /// </summary>
        private IDeviceObjectItem _energyCounterConversionFactorObjectItem;
        private IDeviceObjectItem _chargeCounterConversionFactorObjectItem;
        private IDeviceObjectItem _energyCounterObjectItem;
        private IDeviceObjectItem _chargeCounterObjectItem;
        /// <summary>
        /// Energy filter switch and cut-off frequency; the switch is written as a ushort of 1 or 0
        /// and read back the same way.
        /// </summary>
        private IDeviceObjectItem _energyFilterEnableObjectItem;
        private IDeviceObjectItem _energyFilterCutOffFrequencyObjectItem;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The base constructor stores the device type and ids before InitObjectItems runs, because
        /// each repository lookup is keyed by DeviceType; the bool InitObjectItems returns is not
        /// checked here, so construction completes even when the lookup failed and every item is
        /// null.
        /// </summary>
        private OutputIntegrator(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputIntegrator"/> class.
        /// </summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="system">The system.</param>
        public OutputIntegrator(IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) :
            this(valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        #endregion Constructors

        #region IOutputIntegrator Members

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public IIntegratorValue GetSystemEnergyIntegrator(byte callerId)
        {
            // Reads the low, mid and high energy words in three separate calls and combines them
            // in an IntegratorValue.
            return GetIntegrator(_energyIntegratorLowObjectItem, _energyIntegratorMidObjectItem, _energyIntegratorHighObjectItem, callerId);
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public IIntegratorValue GetSystemMppEnergyIntegrator(byte callerId)
        {
            // Same three-read path as the energy integrator, using the MPP items.
            return GetIntegrator(_mppEnergyIntegratorLowObjectItem, _mppEnergyIntegratorMidObjectItem, _mppEnergyIntegratorHighObjectItem, callerId);
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public uint GetMinimumEnergyIntegrationThreshold(byte callerId)
        {
            // The local's type decides what ReadValue is asked to fill; here the threshold is
            // handled as an unsigned 32-bit value.
            uint minimumEnergyThreshold = 0;
            ReadValue(_minimumEnergyThresholdObjectItem, ref minimumEnergyThreshold, callerId);

            return minimumEnergyThreshold;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public bool SetMinimumEnergyIntegrationThreshold(uint threshold, byte callerId)
        {
            // The method returns true unconditionally; a failed write surfaces only as an
            // exception from WriteValue, as the exception tags declare.
            WriteValue(_minimumEnergyThresholdObjectItem, threshold, callerId);
            return true;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public int GetRelativeEnergyCounter(byte callerId)
        {
            // The relative energy counter is read as a signed int, unlike the absolute energy
            // counter, which is read as a float.
            int energyCounter = 0;
            ReadValue(_relativeEnergyCounterObjectItem, ref energyCounter, callerId);
            return energyCounter;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        public bool AssignShadowRegister(byte callerId)
        {
            // Writes the AssignShadowRegister code to the shared operation item and returns true;
            // a device failure arrives as an exception.
            return DoEnergyIntegratorOperation(EnergyIntegratorOperation.AssignShadowRegister, callerId);
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        public bool ResetIntegrators(byte callerId)
        {
            // Writes the Reset code to the same item AssignShadowRegister uses, so the two calls
            // differ only in the value written.
            return DoEnergyIntegratorOperation(EnergyIntegratorOperation.Reset, callerId);
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public uint GetMinimumEnergyMppIntegrationThreshold(byte callerId)
        {
            // Reads the minimum MPP integration energy as an unsigned value, matching the uint
            // taken by the setter below.
            uint minimumMppIntegratorEnergy = 0;
            ReadValue(_minimumMppIntegrationEnergyObjectItem, ref minimumMppIntegratorEnergy, callerId);

            return minimumMppIntegratorEnergy;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public bool SetMinimumEnergyMppIntegrationThreshold(uint threshold, byte callerId)
        {
            // Always returns true; errors surface only as exceptions from WriteValue.
            WriteValue(_minimumMppIntegrationEnergyObjectItem, threshold, callerId);
            return true;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public IIntegratorValue GetSystemChargeIntegrator(byte callerId)
        {
            // Reads the charge integrator through the same three-word path as the energy
            // integrator.
            return GetIntegrator(_chargeIntegratorLowObjectItem, _chargeIntegratorMidObjectItem,
                                 _chargeIntegratorHighObjectItem, callerId);
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public int GetMinimumChargeIntegrationThreshold(byte callerId)
        {
            // The charge threshold is a signed int while the energy thresholds are uint; the
            // getter and setter types must stay matched to the item.
            int minimumChargeThreshold = 0;
            ReadValue(_minimumChargeThresholdObjectItem, ref minimumChargeThreshold, callerId);
            return minimumChargeThreshold;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public bool SetMinimumChargeIntegrationThreshold(int threshold, byte callerId)
        {
            // Writes the signed threshold as given, with no range check, and returns true.
            WriteValue(_minimumChargeThresholdObjectItem, threshold, callerId);
            return true;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public int GetRelativeChargeCounter(byte callerId)
        {
            // Signed relative charge count, read the same way as the relative energy counter.
            int relativeChargeCounter = 0;
            ReadValue(_relativeChargeCounterObjectItem, ref relativeChargeCounter, callerId);
            return relativeChargeCounter;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public float GetEnergyCounterConversionFactor(byte callerId)
        {
            // Starts at 1.0f and hands the variable to ReadValue by ref; the result is whatever
            // ReadValue leaves in it.
            float energyCounterConversionFactor = 1.0f;
            ReadValue(_energyCounterConversionFactorObjectItem, ref energyCounterConversionFactor, callerId);
            return energyCounterConversionFactor;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public float GetChargeCounterConversionFactor(byte callerId)
        {
            // Same pattern as the energy factor, reading the charge-side conversion factor item.
            float chargeCounterConversionFactor = 1.0f;
            ReadValue(_chargeCounterConversionFactorObjectItem, ref chargeCounterConversionFactor, callerId);
            return chargeCounterConversionFactor;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public float GetChargeCounter(byte callerId)
        {
            // The absolute charge counter is read as a float, unlike the int relative charge
            // counter.
            float chargeCounter = 0.0f;
            ReadValue(_chargeCounterObjectItem, ref chargeCounter, callerId);
            return chargeCounter;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        public float GetEnergyCounter(byte callerId)
        {
            // The absolute energy counter is read as a float from the energy meter item.
            float energyCounter = 0.0f;
            ReadValue(_energyCounterObjectItem, ref energyCounter, callerId);
            return energyCounter;
        }

        public bool EnableEnergyFilter(byte callerId)
        {
            // Delegates to the private overload, which writes 1 to the filter enable item.
            return EnableEnergyFilter(true, callerId);
        }

        public bool DisableEnergyFilter(byte callerId)
        {
            // Delegates to the private overload, which writes 0 to the filter enable item.
            return EnableEnergyFilter(false, callerId);
        }

        public bool IsEnergyFilterEnabled(byte callerId)
        {
            // The enable flag is read as a ushort and then converted to bool.
            ushort isEnabled = 0;
            ReadValue(_energyFilterEnableObjectItem, ref isEnabled, callerId);

            // Any nonzero value counts as enabled, so a stored 2 also returns true, even though
            // EnableEnergyFilter only ever writes 1 or 0.
            return (isEnabled > 0);
        }

        public float GetEnergyFilterCutOffFrequency(byte callerId)
        {
            float frequency = 0.0f;
            // Reads the cut-off frequency as a float; no unit conversion happens here.
            ReadValue(_energyFilterCutOffFrequencyObjectItem, ref frequency, callerId);

            return frequency;
        }

        public bool SetEnergyFilterCutOffFrequency(float frequency, byte callerId)
        {
            // Writes the frequency unchecked and returns true; only exceptions from WriteValue
            // report a failure.
            WriteValue(_energyFilterCutOffFrequencyObjectItem, frequency, callerId);
            return true;
        }

        #endregion IOutputIntegrator Members

        #region DataThreadComponent Overrides

        public override bool InitObjectItems()
        {
            // Every lookup below uses this one function group, together with the current
            // DeviceType and a per-item function object.
            const DeviceObjectItemMapping.EFunctionsGroups functionsGroup =
                DeviceObjectItemMapping.EFunctionsGroups.OutputIntegrator;
            // All items come from the shared repository instance; lookups are keyed by device
            // type, so a type with no mapping for an item fails here rather than during a later
            // read.
            var objectItemRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            try
            {
                // Clearing first means a repeated call starts from an all-null set instead of
                // mixing items from an earlier run.
                ResetObjectItems();
                _energyIntegratorLowObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                          DeviceObjectItemMapping.EFunctionObject.EnergyIntegratorValueLow);
                // The mid word is loaded from the EnergyIntegratorValueHigh object, so the low,
                // mid and high fields map to the Low, High and Overflow device objects.
                _energyIntegratorMidObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                          DeviceObjectItemMapping.EFunctionObject.
                                                                                              EnergyIntegratorValueHigh);
                // The high word is loaded from the Overflow object, completing the triple that
                // GetSystemEnergyIntegrator reads.
                _energyIntegratorHighObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                           DeviceObjectItemMapping.EFunctionObject.
                                                                                               EnergyIntegratorValueOverflow);
                // The MPP triple follows the same Low, High, Overflow mapping as the energy
                // integrator.
                _mppEnergyIntegratorLowObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                             DeviceObjectItemMapping.EFunctionObject.
                                                                                                 MppIntegratorValueLow);
                _mppEnergyIntegratorMidObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                             DeviceObjectItemMapping.EFunctionObject.
                                                                                                 MppIntegratorValueHigh);
                _mppEnergyIntegratorHighObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                              DeviceObjectItemMapping.EFunctionObject
                                                                                                  .MppIntegratorValueOverflow);
                _minimumEnergyThresholdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                             DeviceObjectItemMapping.EFunctionObject.
                                                                                                 MinimumEnergyThreshold);
                _relativeEnergyCounterObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                            DeviceObjectItemMapping.EFunctionObject.
                                                                                                EnergyCounterValue);
                _assignShadowRegisterObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                           DeviceObjectItemMapping.EFunctionObject.
                                                                                               EnergyRegisterAssignment);
                _minimumMppIntegrationEnergyObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                                  DeviceObjectItemMapping
                                                                                                      .EFunctionObject.
                                                                                                      MinimumMppIntegratorValue);

                // The charge integrator triple also maps Low, High and Overflow onto the low, mid
                // and high fields.
                _chargeIntegratorLowObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                          DeviceObjectItemMapping.EFunctionObject
                                                                                              .ChargeIntegratorValueLow);
                _chargeIntegratorMidObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                          DeviceObjectItemMapping.EFunctionObject
                                                                                              .ChargeIntegratorValueHigh);
                _chargeIntegratorHighObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                           DeviceObjectItemMapping.EFunctionObject.
                                                                                               ChargeIntegratorValueOverflow);

                _minimumChargeThresholdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                             DeviceObjectItemMapping.EFunctionObject.
                                                                                                 MinimumChargeThreshold);
                _relativeChargeCounterObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                            DeviceObjectItemMapping.EFunctionObject.
                                                                                                ChargeCounterValue);

                // The conversion factor and meter items feed the float getters for the
                // device-provided factors and the absolute counters.
                _energyCounterConversionFactorObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                                    DeviceObjectItemMapping.EFunctionObject
                                                                                                        .EnergyCounterConversionFactor);
                _chargeCounterConversionFactorObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                                    DeviceObjectItemMapping.EFunctionObject
                                                                                                        .ChargeCounterConversionFactor);
                _energyCounterObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                    DeviceObjectItemMapping.EFunctionObject.EnergyMeterValue);
                _chargeCounterObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                                                    DeviceObjectItemMapping.EFunctionObject.ChargeMeterValue);

                // The filter enable and cut-off frequency items are looked up last; a failure here
                // still clears every item loaded before it.
                _energyFilterEnableObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                  DeviceObjectItemMapping.EFunctionObject.EnergyFilterEnable);
                _energyFilterCutOffFrequencyObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                                                  DeviceObjectItemMapping.EFunctionObject.EnergyFilterCutOffFrequency);
            }
            catch (ArgumentException inEx)
            {
                // Only ArgumentException and ValueItemException are caught and recorded; any other
                // exception type propagates out of this method without the cleanup below.
                exception = inEx;
            }
            catch (ValueItemException inEx)
            {
                exception = inEx;
            }

            if (exception != null)
            {
                // Clears again so a caller that gets false is never left with only the items
                // loaded before the failing lookup.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            // Nulls every cached item; InitObjectItems calls this before loading and again after a
            // failed lookup.
            _energyIntegratorLowObjectItem = null;
            _energyIntegratorMidObjectItem = null;
            _energyIntegratorHighObjectItem = null;
            _mppEnergyIntegratorLowObjectItem = null;
            _mppEnergyIntegratorMidObjectItem = null;
            _mppEnergyIntegratorHighObjectItem = null;
            _minimumEnergyThresholdObjectItem = null;
            _relativeEnergyCounterObjectItem = null;
            _assignShadowRegisterObjectItem = null;
            _minimumMppIntegrationEnergyObjectItem = null;
            _chargeIntegratorLowObjectItem = null;
            _chargeIntegratorMidObjectItem = null;
            _chargeIntegratorHighObjectItem = null;
            _minimumChargeThresholdObjectItem = null;
            _relativeChargeCounterObjectItem = null;
            _energyCounterConversionFactorObjectItem = null;
            _chargeCounterConversionFactorObjectItem = null;
            _energyCounterObjectItem = null;
            _chargeCounterObjectItem = null;
            _energyFilterEnableObjectItem = null;
            _energyFilterCutOffFrequencyObjectItem = null;
        }

        #endregion DataThreadComponent Overrides

        #region Additional Methods

        [Obsolete("Only for backward compatibility. The GetEnergyCounterConversionFactor() method should be used instead.")]
        public static float CalculateEnergyCounterConversionFactor(float maxVoltage, float maxCurrent)
        {
            // Divides the voltage-current product by ControllerFrequency times ScalingRange
            // squared; for 50 V and 100 A that is 5000 / 767676640000, about 6.513e-9, computed in
            // double and then narrowed to float.
            return (float)((maxVoltage * maxCurrent) / (ControllerFrequency * ScalingRange * ScalingRange));
        }

        [Obsolete("Only for backward compatibility. The GetChargeCounterConversionFactor() method should be used instead.")]
        public static float CalculateChargeCounterConversionFactor(float maxCurrent)
        {
            // Divides the current by ControllerFrequency times ScalingRange; for 100 A that is 100
            // / 191919160, about 5.21e-7, computed in double and then narrowed to float.
            return (float)(maxCurrent / (ControllerFrequency * ScalingRange));
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        private bool DoEnergyIntegratorOperation(EnergyIntegratorOperation operation, byte callerId)
        {
            // The enum value is cast to ushort before writing, so the device item receives the
            // operation's numeric code.
            WriteValue(_assignShadowRegisterObjectItem, (ushort)operation, callerId);
            return true;
        }

        /// <exception cref="DeviceAccessException"> Problem with accessing the device.</exception>
        /// <exception cref="ValueItemException"> Problem with converting the value item. </exception>
        private IIntegratorValue GetIntegrator(IDeviceObjectItem integratorLow, IDeviceObjectItem integratorMid, IDeviceObjectItem integratorHigh, byte callerId)
        {
            // All three words start at zero and are filled by separate ReadValue calls.
            int integratorValueLow = 0, integratorValueMid = 0, integratorValueHigh = 0;

            // The reads run in low, mid, high order; an exception in any one of them stops the
            // method before an IntegratorValue is built.
            ReadValue(integratorLow, ref integratorValueLow, callerId);
            ReadValue(integratorMid, ref integratorValueMid, callerId);
            ReadValue(integratorHigh, ref integratorValueHigh, callerId);

            // The three raw words are passed in the same low, mid, high order to IntegratorValue,
            // which does the combining.
            return new IntegratorValue(integratorValueLow, integratorValueMid, integratorValueHigh);
        }

        private bool EnableEnergyFilter(bool enable, byte callerId)
        {
            // Maps true to 1 and false to 0, the encoding IsEnergyFilterEnabled reads back as
            // nonzero or zero.
            ushort isEnabled = (ushort)(enable ? 1 : 0);
            WriteValue(_energyFilterEnableObjectItem, isEnabled, callerId);

            return true;
        }
        #endregion
    }
}
