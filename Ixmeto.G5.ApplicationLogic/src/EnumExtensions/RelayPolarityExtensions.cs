using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Resources.Resources;
using System;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Enum extensions for <see cref="RelayPolarity"/>.
    /// </summary>
    public static class RelayPolarityExtensions
    {
        /// <summary>
        /// Converts a relay coil polarity into its resource string
        /// </summary>
        /// <param name="polarity">The relay coil polarity</param>
        /// <returns>The resource string</returns>
        public static string ToResourceString(this RelayPolarity polarity)
        {
            // Only ActiveOpen and ActiveClosed have labels; any other value, including the default
            // of an unset field, is shown as Unknown.
            switch (polarity)
            {
                case RelayPolarity.ActiveOpen:
                    return StringResources.RelayPolarityActiveOpen;
                case RelayPolarity.ActiveClosed:
                    return StringResources.RelayPolarityActiveClosed;
                default:
                    return StringResources.Unknown;
            }
        }
    }
}
