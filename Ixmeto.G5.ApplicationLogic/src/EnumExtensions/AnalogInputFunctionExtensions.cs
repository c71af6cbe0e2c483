/*
 * Turns an AnalogInputFunction value into its display text through one stateless switch that
 * returns one StringResources property per case, or the Unknown text otherwise. Nothing is cached
 * or shared, so it can be called on any value at any time and in any order. Most cases return the
 * property named AnalogInputFunction followed by the member name, but the modulation members do
 * not.
 */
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
                // None has a label of its own, so an input set to no function reads differently
                // from a value that falls through to the default branch.
                case AnalogInputFunction.None:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionNone;
                    }
                // Voltage, current and power each come as Minimum, Reference and Maximum, nine
                // cases in all, and each returns the resource with the same suffix; for example,
                // CurrentMaximum returns AnalogInputFunctionCurrentMaximum.
                case AnalogInputFunction.VoltageMinimum:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageMinimum;
                    }
                case AnalogInputFunction.VoltageReference:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageReference;
                    }
                case AnalogInputFunction.VoltageMaximum:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageMaximum;
                    }
                case AnalogInputFunction.CurrentMinimum:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentMinimum;
                    }
                case AnalogInputFunction.CurrentReference:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentReference;
                    }
                case AnalogInputFunction.CurrentMaximum:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentMaximum;
                    }
                case AnalogInputFunction.PowerMinimum:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerMinimum;
                    }
                case AnalogInputFunction.PowerReference:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerReference;
                    }
                case AnalogInputFunction.PowerMaximum:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerMaximum;
                    }
                // The internal resistance and internal conductance members have only a Reference
                // case, with no Minimum or Maximum entries in this switch.
                case AnalogInputFunction.InternalResistanceReference:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionInternalResistanceReference;
                    }
                case AnalogInputFunction.InternalConductanceReference:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionInternalConductanceReference;
                    }
                // LoadResistanceReference has a matching LoadResistanceReferenceModulation case
                // further down, while the internal resistance and conductance references have no
                // modulation case.
                case AnalogInputFunction.LoadResistanceReference:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionLoadResistanceReference;
                    }
                // InsulationMonitoringMeasure maps to the insulation monitoring label.
                case AnalogInputFunction.InsulationMonitoringMeasure:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionInsulationMonitoringMeasure;
                    }
                // From here on the names differ: each ReferenceModulation member returns a
                // ControlModulation resource, so VoltageReferenceModulation returns
                // AnalogInputFunctionVoltageControlModulation. Searching the resources for the
                // enum member's name will not find these four entries.
                case AnalogInputFunction.VoltageReferenceModulation:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionVoltageControlModulation;
                    }
                case AnalogInputFunction.CurrentReferenceModulation:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionCurrentControlModulation;
                    }
                case AnalogInputFunction.PowerReferenceModulation:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionPowerControlModulation;
                    }
                case AnalogInputFunction.LoadResistanceReferenceModulation:
                    {
                        return Resources.Resources.StringResources.AnalogInputFunctionLoadResistanceControlModulation;
                    }
                // A member added to AnalogInputFunction without a case ends up here and shows
                // Unknown without any error, while the default in AnalogOutputExtensions throws
                // instead. Only a new case gives such a member its proper label.
                default:
                    return Resources.Resources.StringResources.Unknown;
            }
        }
    }
}
