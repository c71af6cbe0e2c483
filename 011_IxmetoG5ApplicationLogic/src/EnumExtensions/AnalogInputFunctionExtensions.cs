using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Extensions for <see cref="AnalogInputFunction"/>
    /// </summary>
    public static class AnalogInputFunctionExtensions
    {
        /// <summary>
        /// Methods converts the function to a resource string from the <see cref="Resources.Resources.StringResources"/>
        /// </summary>
        /// <param name="function"><see cref="AnalogInputFunction"/></param>
        public static string ToResourceString(this AnalogInputFunction function)
        {
            // Maps each analog input function to its localized label. Values without a case,
            // including casts of undefined numbers, fall back to the Unknown text, so this never
            // throws.
            switch (function)
            {
                case AnalogInputFunction.NONE:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionNone;
                    }
                case AnalogInputFunction.VOLTAGE_MIN:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageMinimum;
                    }
                case AnalogInputFunction.VOLTAGE_REF:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageReference;
                    }
                case AnalogInputFunction.VOLTAGE_MAX:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageMaximum;
                    }
                case AnalogInputFunction.CURRENT_MIN:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentMinimum;
                    }
                case AnalogInputFunction.CURRENT_REF:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentReference;
                    }
                case AnalogInputFunction.CURRENT_MAX:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentMaximum;
                    }
                case AnalogInputFunction.POWER_MIN:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerMinimum;
                    }
                case AnalogInputFunction.POWER_REF:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerReference;
                    }
                case AnalogInputFunction.POWER_MAX:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerMaximum;
                    }
                case AnalogInputFunction.INTERNAL_RESISTANCE_REF:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionInternalResistanceReference;
                    }
                case AnalogInputFunction.INTERNAL_CONDUCTANCE_REF:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionInternalConductanceReference;
                    }
                case AnalogInputFunction.LOAD_RESISTANCE_REF:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionLoadResistanceReference;
                    }
                // IMD_MEASURE maps to the insulation monitoring label; the resource name spells
                // out what the enum abbreviates.
                case AnalogInputFunction.IMD_MEASURE:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionInsulationMonitoringMeasure;
                    }
                case AnalogInputFunction.VOLTAGE_CTRL_MODULATION:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageControlModulation;
                    }
                case AnalogInputFunction.CURRENT_CTRL_MODULATION:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentControlModulation;
                    }
                case AnalogInputFunction.POWER_CTRL_MODULATION:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerControlModulation;
                    }
                case AnalogInputFunction.LOAD_RESISTANCE_CTRL_MODULATION:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionLoadResistanceControlModulation;
                    }
                default:
                    return Resources.Resources.StringResources.Unknown;
            }
        }
    }
}
