using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing information of a file in the Incidents export with the file reference (url)
    /// </summary>
    [XmlRoot(ElementName = "IncidentFile")]
    public class IncidentFile : XmlNodeBase
    {
        /// <summary>
        /// Reference to the file within the export, written as an attribute of the IncidentFile
        /// element.
        /// </summary>
        [XmlAttribute(AttributeName = "Url")]
        public string Url { get; set; }

        public IncidentFile(XmlNodeBase parent) : base(parent)
        {
        }

        protected IncidentFile()
        {
        }
    }
}
