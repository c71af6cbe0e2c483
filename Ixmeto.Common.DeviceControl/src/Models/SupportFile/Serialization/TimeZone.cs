/*
 * Carries the host's local time, time zone id, base UTC offset and daylight saving status as text
 * elements of a TimeZone element in the support export.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing the time zone information about the host
    /// </summary>
    [XmlRoot(ElementName = "TimeZone")]
    public class TimeZone : XmlNodeBase
    {
        [XmlElement(ElementName = "LocalTime")]
        public string LocalTime { get; set; }

        [XmlElement(ElementName = "LocalTimeZoneId")]
        public string LocalTimeZoneId { get; set; }

        [XmlElement(ElementName = "LocalTimeZoneUtcOffset")]
        public string LocalTimeZoneUtcOffset { get; set; }

        [XmlElement(ElementName = "DaylightSavingTime")]
        public string DaylightSavingTime { get; set; }

        /// <summary>
        /// Creates a node without a parent, so it is not registered in any ChildNodes list and is
        /// not reached by a parent's reset.
        /// </summary>
        public TimeZone()
        {
        }

        public TimeZone(XmlNodeBase parent) : base(parent)
        {
        }
    }
}
