/*
 * Maps each DigitalOutputFunction value to its display text from StringResources through one
 * switch, with StringResources.Unknown for any value not listed. Every value therefore yields a
 * lookup and none throws. Nothing is cached, so each call reads the resource again.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Resources.Resources;
using System;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Enum extensions for <see cref="DigitalOutputFunction"/>.
    /// </summary>
    public static class DigitalOutputFunctionExtensions
    {
        /// <summary>
        /// Converts a digital output function into its resource string
        /// </summary>
        /// <param name="function">The digital output function</param>
        /// <returns>The resource string</returns>
        public static string ToResourceString(this DigitalOutputFunction function)
        {
            // There is one case per named value, each returning at once, so case order has no
            // effect.
            switch (function)
            {
                case DigitalOutputFunction.None:
                    return StringResources.DigitalOutputFunctionNone;
                case DigitalOutputFunction.UserDefined:
                    return StringResources.DigitalOutputFunctionUserDefined;
                case DigitalOutputFunction.Error:
                    return StringResources.DigitalOutputFunctionError;
                case DigitalOutputFunction.Warning:
                    return StringResources.DigitalOutputFunctionWarning;
                case DigitalOutputFunction.Ready:
                    return StringResources.DigitalOutputFunctionReady;
                case DigitalOutputFunction.VoltageOn:
                    return StringResources.DigitalOutputFunctionVoltageOn;
                case DigitalOutputFunction.Run:
                    return StringResources.DigitalOutputFunctionRun;
                case DigitalOutputFunction.DcDischargeUnit:
                    return StringResources.DigitalOutputFunctionDcDischargeUnit;
                case DigitalOutputFunction.VersatileLimitSwitch1:
                    return StringResources.DigitalOutputFunctionVersatileLimitSwitch1;
                case DigitalOutputFunction.VersatileLimitSwitch2:
                    return StringResources.DigitalOutputFunctionVersatileLimitSwitch2;
                case DigitalOutputFunction.VersatileLimitSwitch3:
                    return StringResources.DigitalOutputFunctionVersatileLimitSwitch3;
                case DigitalOutputFunction.FunctionGeneratorRamp:
                    return StringResources.DigitalOutputFunctionFunctionGeneratorRamp;
                case DigitalOutputFunction.MasterSlave:
                    return StringResources.DigitalOutputFunctionMasterSlave;
                case DigitalOutputFunction.InsulationMonitoringEnable:
                    return StringResources.DigitalOutputFunctionInsulationMonitoringEnable;
                case DigitalOutputFunction.NumberOfParallelDevicesMoreThanOne:
                    return StringResources.DigitalOutputFunctionNumberOfParallelDevicesMoreThanOne;
                case DigitalOutputFunction.NumberOfSerialDevicesMoreThanOne:
                    return StringResources.DigitalOutputFunctionNumberOfSerialDevicesMoreThanOne;
                case DigitalOutputFunction.ExternalFan:
                    return StringResources.DigitalOutputFunctionExternalFan;
                case DigitalOutputFunction.ActiveInterfaceAssigned:
                    return StringResources.DigitalOutputFunctionActiveInterfaceAssigned;
                // The enum member and the resource share the name SoftwareControlled here, unlike
                // the input-function switch, where the enum member is SoftwareControl.
                case DigitalOutputFunction.SoftwareControlled:
                    return StringResources.DigitalOutputFunctionSoftwareControlled;
                // Catches undefined integers cast to the enum and any member added later without a
                // case; C# does not warn about a missing case in a switch statement.
                default:
                    return StringResources.Unknown;
            }
        }
    }
}
