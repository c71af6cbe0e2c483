/*
 * Provides ValueItems for the real-time clock: one for each field from second to year, a validity
 * flag, the day of week, and separate trigger items for reading and writing. No method here gives
 * callerId a default, so every caller must pass one.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IRealTimeClockMonitoring
    {
        ValueItem GetTriggerReadRealtimeClockValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetIsRealTimeClockValidValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetRealTimeClockSecondValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetRealTimeClockMinuteValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetRealTimeClockHourValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetRealTimeClockDayValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetRealTimeClockMonthValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        /// <summary>
        /// Unlike the other field getters, this name has no ValueItem suffix, though it returns a
        /// ValueItem like them.
        /// </summary>
        ValueItem GetRealTimeClockYearItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetRealTimeClockDayOfWeekValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);

        ValueItem GetTriggerWriteRealTimeClockValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId);


    }
}
