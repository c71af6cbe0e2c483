using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Extension methods for <see cref="AnalogOutputRange"/>
    /// </summary>
    public static class AnalogOutputRangeExtensions
    {
        /// <summary>
        /// Methods converts the AnalogOutputRange to a string from the resources
        /// </summary>
        /// <param name="range"><see cref="AnalogOutputRange"/></param>
        public static string ToResourceString(this AnalogOutputRange range)
        {
            // Output resources are numbered 0 to 5 by case position, and the input range resources
            // use the same 0 to 4 scheme, so equal numbers do not mean equal ranges: Range3 (1 V)
            // exists only here and shifts the 4-20 entries by one.
            switch (range)
            {
                case AnalogOutputRange.Range0:
                    {
                        return Resources.Resources.StringResources.AnalogOutputRange0;
                    }
                case AnalogOutputRange.Range1:
                    {
                        return Resources.Resources.StringResources.AnalogOutputRange1;
                    }
                case AnalogOutputRange.Range2:
                    {
                        return Resources.Resources.StringResources.AnalogOutputRange2;
                    }
                case AnalogOutputRange.Range3:
                    {
                        return Resources.Resources.StringResources.AnalogOutputRange3;
                    }
                case AnalogOutputRange.Range4:
                    {
                        return Resources.Resources.StringResources.AnalogOutputRange4;
                    }
                case AnalogOutputRange.Range5:
                    {
                        return Resources.Resources.StringResources.AnalogOutputRange5;
                    }
                default:
                    // Unlisted ranges show Unknown instead of throwing.
                    return Resources.Resources.StringResources.Unknown;
            }
        }
    }
}
