/*
 * Declares the output measurement settings: measurement at voltage off with a relay switch-on
 * time, voltage and current offset error limits, current high gain with lower and upper limits,
 * shunt temperature compensation, DC/DC relative offset errors, and sensor fusion with a cut-off
 * frequency. Booleans are switched through Enable/Disable pairs and read back by an Is method.
 * Numeric values go through Get/Set pairs whose setter returns bool. Every member takes an
 * optional callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IOutputMeasurement  {
        bool EnableMeasurementAtVoltageOff(byte callerId = 0);
        bool DisableMeasurementAtVoltageOff(byte callerId = 0);
        bool IsMeasurementAtVoltageOffEnabled(byte callerId = 0);
        /// <summary>
        /// The relay switch-on time is a ushort, unlike the float values elsewhere here, so a
        /// caller cannot pass a fraction or a negative number.
        /// </summary>
        ushort GetRelaySwitchOnTime(byte callerId = 0);
        bool SetRelaySwitchOnTime(ushort switchOnTime, byte callerId = 0);
        float GetMaximumVoltageOffsetError(byte callerId = 0);
        bool SetMaximumVoltageOffsetError(float offsetError, byte callerId = 0);
        float GetMaximumCurrentOffsetError(byte callerId = 0);
        bool SetMaximumCurrentOffsetError(float offsetError, byte callerId = 0);
        /// <summary>
        /// IsMeasurementActive is the only query here with no Enable, Disable or setter beside it,
        /// so this interface cannot change it.
        /// </summary>
        bool IsMeasurementActive(byte callerId = 0);
        bool EnableCurrentHighGain(byte callerId = 0);
        bool DisableCurrentHighGain(byte callerId = 0);
        bool IsCurrentHighGainEnabled(byte callerId = 0);
        float GetCurrentHighGainLowerLimit(byte callerId = 0);
        bool SetCurrentHighGainLowerLimit(float limit, byte callerId = 0);
        float GetCurrentHighGainUpperLimit(byte callerId = 0);
        bool SetCurrentHighGainUpperLimit(float limit, byte callerId = 0);
        bool EnableShuntTemperatureCompensation(byte callerId = 0);
        bool DisableShuntTemperatureCompensation(byte callerId = 0);
        bool IsShuntTemperatureCompensationEnabled(byte callerId = 0);
        float GetShuntTemperatureCoefficient(byte callerId = 0);
        bool SetShuntTemperatureCoefficient(float coefficient, byte callerId = 0);
        float GetShuntNominalTemperature(byte callerId = 0);
        bool SetShuntNominalTemperature(float nominalTemperature, byte callerId = 0);
        /// <summary>
        /// The shunt gain correction factor and the shunt-to-NTC thermal resistance are read-only
        /// here; no setter exists for either.
        /// </summary>
        float GetShuntGainCorrectionFactor(byte callerId = 0);
        float GetShuntToNtcThermalResistance(byte callerId = 0);
        /// <summary>
        /// A generic accessor for shunt compensation values, where the
        /// ShuntTemperatureCompensationParameter enum selects which value is read or written.
        /// </summary>
        float GetShuntTemperatureCompensationParameter(ShuntTemperatureCompensationParameter parameter, byte callerId = 0);
        bool SetShuntTemperatureCompensationParameter(ShuntTemperatureCompensationParameter parameter, float value, byte callerId = 0);
        float GetMaximumDcDcVoltageRelativeOffsetError(byte callerId = 0);
        bool SetMaximumDcDcVoltageRelativeOffsetError(float value, byte callerId = 0);
        float GetMaximumDcDcCurrentRelativeOffsetError(byte callerId = 0);
        bool SetMaximumDcDcCurrentRelativeOffsetError(float value, byte callerId = 0);
        bool EnableSensorFusion(byte callerId = 0);
        bool DisableSensorFusion(byte callerId = 0);
        bool IsSensorFusionEnabled(byte callerId = 0);
        float GetSensorFusionCutOffFrequency(byte callerId = 0);
        bool SetSensorFusionCutOffFrequency(float value, byte callerId = 0);
    }
}
