/*
 * Declares reads and writes of a device's HMI configuration: its type, the configuration data as a
 * whole, the firmware version, the IPv4 and IPv6 addresses, the subnet mask, the DHCP flag and the
 * identifier. The type and identifier are read-only. The other values have setters that return a
 * bool.
 */
using System.Net;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The configuration of the HMI of a device: type, firmware version, network settings and identifier.
    /// </summary>
    public interface IHmiConfiguration
    {
        HmiType GetHmiType(byte callerId = 0);
        IHmiConfigurationData GetHmiConfiguration(byte callerId = 0);
        bool SetHmiConfiguration(IHmiConfigurationData hmiConfigurationData, byte callerId = 0);
        Version GetFirmwareVersion(byte callerId = 0);
        bool SetFirmwareVersion(Version firmwareVersion, byte callerId = 0);
        /// <summary>
        /// The addresses and the mask all use System.Net.IPAddress, for both IP versions.
        /// </summary>
        IPAddress GetIpv6Address(byte callerId = 0);
        bool SetIpv6Address(IPAddress ipAddress, byte callerId = 0);
        IPAddress GetIpv4Address(byte callerId = 0);
        bool SetIpv4Address(IPAddress ipAddress, byte callerId = 0);
        IPAddress GetSubnetMask(byte callerId = 0);
        bool SetSubnetMask(IPAddress subnetMask, byte callerId = 0);
        bool GetDhcpEnabled(byte callerId = 0);
        bool SetDhcpEnabled(bool enabled, byte callerId = 0);
        ushort GetHmiIdentifier(byte callerId = 0);
    }
}
