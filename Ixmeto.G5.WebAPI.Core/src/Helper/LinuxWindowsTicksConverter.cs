namespace Ixmeto.G5.WebAPI.Core.Helper
{
    /// <summary>
    /// A simple static class to convert Linux typical clock ticks to .NET native time.
    /// </summary>
    public class LinuxWindowsTicksConverter
    {
        /// <remarks>A .NET tick represents the number of 100-nanosecond or 1 * 10 ^ -7 seconds intervals that have passed since January 1, 0001.</remarks>
        private const int NetTicksPerMicroSecond = 10;

        /// <summary>
        /// Created with DateTimeKind.Unspecified. AddTicks keeps the kind of the time base, so
        /// results carry the kind of whichever base is passed.
        /// </summary>
        private static readonly DateTime DefaultRtcTimeBase = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// Converts an Linux typical microsecond based clock tick value to .NET native time.
        /// As the basis of Linux timestamps default start here 01.01.1970 00:00:00 (UTC) and is used as datetime base.
        /// </summary>
        /// <param name="linuxTicks">Ticks value to be interpreted as microsecond based counter, starting at the .NET tick value of 62135596800000000.</param>
        /// <returns>The resulting .NET native timestamp based on the timestamp from the linux io-board, minimum value Jan 1 1970 12:00:00 AM (00:00:00 UTC).</returns>
        public static DateTime ConvertToNetTimeObject(ulong linuxTicks)
        {
            return ConvertToNetTimeObject(linuxTicks, DefaultRtcTimeBase);
        }

        /// <summary>
        /// Converts an Linux typical microsecond based clock tick value to .NET native time.
        /// </summary>
        /// <param name="linuxTicks">Ticks value to be interpreted as microsecond based counter, starting at the .NET tick value of 62135596800000000.</param>
        /// <param name="timeBase">Linux timestamps start at 01.01.1970 00:00:00 UTC but when counting microseconds this is just an offset to be added here.</param>
        /// <returns>The resulting .NET native timestamp based on the timestamp from the linux io-board, minimum value Jan 1 1970 12:00:00 AM (00:00:00 UTC).</returns>
        public static DateTime ConvertToNetTimeObject(ulong linuxTicks, DateTime timeBase)
        {
            // convert the ticks counter to the .NET tick counter: 1 * 10-1 us -> 1 * 10 -7 s
            ulong convertedTicks = linuxTicks * NetTicksPerMicroSecond;

            // For example, 1,500,000 µs becomes 15,000,000 ticks, which gives 1970-01-01
            // 00:00:01.5. Results past DateTime.MaxValue make AddTicks throw
            // ArgumentOutOfRangeException.
            return timeBase.AddTicks((long)convertedTicks);
        }

        /// <summary>
        /// Converts an .NET native time object into a metric tick counter starting with the datetime Jan 1 1970 12:00:00 AM
        /// </summary>
        /// <param name="netTimeObject">The native .NET based time object to be converted.</param>
        /// <returns>Microsecond based tick counter starting with the datetime Jan 1 1970 12:00:00 AM.</returns>
        public static ulong ConvertToLinuxUtcTicks(DateTime netTimeObject)
        {
            return ConvertToLinuxUtcTicks(netTimeObject, DefaultRtcTimeBase);
        }

        /// <summary>
        /// Converts an .NET native time object into a metric tick counter starting with the provided time base (e.g. Jan 1, 0001 12:00:00 AM).
        /// </summary>
        /// <param name="netTimeObject">The native .NET based time object to be converted.</param>
        /// <param name="timeBase">The base timestamp object to calculate the value starting at (e.g. Jan 1, 0001 12:00:00 AM).</param>
        /// <returns>Microsecond based tick counter based on the provided reference time base.</returns>
        public static ulong ConvertToLinuxUtcTicks(DateTime netTimeObject, DateTime timeBase)
        {
            // Earlier times are rejected because the result is unsigned. The comparison uses ticks
            // only and ignores DateTimeKind.
            if (netTimeObject < timeBase)
            {
                throw new ArgumentException($"Value must be equal or greater than {timeBase:G}", "netTimeObject");
            }

            // Integer division drops sub-microsecond ticks. For example, 15 ticks gives 1 µs.
            return (ulong)((netTimeObject.Ticks - timeBase.Ticks) / NetTicksPerMicroSecond);
        }
    }
}
