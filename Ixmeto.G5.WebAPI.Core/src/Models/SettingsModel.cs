using Newtonsoft.Json;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    /// Model to with all settings inforamtion about the G5 device.
    /// </summary>
    [Description("Model to with all settings inforamtion about the G5 device.")]
    public class SettingsModel
    {
        /// <summary>
        /// Shows UTC time (UnixTime) of device.
        /// </summary>
        [JsonProperty("UnixUtcTime")]
        [Description("The number of seconds that have elapsed since t0\n000:00:00 UTC on 1 January 1970.")]
        public ulong UnixUtcTime { get; set; }

        /// <summary>
        /// Shows the currently configured subnet mask of the G5.HMI module.
        /// Accessable via 'Settings' > 'Ethernet' > 'G5HMI' > 'Subnet mask'
        /// </summary>
        [JsonProperty("SubnetMask")]
        [Description("The IPV4 subnet mask of the G5 device and the HMI module.\nNote: This property is not valid in case of an RCU.")]
        public string SubnetMask { get; set; }

        /// <summary>
        /// Shows the currently configured subnet mask of the G5.HMI module.
        /// Accessable via 'Settings' > 'Ethernet' > 'G5HMI' > 'Subnet mask'
        /// </summary>
        [JsonProperty("HmiModuleSubnetMask")]
        [Description("The IPV4 subnet mask of the HMI module.\n")]
        public string HmiModuleSubnetMask { get; set; }

        /// <summary>
        /// Shows the currently configured subnet mask of the G5.Device module.
        /// Accessable via 'Settings' > 'Ethernet' > 'G5 Dev' > 'Subnet mask'
        /// </summary>
        [JsonProperty("G5DeviceSubnetMask")]
        [Description("The IPV4 subnet mask of the G5 device.\n")]
        public string G5DeviceSubnetMask { get; set; }

        /// <summary>
        /// Indicates if the DHCP client is enabled on the HMI.
        /// Accessable via 'Settings' > 'Ethernet' > 'Activate DHCP client' or via 'Settings' > 'Ethernet' > 'Activate DHCP client for G5 devices'
        /// </summary>
        [JsonProperty("UseDhcp")]
        [Description("Tells how the ip addresses of the G5 device and the HMI module are assigned .\nTrue: IP addresses are assigned via DHCP server.\nFalse: the configured IP addresses are used.\nNote: This property is not valid in case of an RCU.")]
        public bool UseDhcp { get; set; }

        /// <summary>
        /// Indicates if the DHCP client is enabled on the HMI.
        /// Accessable via 'Settings' > 'Ethernet' > 'Activate DHCP client' or via 'Settings' > 'Ethernet' > 'Activate DHCP client for G5 devices'
        /// </summary>
        [JsonProperty("HmiModuleUseDhcp")]
        [Description("Tells how the ip address of the HMI module is assigned .\nThis property is only valid in the case wehre the module type is configured as RCUTrue: IP addresses are assigned via DHCP server.\nFalse: the configured IP addresses are used.")]
        public bool HmiModuleUseDhcp { get; set; }

        /// <summary>
        /// Indicates if the DHCP client is enabled on the HMI.
        /// Accessable via 'Settings' > 'Ethernet' > 'Activate DHCP client' or via 'Settings' > 'Ethernet' > 'Activate DHCP client for G5 devices'
        /// </summary>
        [JsonProperty("G5DeviceUseDhcp")]
        [Description("Tells how the ip address of the G5 device is assigned .\nTrue: IP addresses are assigned via DHCP server.\nFalse: the configured IP addresses are used.")]
        public bool G5DeviceUseDhcp { get; set; }
        
        /// <summary>
        /// Indicates if REST API is enabled on the G5.Device
        /// Accessable via 'Settings' > 'Ethernet' > 'Rest API on/off'  
        /// </summary>
        [JsonProperty("WebApiEnabled")]
        [Description("Tells if the WebAPI is enabled and accessible.")]
        public bool WebApiEnabled { get; set; }

        /// <summary>
        /// Shows the IP adress of the connected G5.Device module.
        /// Accessable via 'Settings' > 'Ethernet' > 'G5 Device' > 'IP Address'
        /// </summary>
        [JsonProperty("G5DeviceIp")]
        [Description("The IPV4 address of the G5 device.")]
        public string G5DeviceIp { get; set; }

        /// <summary>
        /// Shows the current IP adress of the G5.HMI module (IPv4).
        /// Accessable via 'Settings' > 'Ethernet' > 'G5HMI' > 'IP Address'
        /// </summary>
        [JsonProperty("HmiModuleIp")]
        [Description("The IPV4 address of the HMI module.")]
        public string HmiModuleIp { get; set; }

        /// <summary>
        /// Shows the current IP adress of the G5.HMI module (IPv6 link-local).
        /// Accessable via 'Settings' > 'Ethernet' > 'G5HMI' > 'IP Address'
        /// </summary>
        [JsonProperty("HmiModuleIpV6LinkLocal")]
        [Description("The IPV6 LinkLocal address of the HMI module.")]
        public string HmiModuleIpV6LinkLocal { get; set; }

        /// <summary>
        /// Defaults are set in two groups: the shared reset below, then the HMI-side network
        /// values. Only the reset can be called again later, so a reset keeps whatever HMI
        /// addresses were last set.
        /// </summary>
        public SettingsModel()
        {
            // Must run first, because it only sets time, device IP and WebAPI state and leaves the
            // other fields to this constructor.
            SetTopConDefaultValues();
            HmiModuleIp = "0.0.0.0";
            // This is a fixed placeholder link-local address; it is overwritten once the real
            // value is known.
            HmiModuleIpV6LinkLocal = "fe80::dead:beef:c001:c0fe";
            UseDhcp = false;
            // HmiModuleSubnetMask, G5DeviceSubnetMask and the per-module DHCP flags are not set
            // here, so they stay null or false until filled in.
            SubnetMask = "0.0.0.0";
        }

        /// <summary>
        /// Can be called again to reset device time, device IP and WebAPI state without touching
        /// the HMI-side network settings.
        /// </summary>
        public void SetTopConDefaultValues()
        {
            // Zero reads as the Unix epoch, so a client cannot tell it apart from a device clock
            // that really reads that time.
            UnixUtcTime = 0;
            G5DeviceIp = "0.0.0.0";
            // The WebAPI is reported as enabled by default, unlike the DHCP flags and licences,
            // which start false.
            WebApiEnabled = true;
        }
    }
}
