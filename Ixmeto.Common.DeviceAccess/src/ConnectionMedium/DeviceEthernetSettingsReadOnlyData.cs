/*
 * Carries a device's non-editable Ethernet information: the MAC address, the DHCP flag copied in
 * by the settings class, and the currently used addresses, media status, speed and duplex mode.
 * The System.ComponentModel attributes group the members under two categories, give them display
 * names and mark them browsable but read-only for a property-grid style view.
 */
using System.ComponentModel;

namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    public class DeviceEthernetSettingsReadOnlyData
    {
        private const string CategoryInfo = "Info";
        private const string CategoryCurrently = "Currently";

        /// <summary>
        /// Builds the MAC text from its low and high words through EthernetStringHelper and appends
        /// a space. ActualDuplexMode starts empty, while the other status strings start null.
        /// </summary>
        internal DeviceEthernetSettingsReadOnlyData(uint macAdresseLow, uint macAdresseHigh)
        {
            MacAdresse = EthernetStringHelper.GetMacString(macAdresseLow, macAdresseHigh) + " ";
            ActualDuplexMode = string.Empty;
        }

        /// <summary>
        /// Stores the MAC text exactly as given, without the trailing space the other constructor
        /// adds.
        /// </summary>
        internal DeviceEthernetSettingsReadOnlyData(string macAddress)
        {
            MacAdresse = macAddress;
            ActualDuplexMode = string.Empty;
        }

        [Category(CategoryInfo)]
        [DisplayName(@"MAC Address")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string MacAdresse { get; private set; }

        [Category(CategoryInfo)]
        [DisplayName(@"DHCP")]
        [ReadOnly(true)]
        [Browsable(true)]
        public bool DhcpActiv { get; set; }

        [Category(CategoryCurrently)]
        [DisplayName(@"Actual used IP address")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string ActualUsedIpAddress { get; set; }

        [Category(CategoryCurrently)]
        [DisplayName(@"Actual used subnet mask")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string ActualUsedSubnetMask { get; set; }

        [Category(CategoryCurrently)]
        [DisplayName(@"Actual used standard gateway address")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string ActualUsedStandardGatewayAddress { get; set; }

        [Category(CategoryCurrently)]
        [DisplayName(@"Media status")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string MediaStatus { get; set; }

        [Category(CategoryCurrently)]
        [DisplayName(@"Actual speed")]
        [ReadOnly(true)]
        [Browsable(true)]
        public DeviceEthernetSpeedType ActualSpeed { get; set; }

        [Category(CategoryCurrently)]
        [DisplayName(@"Actual duplex mode")]
        [ReadOnly(true)]
        [Browsable(true)]
        public string ActualDuplexMode { get; set; }
    }
}
