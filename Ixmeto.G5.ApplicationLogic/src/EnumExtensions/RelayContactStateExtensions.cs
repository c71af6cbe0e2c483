using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Resources.Resources;
using System;

namespace Ixmeto.G5.ApplicationLogic.EnumExtensions
{
    /// <summary>
    /// Enum extensions for <see cref="RelayContactState"/>.
    /// </summary>
    public static class RelayContactStateExtensions
    {
        /// <summary>
        /// Converts a relay contact state into its resource string
        /// </summary>
        /// <param name="polarity">The relay contact state</param>
        /// <returns>The resource string</returns>
        public static string ToResourceString(this RelayContactState polarity)
        {
            // Only Open and Closed have labels; any other value, including a default that is
            // neither, is shown as Unknown.
            switch (polarity)
            {
                case RelayContactState.Open:
                    return StringResources.Open;
                case RelayContactState.Closed:
                    return StringResources.Closed;
                default:
                    return StringResources.Unknown;
            }
        }
    }
}
