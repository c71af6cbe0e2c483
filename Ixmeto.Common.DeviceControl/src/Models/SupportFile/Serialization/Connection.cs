/*
 * Serializable connection details for a support export; the watchdog flag is written and read as a
 * text element rather than as a boolean.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    public class Connection : XmlNodeBase, IConnection
    {
        protected Connection()
        {
        }

        public Connection(XmlNodeBase parent) : base(parent)
        {
        }

        [XmlAttribute("IsConnected")]
        public bool IsConnected { get; set; }

        [XmlElement("ConnectionMedium")]
        public string ConnectionMedium { get; set; }

        [XmlElement("ConnectionDetails")]
        public string ConnectionDetails { get; set; }

        /// <summary>
        /// Excluded from the XML; its value travels through WatchdogStatus instead.
        /// </summary>
        [XmlIgnore]
        public bool IsWatchdogEnabled { get; set; }

        [XmlElement("WatchdogStatus")]
        public string WatchdogStatus
        {
            get
            {
                // Serializes true as "Enabled" and false as "Disabled".
                return this.IsWatchdogEnabled ? "Enabled" : "Disabled";
            }

            set
            {
                // Only the exact, case-sensitive text "Enabled" sets the flag; "enabled",
                // "Disabled", null or any other value clear it.
                IsWatchdogEnabled = value == "Enabled";
            }
        }
    }
}
