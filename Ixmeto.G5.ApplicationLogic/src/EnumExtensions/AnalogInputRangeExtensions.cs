/*
 * Maps each AnalogInputRange value from Range0 to Range4 to its display text in the string
 * resources. Every other value falls back to a generic text.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Extension methods for <see cref="AnalogInputRange"/>
    /// </summary>
    public static class AnalogInputRangeExtensions
    {
        /// <summary>
        /// Methods converts the AnalogInputRange to a string from the resources
        /// </summary>
        /// <param name="range"><see cref="AnalogInputRange"/></param>
        public static string ToResourceString(this AnalogInputRange range)
        {
            switch (range)
            {
                case AnalogInputRange.Range0: 
                {
                    return Resources.Resources.StringResources.AnalogInputRange0;
                }
                case AnalogInputRange.Range1:
                {
                    return Resources.Resources.StringResources.AnalogInputRange1;
                }
                case AnalogInputRange.Range2:
                {
                    return Resources.Resources.StringResources.AnalogInputRange2;
                }
                case AnalogInputRange.Range3:
                {
                    return Resources.Resources.StringResources.AnalogInputRange3;
                }
                case AnalogInputRange.Range4:
                {
                    return Resources.Resources.StringResources.AnalogInputRange4;
                }
                default:
                    // Unlike AnalogInputExtensions, this never throws. A value outside Range0 to
                    // Range4, for example a cast integer that no case lists, returns the Unknown
                    // text, so callers always get a string.
                    return Resources.Resources.StringResources.Unknown;

            }
        }
    }
}
