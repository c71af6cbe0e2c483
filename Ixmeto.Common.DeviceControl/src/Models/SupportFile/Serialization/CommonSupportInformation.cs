using System;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing common information for support export file
    /// </summary>
    public abstract class CommonSupportInformation : XmlNodeBase, ICommonSupportInformation
    {
        /// <summary>
        /// Format for date time
        /// </summary>
        public const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

        /// <summary>
        /// Precise format for date time, with fractions of a second
        /// </summary>
        public const string DateTimeFormatPrecise = "dd.MM.yyyy HH:mm:ss.ffffff";

        /// <summary>
        /// Format for local date time, with timezone designator
        /// </summary>
        public const string LocalDateTimeFormat = "dd.MM.yyyy HH:mm:ss (\"UTC\"zzz)";

        /// <summary>
        /// Precise format for local date time, with timezone designator
        /// </summary>
        public const string LocalDateTimeFormatPrecise = "dd.MM.yyyy HH:mm:ss.ffffff (\"UTC\"zzz)";

        [XmlElement(ElementName = "HostInformation")]
        public HostInformation HostInformation { get; set; }

        /// <summary>
        /// Attachment files information of the support export
        /// </summary>
        [XmlIgnore]
        public abstract CommonAttachments CommonAttachments { get; }

        [XmlElement("Connection")]
        public Connection Connection { get; set; }

        /// <summary>
        /// Information about the Incident(s) occurred on the device
        /// </summary>
        [XmlElement(ElementName = "Incidents")]
        public Incidents Incidents { get; set; }

        /// <summary>
        /// Not written to the XML. It is kept only for use in code.
        /// </summary>
        [XmlIgnore]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Only this constructor builds the child elements. The parameterless one leaves
        /// HostInformation, Connection and Incidents null until they are set.
        /// </summary>
        protected CommonSupportInformation(XmlNodeBase parent) : base(parent)
        {
            HostInformation = new HostInformation(this);
            Connection = new Connection(this);
            Incidents = new Incidents(this);
        }

        protected CommonSupportInformation()
        {
        }
    }
}
