/*
 * Holds a pair of local and UTC dates and reads or writes them as XML through IXmlSerializable.
 * WriteXml writes a SerializationVersion attribute and both dates in the sortable "s" format.
 * ReadXml consumes a whole TimeStamp element, takes the version only if it is present, and parses
 * each date through DeviceObjectDirectoryElementParser.GetDate. The parameterless constructor
 * stamps the current time, so after ReadXml any date element missing from the XML keeps that
 * construction-time value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace Ixmeto.Common.ObjectDirectory
{
    [XmlRoot(ElementName = "TimeStamp")]
    public class TimeStamp : ITimeStamp, IXmlSerializable, ISerializationInfo
    {
        private const string SerializationVersionAttributeName = "SerializationVersion";

        private const string LocalDateElementName = "LocalDate";

        private const string UtcDateElementName = "UtcDate";

        private const string DefaultSerializationVersion = "0.0.0.1";

        internal const string TimeStampNodeName = "TimeStamp";

        public TimeStamp()
        {
            Refresh();
            SerializationVersion = new Version(DefaultSerializationVersion);
        }

        /// <summary>
        /// This constructor takes the UTC date first and leaves SerializationVersion null, unlike
        /// the parameterless constructor.
        /// </summary>
        public TimeStamp(DateTime utcDate, DateTime localDate)
        {
            LocalDate = localDate;
            UtcDate = utcDate;
        }

        public void Refresh()
        {
            LocalDate = DateTime.Now;
            UtcDate = DateTime.UtcNow;
        }

        public DateTime LocalDate { get; set; }

        public DateTime UtcDate { get; set; }

        public Version SerializationVersion { get; set; }

        public void WriteXml(XmlWriter writer)
        {
            // This writes the constant default version, not the SerializationVersion property, so
            // a version read in by ReadXml is not written back out.
            writer.WriteAttributeString(SerializationVersionAttributeName, new Version(DefaultSerializationVersion).ToString());
            // The "s" format gives yyyy-MM-ddTHH:mm:ss, which has no fractional seconds and no
            // offset, so sub-second precision is lost on a round trip.
            writer.WriteElementString(UtcDateElementName, UtcDate.ToString("s"));
            writer.WriteElementString(LocalDateElementName, LocalDate.ToString("s"));
        }

        public void ReadXml(XmlReader reader)
        {
            // If the reader is not on a TimeStamp start element, the method returns and leaves
            // every property unchanged.
            if (reader.IsStartElement(TimeStampNodeName) == false)
            {
                return;
            }

            // Reading the node consumes the whole element from the reader.
            XElement timeStampNode = XNode.ReadFrom(reader) as XElement;
            if (timeStampNode == null)
            {
                return;
            }

            // A missing or empty attribute keeps the current SerializationVersion, while a
            // malformed value makes Version.Parse throw.
            string serializationVersion = timeStampNode.Attribute(SerializationVersionAttributeName)?.Value;
            if (string.IsNullOrEmpty(serializationVersion) == false)
            {
                SerializationVersion = Version.Parse(serializationVersion);
            }

            // Unrecognised child elements are skipped, and a date element that is absent leaves
            // its property at its previous value.
            foreach (var timeStampElement in timeStampNode.Elements())
            {
                switch (timeStampElement.Name.LocalName)
                {
                    case UtcDateElementName:
                        UtcDate = DeviceObjectDirectoryElementParser.GetDate(timeStampElement.Value);
                        break;
                    case LocalDateElementName:
                        LocalDate = DeviceObjectDirectoryElementParser.GetDate(timeStampElement.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Returning null follows the usual IXmlSerializable practice, because XmlSerializer does
        /// not use GetSchema.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
    }
}
