using System;

namespace Ixmeto.Common
{
    /// <summary>
    /// Converts a real time clock to timestamp
    /// Takes as input the amount of microseconds passed since initialization
    /// </summary>
    public class TimeStampConverter
    {
        /// <summary>
        /// The default time 
        /// </summary>
        private static readonly DateTime DefaultRtcTimeBase = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// One DateTime tick is 100 ns, so there are 10 ticks in a microsecond.
        /// </summary>
        private const int TicksPerMicrosecond = 10;

        /// <summary>
        /// <para>Converts the microseconds since arbitrary epoch to a datetime</para>
        /// </summary>
        /// <param name="realTimeClock">microseconds</param>
        public static DateTime ConvertToTimeStamp(ulong realTimeClock)
        {
            return ConvertToTimeStamp(realTimeClock, DefaultRtcTimeBase);
        }

        /// <summary>
        /// <para>Converts the microseconds since arbitrary epoch to a datetime</para>
        /// </summary>
        /// <param name="realTimeClock">microseconds</param>
        /// <param name="timeBase">base timestamp</param>
        public static DateTime ConvertToTimeStamp(ulong realTimeClock, DateTime timeBase)
        {
            // First convert microseconds to ticks
            ulong ticksVal = realTimeClock*TicksPerMicrosecond;
            // Example: 1,500,000 µs gives 15,000,000 ticks, which is 1970-01-01 00:00:01.5 on the
            // default base. AddTicks throws ArgumentOutOfRangeException when the result leaves the
            // DateTime range.
            return timeBase.AddTicks((long) ticksVal);
        }

        /// <summary>
        /// Converts the timestamp to a real time clock (RTC), because in the XCL U2 server the RTC Cycle time starts at the beginning of the year
        /// The input timestamp must be into the year the program is called, otherwise an overflow will occur.
        /// The timestamp is converted to the RTC (cycle time). ATTENTION the compare baseyear is 1970.
        /// </summary>
        /// <param name="timeStamp">The current timestamp, default based on 1970</param>
        public static ulong ConvertToRealTimeClock(DateTime timeStamp)
        {
            return ConvertToRealTimeClock(timeStamp, DefaultRtcTimeBase);
        }

        /// <summary>
        /// Converts the timestamp to a real time clock (RTC), because in the XCL U2 server the RTC Cycle time starts at the beginning of the year
        /// The input timestamp must be into the year the program is called, otherwise an overflow will occur.
        /// The timestamp is converted to the RTC (cycle time)
        /// </summary>
        /// <param name="timeStamp">The current timestamp</param>
        /// <param name="timeBase">base timestamp</param>
        public static ulong ConvertToRealTimeClock(DateTime timeStamp, DateTime timeBase)
        {
            // Timestamps earlier than the base are rejected, because the difference cannot be held
            // in a ulong.
            if (timeStamp < timeBase)
                throw new ArgumentException($"Value must be equal or greater than {timeBase:G}", nameof(timeStamp));

            // Converts ticks to microseconds
            return (ulong) ((timeStamp.Ticks - timeBase.Ticks)/TicksPerMicrosecond);
        }
    }
}
