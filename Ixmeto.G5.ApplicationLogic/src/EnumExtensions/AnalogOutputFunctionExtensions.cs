/*
 * Turns an AnalogOutputFunction value into its display text through one stateless switch, and
 * every case returns the StringResources property named AnalogOutputFunction followed by the
 * member name. Nothing is cached or shared, so the method can be called on any value at any time.
 * Unlike the input function mapping, no case returns a resource with a different name from its
 * member.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Maps each analog output function to its localized label. Unlisted values return the Unknown
    /// text rather than throwing.
    /// </summary>
    public static class AnalogOutputFunctionExtensions
    {
        /// <summary>
        /// Methods converts the function to a resource string from the <see cref="Resources.Resources.StringResources"/>
        /// </summary>
        /// <param name="function"><see cref="AnalogOutputFunction"/></param>
        public static string ToResourceString(this AnalogOutputFunction function)
        {
            switch (function)
            {
                // None keeps its own label, which is different from the Unknown text returned for
                // values that match no case.
                case AnalogOutputFunction.None:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionNone;
                    }
                // The System cases cover output voltage, sense voltage, output current and output
                // power here, with sense power at the end of the switch. The Device cases below
                // cover the same first four but have no sense power entry.
                case AnalogOutputFunction.SystemOutputVoltage:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemOutputVoltage;
                    }
                case AnalogOutputFunction.SystemSenseVoltage:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemSenseVoltage;
                    }
                case AnalogOutputFunction.SystemOutputCurrent:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemOutputCurrent;
                    }
                case AnalogOutputFunction.SystemOutputPower:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemOutputPower;
                    }
                // The Device entries match the System names one to one. For example,
                // DeviceOutputCurrent returns AnalogOutputFunctionDeviceOutputCurrent, just as
                // SystemOutputCurrent returns AnalogOutputFunctionSystemOutputCurrent.
                case AnalogOutputFunction.DeviceOutputVoltage:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceOutputVoltage;
                    }
                case AnalogOutputFunction.DeviceSenseVoltage:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceSenseVoltage;
                    }
                case AnalogOutputFunction.DeviceOutputCurrent:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceOutputCurrent;
                    }
                case AnalogOutputFunction.DeviceOutputPower:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceOutputPower;
                    }
                case AnalogOutputFunction.RangeMaximum:
                    {
                        // RangeMaximum and RangeMinimum each have a separate 50 percent variant with its
                        // own resource.
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMaximum;
                    }
                case AnalogOutputFunction.RangeMaximum50Percent:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMaximum50Percent;
                    }
                case AnalogOutputFunction.RangeMinimum:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMinimum;
                    }
                case AnalogOutputFunction.RangeMinimum50Percent:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMinimum50Percent;
                    }
                // UserDefined only selects its fixed label here, and the returned text does not
                // depend on any user-defined setting.
                case AnalogOutputFunction.UserDefined:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionUserDefined;
                    }
                // SystemSensePower sits after UserDefined; case order has no effect on the
                // result.
                case AnalogOutputFunction.SystemSensePower:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemSensePower;
                    }
                // A new AnalogOutputFunction member without a case ends up here and shows Unknown
                // without an error, while AnalogOutputExtensions throws NotImplementedException in
                // the same situation. Adding a case and a matching resource is what gives such a
                // member its own label.
                default:
                    return Resources.Resources.StringResources.Unknown;
            }
        }
    }
}
