/*
 * Mirrors IOutputMeasurement as ValueItem accessors, one for each value that interface can read.
 * That includes the read-only measurement-active flag, shunt gain correction factor and
 * shunt-to-NTC thermal resistance. Every accessor takes an IoItemUpdateFrequencyT and an optional
 * callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IOutputMeasurementMonitoring  {
        ValueItem GetDisableMeasurementAtVoltageOffValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelaySwitchOnTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumVoltageOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumCurrentOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This item is for a state that IOutputMeasurement can only read, with no matching setter.
        /// </summary>
        ValueItem GetIsMeasurementActiveValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnableCurrentHighGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentHighGainLowerLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentHighGainUpperLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnableShuntTemperatureCompensationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetShuntTemperatureCoefficientValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetShuntNominalTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetShuntGainCorrectionFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetShuntToNtcThermalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This is the only accessor here with an extra selector. The
        /// ShuntTemperatureCompensationParameter comes before the update frequency, just as the
        /// plain getter takes the parameter first.
        /// </summary>
        ValueItem GetShuntTemperatureCompensationParameterValueItem(ShuntTemperatureCompensationParameter parameter, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumDcDcVoltageRelativeOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumDcDcCurrentRelativeOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnableSensorFusionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetSensorFusionCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
