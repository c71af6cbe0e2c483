/*
 * Maps each DigitalInputFunction value to its display text from StringResources, for use wherever
 * an input's assigned function is shown. The single extension method is a plain switch with one
 * resource per named value and StringResources.Unknown as the fallback. As a result, every value
 * is answered from StringResources and none throws. Nothing is cached between calls.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Resources.Resources;
using System;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Enum extensions for <see cref="DigitalInputFunction"/>.
    /// </summary>
    public static class DigitalInputFunctionExtensions
    {
        /// <summary>
        /// Converts a digital input function into its resource string
        /// </summary>
        /// <param name="function">The digital input function</param>
        /// <returns>The resource string</returns>
        public static string ToResourceString(this DigitalInputFunction function)
        {
            // Each case returns at once, and the resource property is read on every call, so the
            // text follows whatever StringResources yields at that moment. The order of cases has
            // no effect.
            switch (function)
            {
                case DigitalInputFunction.None:
                    return StringResources.DigitalInputFunctionNone;
                case DigitalInputFunction.ClearIncidents:
                    return StringResources.DigitalInputFunctionClearIncidents;
                case DigitalInputFunction.VoltageOn:
                    return StringResources.DigitalInputFunctionVoltageOn;
                case DigitalInputFunction.EnableSignal1:
                    return StringResources.DigitalInputFunctionEnableSignal1;
                case DigitalInputFunction.EnableSignal2:
                    return StringResources.DigitalInputFunctionEnableSignal2;
                case DigitalInputFunction.FunctionGenerator1:
                    return StringResources.DigitalInputFunctionFunctionGenerator1;
                case DigitalInputFunction.RequestActiveInterface:
                    return StringResources.DigitalInputFunctionRequestActiveInterface;
                case DigitalInputFunction.EarthFaultError:
                    return StringResources.DigitalInputFunctionEarthFaultError;
                case DigitalInputFunction.EarthFaultWarning:
                    return StringResources.DigitalInputFunctionEarthFaultWarning;
                // Reserved has a resource of its own and does not fall back to Unknown.
                case DigitalInputFunction.Reserved:
                    return StringResources.DigitalInputFunctionReserved;
                case DigitalInputFunction.DcDischargeUnitTrigger:
                    return StringResources.DigitalInputFunctionDcDischargeUnitTrigger;
                case DigitalInputFunction.ControlModeSelect1:
                    return StringResources.DigitalInputFunctionControlModeSelect1;
                case DigitalInputFunction.ControlModeSelect2:
                    return StringResources.DigitalInputFunctionControlModeSelect2;
                case DigitalInputFunction.EquipmentUnderTestControlModeSelect:
                    return StringResources.DigitalInputFunctionEquipmentUnderTestControlModeSelect;
                case DigitalInputFunction.ParameterSetSelect1:
                    return StringResources.DigitalInputFunctionParameterSetSelect1;
                case DigitalInputFunction.ParameterSetSelect2:
                    return StringResources.DigitalInputFunctionParameterSetSelect2;
                case DigitalInputFunction.FunctionGenerator2:
                    return StringResources.DigitalInputFunctionFunctionGenerator2;
                case DigitalInputFunction.FunctionGenerator3:
                    return StringResources.DigitalInputFunctionFunctionGenerator3;
                case DigitalInputFunction.VehicleChargingSafety:
                    return StringResources.DigitalInputFunctionVehicleChargingSafety;
                case DigitalInputFunction.FunctionGeneratorEnable:
                    return StringResources.DigitalInputFunctionFunctionGeneratorEnable;
                // SoftwareControl is the last value with a label of its own; any value past the
                // listed ones, including an undefined integer cast to the enum, falls through to
                // the default case.
                case DigitalInputFunction.SoftwareControl:
                    // The case label is SoftwareControl, but the resource is named
                    // SoftwareControlled, which matches the output function's resource name.
                    return StringResources.DigitalInputFunctionSoftwareControlled;
                // A member added to DigitalInputFunction later without a case here also lands in
                // this branch, and C# gives no warning for a switch statement that misses enum
                // members.
                default:
                    return StringResources.Unknown;
            }
        }
    }
}
