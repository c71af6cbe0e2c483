using System.Xml.Serialization;

namespace Ixmeto.Common.FirmwareUpdateManifest.FwUpdate
{
    /// <summary>
    /// One firmware image of a subboard, filled from a FirmwareType element of the manifest.
    /// </summary>
    public class FirmwareType
    {
        /// <summary>
        /// Firmware name
        /// </summary>
        [XmlElement("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Flash region
        /// </summary>
        [XmlElement("FlashRegion")]
        public string FlashRegion { get; set; }

        /// <summary>
        /// OrderNr number
        /// </summary>
        [XmlElement("OrderNr")]
        public int? OrderNr { get; set; }
        
        /// <summary>
        /// Firmware version
        /// </summary>
        [XmlElement("FirmwareVersion")]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// Path
        /// </summary>
        [XmlElement("RelativePath")]
        public string Path { get; set; }

        /// <summary>
        /// Reboot
        /// </summary>
        [XmlElement("Reboot")]
        public string Reboot { get; set; }
    }
}
