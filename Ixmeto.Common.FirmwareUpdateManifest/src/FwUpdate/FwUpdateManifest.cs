using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmeto.Common.FirmwareUpdateManifest.FwUpdate
{
    /// <summary>
    /// Root object deserialized from the manifest XML; ValidateXmlManifest requires every firmware
    /// entry to have name-independent fields set.
    /// </summary>
    [XmlRoot("FwUpdateManifest")]
    public class FwUpdateManifest
    {
        /// <summary>
        /// XSD version number
        /// </summary>
        [XmlElement("Version")]
        public string Version { get; set; }

        /// <summary>
        /// XSD date
        /// </summary>
        [XmlElement("Date")]
        public string Date { get; set; }

        /// <summary>
        /// CultureInfo which is being used during the template creation
        /// </summary>
        [XmlElement("FileCultureInfo")]
        public string FileCultureInfo { get; set; }

        /// <summary>
        /// The name of the target device: e.g. "G5", "G10"
        /// </summary>
        [XmlElement("Target")]
        public string Target { get; set; }

        // specific fwp file data
        /// <summary>
        /// List of Subboard type
        /// </summary>
        [XmlElement("SubboardType")]
        public List<SubboardType> SubboardType { get; set; }

        /// <summary>
        /// Reboot
        /// </summary>
        [XmlElement("Reboot")]
        public string Reboot { get; set; }

        /// <summary>
        /// If the file is verified, its current path here..
        /// </summary>
        [XmlIgnore]
        public string FolderRootPath { get; set; }
    }
}
