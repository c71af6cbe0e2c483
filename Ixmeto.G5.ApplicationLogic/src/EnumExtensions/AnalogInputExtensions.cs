/*
 * Maps each of the four AnalogInput values to its display text, taken from the shared string
 * resources.
 */
using System;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Extension methods for AnalogInput
    /// </summary>
    public static class AnalogInputExtensions
    {
        /// <summary>
        /// The methods returns a <see cref="AnalogInput"/> string from the Resources
        /// </summary>
        /// <param name="analogInput">See <see cref="AnalogInput"/></param>
        public static string ToResourceString(this AnalogInput analogInput)
        {
            switch (analogInput)
            {
                case AnalogInput.AnalogInput1:
                {
                    return Resources.Resources.StringResources.AnalogInput1;
                }
                case AnalogInput.AnalogInput2:
                {
                    return Resources.Resources.StringResources.AnalogInput2;
                }
                case AnalogInput.AnalogInput3:
                {
                    return Resources.Resources.StringResources.AnalogInput3;
                }
                case AnalogInput.AnalogInput4:
                {
                    return Resources.Resources.StringResources.AnalogInput4;
                }
                default:
                    // Any other value, such as an integer cast to AnalogInput that no case lists,
                    // throws here and gets no fallback text. So an enum member added without a
                    // matching case fails on its first call.
                    throw new NotImplementedException("Missing implementation: Every enum value must have a matching string resource.");
            }
        }
    }
}
