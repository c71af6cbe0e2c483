using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing the incident information for state incident and history incidents
    /// </summary>
    [XmlRoot(ElementName = "Incident")]
    public class IncidentInformation : XmlNodeBase
    {
        /// <summary>
        /// Incident number on the device
        /// </summary>
        [XmlAttribute(AttributeName = "Number")]
        public string Number { get; set; }

        /// <summary>
        /// Time stamp of the event in local time
        /// </summary>
        [XmlAttribute(AttributeName = "LocalTimeStamp")]
        public string LocalTimeStamp { get; set; }

        /// <summary>
        /// Time stamp of the event in UTC
        /// </summary>
        [XmlAttribute(AttributeName = "UtcTimeStamp")]
        public string UtcTimeStamp { get; set; }

        /// <summary>
        /// Code of the incident
        /// </summary>
        [XmlAttribute(AttributeName = "Code")]
        public string Code { get; set; }

        /// <summary>
        /// Group of the incident
        /// </summary>
        [XmlAttribute(AttributeName = "Group")]
        public string Group { get; set; }

        /// <summary>
        /// Name of the incident
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Every attribute here is a string, so formatting is left to the code that fills it.
        /// XmlSerializer leaves out an attribute whose value is null, which applies to IsClearable
        /// and IsBlocking as much as to these identifiers.
        /// </summary>
        [XmlAttribute(AttributeName = "DeviceId")]
        public string DeviceId { get; set; }

        [XmlAttribute(AttributeName = "BoardId")]
        public string BoardId { get; set; }

        [XmlAttribute(AttributeName = "SerialNumber")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Type of the incident
        /// </summary>
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }

        /// <summary>
        /// Special Data1 that belongs to the incident
        /// </summary>
        [XmlAttribute(AttributeName = "Data1")]
        public string Data1 { get; set; }

        /// <summary>
        /// Special Data2 that belongs to the incident
        /// </summary>
        [XmlAttribute(AttributeName = "Data2")]
        public string Data2 { get; set; }

        /// <summary>
        /// Whether or not the incident could be cleared by the user
        /// </summary>
        [XmlAttribute(AttributeName = "IsClearable")]
        public string IsClearable { get; set; }

        /// <summary>
        /// Blocking when occurred on the system (waiting for acknowledge), empty string when not blocking.
        /// </summary>
        [XmlAttribute(AttributeName = "IsBlocking")]
        public string IsBlocking { get; set; }

        /// <summary>
        /// Incidents.CreateIncident uses this constructor with the Incidents node as parent. The
        /// new incident then sits both in CurrentIncidents and among the children of that node.
        /// </summary>
        public IncidentInformation(XmlNodeBase parent) : base(parent)
        {
        }

        protected IncidentInformation()
        {
        }
    }
}
