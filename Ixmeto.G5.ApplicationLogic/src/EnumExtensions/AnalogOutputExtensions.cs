using System;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Extension methods for <see cref="AnalogOutput"/>
    /// </summary>
    public static class AnalogOutputExtensions
    {
        /// <summary>
        /// Methods converts the AnaLogOutput to a resource string from the Resources
        /// </summary>
        /// <param name="analogOutput"><see cref="AnalogOutput"/></param>
        public static string ToResourceString(this AnalogOutput analogOutput)
        {
            // An unlisted value throws, matching AnalogInputExtensions.
            switch (analogOutput)
            {
                case AnalogOutput.AnalogOutput1:
                {
                    return Resources.Resources.StringResources.AnalogOutput1;
                }
                case AnalogOutput.AnalogOutput2:
                {
                    return Resources.Resources.StringResources.AnalogOutput2;
                }
                case AnalogOutput.AnalogOutput3:
                {
                    return Resources.Resources.StringResources.AnalogOutput3;
                }
                case AnalogOutput.AnalogOutput4:
                {
                    return Resources.Resources.StringResources.AnalogOutput4;
                }
                default:
                    // Adding an AnalogOutput member without a case here makes every display of it
                    // throw.
                    throw new NotImplementedException("Missing implementation: Every enum value must have a matching string resource.");
            }
        }
    }
}
