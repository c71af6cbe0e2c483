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
            // Resource names are numbered, not named by range, so the pairing with enum members
            // lives only in this switch; keep both in step when adding ranges.
            switch (range)
            {
                case AnalogInputRange.RANGE_10V: 
                {
                    return Resources.Resources.StringResources.AnalogInputRange0;
                }
                case AnalogInputRange.RANGE_5V:
                {
                    return Resources.Resources.StringResources.AnalogInputRange1;
                }
                case AnalogInputRange.RANGE_5V5_PLUS_MINUS:
                {
                    return Resources.Resources.StringResources.AnalogInputRange2;
                }
                case AnalogInputRange.RANGE_4_20_BIPOLAR:
                {
                    return Resources.Resources.StringResources.AnalogInputRange3;
                }
                case AnalogInputRange.RANGE_4_20_UNIPOLAR:
                {
                    return Resources.Resources.StringResources.AnalogInputRange4;
                }
                default:
                    // Unlisted ranges show Unknown instead of throwing.
                    return Resources.Resources.StringResources.Unknown;

            }
        }
    }
}
