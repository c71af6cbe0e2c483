/*
 * Reads and writes a device's real-time clock through ten device object items, looked up by device
 * type from a shared repository. The constructors call InitObjectItems, which fills every item
 * field or, if a caught lookup error occurs, clears all of them. Reading the date first reads the
 * read-operation item, then fetches each component on its own through the base class's ReadValue.
 * Setting the date writes each component and only then writes the write-operation item, so
 * components must be written before that trigger. The value-item getters expose the same object
 * items for monitoring at a chosen update frequency.
 */
using System;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.Utilities.Generics;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Provides access to real-time clock parameters.
    /// </summary>
    public sealed class RealTimeClock : DataMonitoring, IRealTimeClock, IRealTimeClockMonitoring
    {
        #region Fields and Properties

        /// <summary>
        /// Reading this item is the step that comes before every component read in GetRealTimeClock
        /// and GetDayOfWeek.
        /// </summary>
        private IDeviceObjectItem _rtcReadObjectItem;
        private IDeviceObjectItem _rtcIsValidObjectItem;
        private IDeviceObjectItem _rtcSecondObjectItem;
        private IDeviceObjectItem _rtcMinuteObjectItem;
        private IDeviceObjectItem _rtcHourObjectItem;
        private IDeviceObjectItem _rtcDayObjectItem;
        private IDeviceObjectItem _rtcMonthObjectItem;
        private IDeviceObjectItem _rtcYearObjectItem;
        private IDeviceObjectItem _rtcDayOfWeekObjectItem;
        /// <summary>
        /// Writing 1 to this item follows the component writes in SetRealTimeClock.
        /// </summary>
        private IDeviceObjectItem _rtcWriteObjectItem;

        #endregion Fields and Properties

        #region Constructors

        /// <summary>
        /// Specialized RTC object to access the RTC with ids below 0x20/32 (RTC used by device core processor unit).
        /// </summary>
        private RealTimeClock(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // After this call the ten item fields are either all assigned or all null; the bool
            // result is not checked here.
            InitObjectItems();
        }

        /// <summary>
        /// The board id comes from the device's controller board; when GetControllerBoard returns
        /// null, TopCon5Io.LocalBoardId is used instead.
        /// </summary>
        public RealTimeClock(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
                : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        { }

        #endregion Constructors

        #region IRealTimeClock Methods

        /// <summary>
        /// Gets whether the real time clock values are valid.
        /// </summary>
        public bool IsRealTimeClockValid(byte callerId = 0)
        {
            ushort isRtcValid = 0;
            // Any nonzero raw value counts as valid, so 1 or 2 both give true and only 0 gives
            // false.
            ReadValue(_rtcIsValidObjectItem, ref isRtcValid, callerId);

            return isRtcValid != 0;
        }

        /// <summary>
        /// Gets the real-time clock value (time in UTC).
        /// </summary>
        public DateTime GetRealTimeClock(byte callerId)
        {
            // read RTC
            TriggerRtcRead(callerId);

            // Components are read one at a time after the read trigger, from seconds up to year,
            // each as a separate ReadValue call.
            var second = GetRtcSecond(callerId);
            var minute = GetRtcMinute(callerId);
            var hour = GetRtcHour(callerId);
            var day = GetRtcDay(callerId);
            var month = GetRtcMonth(callerId);
            var year = GetRtcYear(callerId);

            // The ushort parts widen to int, and DateTime checks their range: month 0, or day 31
            // with month 4, throws ArgumentOutOfRangeException. The kind is set to UTC without any
            // conversion.
            return new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
        }

        /// <summary>
        /// Sets the real-time clock.
        /// </summary>
        public bool SetRealTimeClock(DateTime rtcTime, byte callerId)
        {
            // The components of rtcTime are taken as they are and its Kind is ignored, so a local
            // time is stored unchanged; pass UTC to match what GetRealTimeClock reports.
            SetRtcSecond((ushort)rtcTime.Second, callerId);
            SetRtcMinute((ushort)rtcTime.Minute, callerId);
            SetRtcHour((ushort)rtcTime.Hour, callerId);
            SetRtcDay((ushort)rtcTime.Day, callerId);
            SetRtcMonth((ushort)rtcTime.Month, callerId);
            SetRtcYear((ushort)rtcTime.Year, callerId);

            // write RTC
            TriggerRtcWrite(callerId);

            // Returns true unconditionally, so the result does not report whether the component
            // writes or the trigger succeeded.
            return true;
        }

        /// <summary>
        /// Gets the day of the week.
        /// </summary>
        public DayOfWeek GetDayOfWeek(byte callerId = 0)
        {
            // read RTC
            TriggerRtcRead(callerId);

            // Read after its own read trigger, separately from GetRealTimeClock, so the two calls
            // can reflect different trigger reads.
            ushort dayOfWeek = 0;
            ReadValue(_rtcDayOfWeekObjectItem, ref dayOfWeek, callerId);

            // The raw number must map to the .NET DayOfWeek enum, where Sunday is 0 and Saturday
            // is 6. Any value EnumParser cannot map throws NotSupportedException instead of
            // returning a default.
            if (!EnumParser.TryParseEnum(dayOfWeek, out DayOfWeek day))
                throw new NotSupportedException($"DayOfWeek not supported: {dayOfWeek}");

            return day;
        }

        /// <summary>
        /// Gets the 'TriggerReadRealtimeClock' value item.
        /// </summary>
        public ValueItem GetTriggerReadRealtimeClockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // If InitObjectItems failed, the field passed here is null.
            return GetValueItem(_rtcReadObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'IsRealTimeClockValid' value item.
        /// </summary>
        public ValueItem GetIsRealTimeClockValidValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcIsValidObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'RealTimeClockSecond' value item.
        /// </summary>
        public ValueItem GetRealTimeClockSecondValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcSecondObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'RealTimeClockMinute' value item.
        /// </summary>
        public ValueItem GetRealTimeClockMinuteValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcMinuteObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'RealTimeClockHour' value item.
        /// </summary>
        public ValueItem GetRealTimeClockHourValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcHourObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'RealTimeClockDay' value item.
        /// </summary>
        public ValueItem GetRealTimeClockDayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcDayObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'RealTimeClockMonth' value item.
        /// </summary>
        public ValueItem GetRealTimeClockMonthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcMonthObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'RealTimeClockYear' value item.
        /// </summary>
        public ValueItem GetRealTimeClockYearItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcYearObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'RealTimeClockDayOfWeek' value item.
        /// </summary>
        public ValueItem GetRealTimeClockDayOfWeekValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rtcDayOfWeekObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the 'TriggerWriteRealTimeClock' value item.
        /// </summary>
        public ValueItem GetTriggerWriteRealTimeClockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Exposes the write-trigger item, the same one TriggerRtcWrite writes 1 to.
            return GetValueItem(_rtcWriteObjectItem, updateFrequency, callerId);
        }

        #endregion IRealTimeClock Methods

        #region DataMonitoring Methods

        /// <summary>
        /// Initialize data monitoring object items.
        /// </summary>
        /// <returns>True if succeeded. Otherwise, false.</returns>
        public override bool InitObjectItems()
        {
            // A single shared repository instance supplies the items for every device type.
            var objectItemRepository = DeviceObjectItemRepository.Instance;

            // All ten items belong to the RealTimeClock function group and are keyed by the device
            // type given to the base constructor.
            EFunctionsGroups group = EFunctionsGroups.RealTimeClock;
            // Holds the caught exception only so the cleanup below can run once for either catch
            // branch.
            Exception resetObjectItemexception = null;

            try
            {
                // A failure partway through leaves the earlier fields assigned; the reset below
                // clears them so no partial set remains.
                _rtcReadObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcReadOperation);
                _rtcIsValidObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcIsValid);
                _rtcSecondObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcSecond);
                _rtcMinuteObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcMinute);
                _rtcHourObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcHour);
                _rtcDayObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcDay);
                _rtcMonthObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcMonth);
                _rtcYearObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcYear);
                _rtcDayOfWeekObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcDayOfWeek);
                _rtcWriteObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.RtcWriteOperation);

            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException and ValueItemException are handled; any other exception
                // propagates with whatever fields were already assigned.
                resetObjectItemexception = ex;
            }
            catch (ValueItemException ex)
            {
                resetObjectItemexception = ex;
            }

            if (resetObjectItemexception != null)
            {
                // Clearing every field keeps the all-or-nothing state, and false reports the
                // failure to the caller.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets all ten item fields to null; reads and writes after this pass null items to
        /// ReadValue and WriteValue.
        /// </summary>
        public override void ResetObjectItems()
        {
            _rtcReadObjectItem = null;
            _rtcIsValidObjectItem = null;
            _rtcSecondObjectItem = null;
            _rtcMinuteObjectItem = null;
            _rtcHourObjectItem = null;
            _rtcDayObjectItem = null;
            _rtcMonthObjectItem = null;
            _rtcYearObjectItem = null;
            _rtcDayOfWeekObjectItem = null;
            _rtcWriteObjectItem = null;
        }

        #endregion DataMonitoring Methods

        #region Private Methods -> RTC

        /// <summary>
        /// The value read is discarded; only the read access itself is used, as the step before the
        /// component reads.
        /// </summary>
        private void TriggerRtcRead(byte callerId)
        {
            ushort isReadRtcOk = 0;
            ReadValue(_rtcReadObjectItem, ref isReadRtcOk, callerId);
        }

        private void TriggerRtcWrite(byte callerId)
        {
            // The constant 1 is the value written to the write-operation item after the components
            // are written.
            ushort isWriteRtcOk = 1;
            WriteValue(_rtcWriteObjectItem, isWriteRtcOk, callerId);
        }

        /// <summary>
        /// Each component getter reads into a local that starts at 0 and returns it as a ushort.
        /// </summary>
        private ushort GetRtcSecond(byte callerId)
        {
            ushort second = 0;
            ReadValue(_rtcSecondObjectItem, ref second, callerId);

            return second;
        }

        /// <summary>
        /// Each component setter returns true unconditionally, and SetRealTimeClock ignores the
        /// result.
        /// </summary>
        private bool SetRtcSecond(ushort second, byte callerId)
        {
            WriteValue(_rtcSecondObjectItem, second, callerId);

            return true;
        }

        private ushort GetRtcMinute(byte callerId)
        {
            ushort minute = 0;
            ReadValue(_rtcMinuteObjectItem, ref minute, callerId);

            return minute;
        }

        private bool SetRtcMinute(ushort minute, byte callerId)
        {
            WriteValue(_rtcMinuteObjectItem, minute, callerId);

            return true;
        }

        private ushort GetRtcHour(byte callerId)
        {
            ushort hour = 0;
            ReadValue(_rtcHourObjectItem, ref hour, callerId);

            return hour;
        }

        private bool SetRtcHour(ushort hour, byte callerId)
        {
            WriteValue(_rtcHourObjectItem, hour, callerId);

            return true;
        }

        private ushort GetRtcDay(byte callerId)
        {
            ushort day = 0;
            ReadValue(_rtcDayObjectItem, ref day, callerId);

            return day;
        }

        private bool SetRtcDay(ushort day, byte callerId)
        {
            WriteValue(_rtcDayObjectItem, day, callerId);

            return true;
        }

        private ushort GetRtcMonth(byte callerId)
        {
            ushort month = 0;
            ReadValue(_rtcMonthObjectItem, ref month, callerId);

            return month;
        }

        private bool SetRtcMonth(ushort month, byte callerId)
        {
            WriteValue(_rtcMonthObjectItem, month, callerId);

            return true;
        }

        /// <summary>
        /// A ushort holds up to 65535, while DateTime accepts years 1 through 9999, so a larger raw
        /// year fails in the DateTime constructor.
        /// </summary>
        private ushort GetRtcYear(byte callerId)
        {
            ushort year = 0;
            ReadValue(_rtcYearObjectItem, ref year, callerId);

            return year;
        }

        private bool SetRtcYear(ushort year, byte callerId)
        {
            // DateTime.Year is between 1 and 9999, so the ushort cast in SetRealTimeClock never
            // truncates the year.
            WriteValue(_rtcYearObjectItem, year, callerId);

            return true;
        }

        #endregion Private Methods -> RTC
    }
}
