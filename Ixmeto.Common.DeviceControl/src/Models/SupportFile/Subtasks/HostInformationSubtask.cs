/*
 * Fills in the host information of a support export. DoWork first writes the operating system
 * name, version and build number from one WMI query, then the local time, time zone id, base UTC
 * offset and daylight saving status taken from injected time adapters. Every value passes through
 * ToValueOrNA, so a missing or empty value is stored as "N/A". The token is checked before each of
 * the two steps, so a cancellation between them leaves the time zone fields unset. The query and
 * text helpers are virtual so they can be replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;
using Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities.Adapters.System;
using Resources = Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    public class HostInformationSubtask : ExportSubtask, IHostInformationSubtask
    {        
        /// <summary>
        /// Receives all values; this subtask writes only its OperatingSystem and TimeZone parts and
        /// expects both to be non-null.
        /// </summary>
        private readonly IHostInformationData _hostInformationData;
        private readonly ITimeZoneInfo _timeZoneInfo;
        private readonly IDateTime _dateTime;
        private readonly ILogging _logger;

        /// <inheritdoc />
        public override string Description { get; set; } = Resources.Translator.SupportFileExportHostInformationDescription;

        /// <summary>
        /// Every argument and the wrapper's Logger are required; a null throws
        /// ArgumentNullException at construction rather than later during the export.
        /// </summary>
        public HostInformationSubtask(IHostInformationData hostInformationData, ILoggingWrapper loggingWrapper, ITimeZoneInfo timeZoneInfo,
            IDateTime dateTime)
        {
            _hostInformationData = hostInformationData ?? throw new ArgumentNullException(nameof(hostInformationData));
            if(loggingWrapper == null)
            {
                throw new ArgumentNullException(nameof(loggingWrapper));
            }

            // The exception names the wrapper argument, although its Logger property is what is
            // null.
            _logger = loggingWrapper.Logger ?? throw new ArgumentNullException(nameof(loggingWrapper), $"Argument {nameof(loggingWrapper)} " +
                "has a property " + $"{nameof(loggingWrapper.Logger)} " + "which is null");
            _timeZoneInfo = timeZoneInfo ?? throw new ArgumentNullException(nameof(timeZoneInfo));
            _dateTime = dateTime ?? throw new ArgumentNullException(nameof(dateTime));
        }

        protected override void DoWork(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            ComposeOperatingSystem();

            token.ThrowIfCancellationRequested();
            ComposeTimeZone();
        }

        protected virtual void ComposeOperatingSystem()
        {
            // GetOsData may return a default struct whose fields are all null; ToValueOrNA then
            // turns each of them into "N/A".
            OsInformation operatingSystem = GetOsData();
            _hostInformationData.OperatingSystem.Name = ToValueOrNA(operatingSystem.Caption);
            _hostInformationData.OperatingSystem.Version = ToValueOrNA(operatingSystem.Version);
            _hostInformationData.OperatingSystem.BuildNumber = ToValueOrNA(operatingSystem.BuildNumber);
        }

        protected virtual OsInformation GetOsData()
        {
            IEnumerable<OsInformation> osInformationList = 
                GetOsDataQuery("Caption", "Version", "BuildNumber")
                .Select(x => new OsInformation(
                    x.GetPropertyValue("Caption")?.ToString(),
                    x.GetPropertyValue("Version")?.ToString(),
                    x.GetPropertyValue("BuildNumber")?.ToString()));
            // With no result row, for example after a ManagementException was logged and
            // swallowed, FirstOrDefault yields the default OsInformation with all fields null;
            // with several rows, only the first is used.
            return osInformationList.FirstOrDefault();
        }

        /// <summary>
        /// Executes a WMI query on the Operating System class to retrieve the given column values
        /// </summary>
        /// <param name="columnNames">Names of the columns to retrieve, 
        /// otherwise all columns are retrieved resulting in a lack of performance</param>
        protected virtual IEnumerable<ManagementObject> GetOsDataQuery(params string[] columnNames)
        {
            try
            {
                // With the three column names, this becomes "SELECT Caption, Version, BuildNumber
                // FROM Win32_OperatingSystem"; naming the columns limits what WMI returns.
                var managementObjectSearcher = new ManagementObjectSearcher($"SELECT {string.Join(", ", columnNames)} FROM Win32_OperatingSystem");
                return managementObjectSearcher.Get().Cast<ManagementObject>();
            }
            catch (ManagementException managementException)
            {
                // The error is only logged; the export continues, and the operating system fields
                // become "N/A".
                _logger.LogError(managementException);
                return Enumerable.Empty<ManagementObject>();
            }
        }

        protected virtual void ComposeTimeZone()
        {
            _hostInformationData.TimeZone.LocalTime = ToValueOrNA(GetLocalTimeText());
            _hostInformationData.TimeZone.LocalTimeZoneId = ToValueOrNA(_timeZoneInfo.Local.Id);
            // BaseUtcOffset is the standard offset without daylight saving, whereas
            // GetLocalTimeText uses the offset in effect now, so during daylight saving the two
            // differ, for example +01:00 here and +02:00 in the local time text.
            _hostInformationData.TimeZone.LocalTimeZoneUtcOffset = ToValueOrNA(GetSignedTimeSpanText(_timeZoneInfo.Local.BaseUtcOffset));
            _hostInformationData.TimeZone.DaylightSavingTime = ToValueOrNA(GetDaylightSavingTimeText());
        }

        protected virtual string GetLocalTimeText()
        {
            DateTime currentTime = _dateTime.Now;
            TimeSpan utcOffset = _timeZoneInfo.Local.GetUtcOffset(currentTime);
            // Produces text such as "dd.MM.yyyy HH:mm:ss (UTC+01:00)" from the adapter's current
            // time and the offset valid at that moment.
            return $"{currentTime.ToString("dd.MM.yyyy HH:mm:ss")} (UTC{GetSignedTimeSpanText(utcOffset)})";
        }

        protected virtual string GetDaylightSavingTimeText()
        {
            // Zones without daylight saving get a fixed sentence; otherwise the current time
            // decides between active and not active.
            if (!_timeZoneInfo.Local.SupportsDaylightSavingTime)
            {
                return "No daylight saving time in this time zone";
            }
            var isDst = _timeZoneInfo.Local.IsDaylightSavingTime(_dateTime.Now);
            return $"Daylight saving time {(isDst ? "active" : "not active")}";
        }

        /// <summary>
        /// The "hh\\:mm" format prints the magnitude without a sign, so the sign is added from a
        /// comparison with zero: −5 hours gives "-05:00" and zero gives "+00:00". Any day component
        /// is dropped.
        /// </summary>
        private string GetSignedTimeSpanText(TimeSpan timeSpan)
        {
            var sign = timeSpan >= TimeSpan.Zero ? "+" : "-";
            var timeSpanText = timeSpan.ToString("hh\\:mm");
            var signedTimeSpanText = sign + timeSpanText;
            return signedTimeSpanText;
        }

        private string ToValueOrNA(string value)
        {
            // Null and empty both become "N/A"; whitespace is kept as it is.
            return string.IsNullOrEmpty(value) ? "N/A" : value;
        }

        /// <summary>
        /// Struct for all OS data to retrieve using one WMI query
        /// </summary>
        protected struct OsInformation
        {
            public string Caption { get; set; }
            public string Version { get; set; }
            public string BuildNumber { get; set; }
            /// <summary>
            /// Fields stay null when a WMI property was missing, since the query applies ?. to each
            /// value.
            /// </summary>
            public OsInformation(string caption, string version, string buildNumber)
            {
                Caption = caption;
                Version = version;
                BuildNumber = buildNumber;
            }
        }
    }
}
