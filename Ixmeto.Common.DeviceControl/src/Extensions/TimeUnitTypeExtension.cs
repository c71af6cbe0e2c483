using Ixmeto.Common.DeviceControl.Models;
using Ixmeto.Common.DeviceControl.Resources;
using System;

namespace Ixmeto.Common.DeviceControl.Extensions
{
    /// <summary>
    /// Unit texts come from Translator, so they follow its resources.
    /// </summary>
    public static class TimeUnitTypeExtension
    {
        /// <summary>
        /// The short unit text of the Translator resources ("min", "s", "ms", "µs").
        /// </summary>
        public static string ToShortString(this TimeUnitType timeUnitType)
        {
            switch (timeUnitType)
            {
            case TimeUnitType.Minute:
                return Translator.ShortMinuteUnit;
            case TimeUnitType.Second:
                return Translator.ShortSecondUnit;
            case TimeUnitType.Millisecond:
                return Translator.ShortMillisecondUnit;
            case TimeUnitType.Microsecond:
                return Translator.ShortMicrosecondUnit;
            // Any other value throws instead of returning an empty unit text, including an
            // undefined value cast to the enum.
            default:
                throw new ArgumentOutOfRangeException(nameof(timeUnitType));
            }
        }
    }
}
