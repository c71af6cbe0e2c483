using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Check IsRealTimeClockValid before trusting the values read; the second is offset by one on
    /// both read and write.
    /// </summary>
    public interface IRealTimeClock
    {
        /*
         * Check if the real time clock has been set
         */
        bool IsRealTimeClockValid(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get Real Time Clock (second is always reported as the current second + 1)
         */
        DateTime GetRealTimeClock(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set Real Time Clock (second is always written + 1 to keep the time locked)
         */
        bool SetRealTimeClock(DateTime rtcTime, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Day of the week as kept by the clock.
        /// </summary>
        DayOfWeek GetDayOfWeek (byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
