using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmeto.Common.FirmwareUpdateManifest.FwUpdate
{
    /// <summary>
    /// A subboard with its firmware entries; its Name must be non-empty to pass validation.
    /// </summary>
    public class SubboardType
    {
        /// <summary>
        /// Subboard Name
        /// </summary>
        [XmlElement("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Required DSP FW
        /// </summary>
        [XmlElement("RequiredDspFwVersion")]
        public string RequiredDspFwVersion { get; set; }

        /// <summary>
        /// Firmware type
        /// </summary>
        [XmlElement("FirmwareType")]
        public List<FirmwareType> FirmwareType { get; set; }

        // OrderNr is completely obsolete for the update process and will be kept unserialized temporarily (for be to be safe reasons)
        [XmlIgnore]
        public int? OrderNr { get; set; }
    }
}
