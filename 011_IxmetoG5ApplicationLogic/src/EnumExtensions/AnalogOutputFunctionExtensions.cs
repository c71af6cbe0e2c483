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
                case AnalogOutputFunction.NONE:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionNone;
                    }
                case AnalogOutputFunction.SYSTEM_OUTPUT_VOLTAGE:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemOutputVoltage;
                    }
                case AnalogOutputFunction.SYSTEM_SENSE_VOLTAGE:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemSenseVoltage;
                    }
                case AnalogOutputFunction.SYSTEM_OUTPUT_CURRENT:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemOutputCurrent;
                    }
                case AnalogOutputFunction.SYSTEM_OUTPUT_POWER:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemOutputPower;
                    }
                case AnalogOutputFunction.DEVICE_OUTPUT_VOLTAGE:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceOutputVoltage;
                    }
                case AnalogOutputFunction.DEVICE_SENSE_VOLTAGE:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceSenseVoltage;
                    }
                case AnalogOutputFunction.DEVICE_OUTPUT_CURRENT:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceOutputCurrent;
                    }
                case AnalogOutputFunction.DEVICE_OUTPUT_POWER:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionDeviceOutputPower;
                    }
                case AnalogOutputFunction.RANGE_MAX:
                    {
                        // RANGE_MAX and RANGE_MIN each have a separate 50 percent variant with its
                        // own resource.
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMaximum;
                    }
                case AnalogOutputFunction.RANGE_MAX_50:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMaximum50Percent;
                    }
                case AnalogOutputFunction.RANGE_MIN:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMinimum;
                    }
                case AnalogOutputFunction.RANGE_MIN_50:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionRangeMinimum50Percent;
                    }
                case AnalogOutputFunction.USER_DEFINED:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionUserDefined;
                    }
                // SYSTEM_SENSE_POWER sits after USER_DEFINED; case order has no effect on the
                // result.
                case AnalogOutputFunction.SYSTEM_SENSE_POWER:
                    {
                        return Resources.Resources.StringResources.AnalogOutputFunctionSystemSensePower;
                    }
                default:
                    return Resources.Resources.StringResources.Unknown;
            }
        }
    }
}
