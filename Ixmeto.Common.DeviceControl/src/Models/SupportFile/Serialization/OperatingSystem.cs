/*
 * Carries the name, version and build number of the host operating system as attributes of an
 * OperatingSystem element in the support export.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing the information about the operating system
    /// </summary>
    [XmlRoot(ElementName = "OperatingSystem")]
    public class OperatingSystem : XmlNodeBase
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "Version")]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "BuildNumber")]
        public string BuildNumber { get; set; }

        /// <summary>
        /// Registers with the parent so the node takes part in recursive resets; it has no content
        /// of its own to clear.
        /// </summary>
        public OperatingSystem(XmlNodeBase parent) : base(parent)
        {
        }

        protected OperatingSystem()
        {
        }
    }
}
