/*
 * Groups the operating system and time zone details of the host under one HostInformation element
 * of a support export.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing the HostInformation data
    /// </summary>
    [XmlRoot(ElementName = "HostInformation")]
    public class HostInformation : XmlNodeBase, IHostInformationData
    {
        [XmlElement(ElementName = "OperatingSystem")]
        public OperatingSystem OperatingSystem { get; set; }

        [XmlElement(ElementName = "TimeZone")]
        public TimeZone TimeZone { get; set; }

        /// <summary>
        /// Both children are created with this node as parent, so a reset of this node reaches them
        /// through ChildNodes.
        /// </summary>
        public HostInformation(XmlNodeBase parent) : base(parent)
        {
            OperatingSystem = new OperatingSystem(this);
            TimeZone = new TimeZone(this);
        }

        protected HostInformation()
        {
        }
    }
}
