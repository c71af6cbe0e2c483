using System;

using Ixmeto.G5.Common;

using System.Net.NetworkInformation;
using System.Net;

// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Interface for ethernet.
    /// </summary>
    public partial interface IEthernetSettings
    {
        /// <summary>Gets the mac address.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// This function returns the current MAC address. Its value corresponds to the EEPROM value during startup or the MAC address used for last ethernet initialization after a Ethernet reconfiguration command.
        /// </returns>
        PhysicalAddress GetMacAddress(byte callerId = 0);


        /// <summary>Determines whether [is DHCP enabled].</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// <c>true</c> if [is DHCP enabled]; otherwise, <c>false</c>.
        /// </returns>
        bool IsDhcpEnabled(byte callerId = 0);

        /// <summary>
        /// Returns the current IP address.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// Current IP address. Either from Static IP Address or from Dhcp Server or Fixed IP address (Auto IP address).
        /// </returns>
        IPAddress GetIpAddress(byte callerId = 0);

        /// <summary>
        /// Gets the subnet mask.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// Current subnet mask. Either from Static subnet mask or from Dhcp Server or Fixed IP address (Auto IP address).
        /// </returns>
        /// <remarks>
        /// Returns UnknownOrUnavailable when DHCP is configured but no DHCP server is found in the network and Auto IP address is deactivated.
        /// </remarks>
        IPAddress GetSubnetMask(byte callerId = 0);

        /// <summary>
        /// Returns the current gateway IP address.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// Current gateway IP address. Either from Static IP Address or from Dhcp Server or Fixed IP address (Auto IP address).
        /// </returns>
        IPAddress GetGateway(byte callerId = 0);

        /// <summary>
        /// Returns the media state for the primary interface.
        /// </summary>
        /// <param name="physicalPortNumber">The physical port number.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// 0: Media Disconnected, 1: Media Connected
        /// </returns>
        MediaState GetMediaState(ushort physicalPortNumber, byte callerId = 0);

        /// <summary>
        /// Returns the connection speed for the primary interface.
        /// </summary>
        /// <param name="physicalPortNumber">The physical port number, 0 = first port.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// 0: Unknown, 1 Mbps: 10 Mbps, 2 Mbps: 100 Mbps, 3 Mbps: 1 Mbps, 4 Mbps: 2.5 Mbps, 5 Mbps: 5 Mbps, 6 Mbps: 200 Mbps, 7 Mbps: 1 Gbps, 8 Mbps: 10 Gbps
        /// </returns>
        ConnectionSpeed GetConnectionSpeed(ushort physicalPortNumber, byte callerId = 0);

        /// <summary>
        /// Returns the duplex mode for the primary interface.
        /// </summary>
        /// <param name="physicalPortNumber">The physical port number, 0 = first port.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// 0: Unknown, 1: Half Duplex, 2: Full Duplex
        /// </returns>
        DuplexMode GetDuplexMode(ushort physicalPortNumber, byte callerId = 0);

        /// <summary>
        /// Gets the name of the domain.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// This function returns the current domain name. If no value can be determined an empty string is returned.
        /// </returns>
        string GetDomainName(byte callerId = 0);

        /// <summary>
        /// Set the Dhcp configuration to Enable.
        /// Ignors Static IP Address configuration.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        /// <remarks>
        /// The new configuration will be applied with the 0x196 "Apply IP configuration settings". 
        /// </remarks>
        bool EnableDhcp(byte callerId = 0);

        /// <summary>
        /// Sets Dhcp configuration to Disable.
        /// if Static IP Address != IPAdress.Any the Static IP Address configuration will applied with the 0x196 "Apply IP configuration settings".
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool DisableDhcp(byte callerId = 0);

        /// <summary>
        /// Gets the Static IP Address configuration.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        IPAddress GetStaticIpAddress(byte callerId = 0);

        /// <summary>
        /// Sets the Static IP Address configuration.
        /// The new configuration will be applied with the 0x196 "Apply IP configuration settings".
        /// In case DHCP = disable (static IP Address config) and value = IPAdress.Any then the IP address will the restored to the "Auto IP address" (169.XXX.XXX.XXX).
        /// </summary>
        /// <param name="value"></param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetStaticIpAddress(IPAddress value, byte callerId = 0);

        /// <summary>
        /// Gets the Subnet Mask configuration.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        IPAddress GetStaticSubnetMask(byte callerId = 0);

        /// <summary>
        /// Sets the Subnet Mask configuration.
        /// The new configuration will be applied with the 0x196 "Apply IP configuration settings".
        /// </summary>
        /// <param name="value"></param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetStaticSubnetMask(IPAddress value, byte callerId = 0);

        /// <summary>
        /// Gets the Default Gateway configuration.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        IPAddress GetStaticGateway(byte callerId = 0);

        /// <summary>
        /// Sets the Default Gateway configuration.
        /// The new configuration will be applied with the 0x196 "Apply IP configuration settings".
        /// </summary>
        /// <param name="value"></param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetStaticGateway(IPAddress value, byte callerId = 0);

        /// <summary>
        /// Gets the device name configuration.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        string GetDeviceName(byte callerId = 0);

        /// <summary>
        /// Sets the device name configuration.
        /// The new configuration will be applied with the 0x196 "Apply IP configuration settings".
        /// </summary>
        /// <param name="value"></param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetDeviceName(string value, byte callerId = 0);

        /// <summary>
        /// All settings in the ip-configuration are cached. To change the current IP configuration (HMI XCP MAC address) this command has to be executed.
        /// The command needs <b>2-3 minutes</b> to execute, so the caller should wait until the HMI is rebooted and the communication connection is reestablished.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool ChangeSettings(byte callerId = 0);

        /// <summary>
        /// Gets the number of optional ports configured for user/sensor communication.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// Number of optional ports configured for user/sensor communication.
        /// </returns>
        ushort GetNumberOfOptionalPorts(byte callerId = 0);

        /// <summary>
        /// Sets the number of optional ports configured for user/sensor communication. Valid value range: 0-2. If dual port is configured for user/sensor communication Auto Negotiation is disabled.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetNumberOfOptionalPorts(ushort value, byte callerId = 0);

        /// <summary>
        /// Gets the ip v6 address configuration. One Ipv6 interface is supported, this interface is using the MAC address of the HMI port. The address is determined either by SLAAC (stateless address auto configuration) or by the ethernet stack during startup.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// This function returns the Ipv6 address. If no address could be determined an empty string is returned.
        /// </returns>
        IPAddress GetIpV6Address(byte callerId = 0);

        /// <summary>
        /// Enables the ip v6 interface. The new configuration will be applied directly.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool EnableIpV6Interface(byte callerId = 0);

        /// <summary>
        /// Disables the ip v6 interface. This interface is using the MAC address of the HMI port (FpPhysical). The new configuration will be applied directly.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool DisableIpV6Interface(byte callerId = 0);

        /// <summary>
        /// Determines whether [is ip v6 interface enabled].
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// <c>true</c> if [is ip v6 interface enabled]; otherwise, <c>false</c>.</returns>
        bool IsIpV6InterfaceEnabled(byte callerId = 0);

        /// <summary>
        /// Enables the dual mac mode. In dual mac mode the optional Ethernet interfaces are using different MAC addresses (Fp addr 216-219), so the communication via HMI port and the user ports can be separated. By default dual MAC mode is disabled. 
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool EnableDualMacMode(byte callerId = 0);

        /// <summary>Disables the dual mac mode.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool DisableDualMacMode(byte callerId = 0);

        /// <summary>Determines whether [is dual mac mode enabled].</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// <c>true</c> if [is dual mac mode enabled]; otherwise, <c>false</c>.</returns>
        bool IsDualMacModeEnabled(byte callerId = 0);


        /// <summary>
        /// Gets the HMI IPv6 Address. This interface is using the MAC address of the HMI Port (FpPhysical). Both interfaces are handled independently.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// This function returns the IPv6 address. If no address could be determined an empty string is returned.
        /// </returns>
        IPAddress GetHmiIpV6Address(byte callerId = 0);

        /// <summary>
        /// Enables the HMI port auto negotiation. In auto negotiation mode the ethernet PHY negotiates the connection speed automatic. To set the Connection Speed Fixed to 100Mbps the auto
        /// negotiation has to be disabled.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// True when ethernet port is configured for AutoNegotiation
        /// </returns>
        bool EnableHmiPortAutoNegotiation(byte callerId = 0);

        /// <summary>Disables the HMI port auto negotiation.</summary>
        /// <returns></returns>
        /// <param name="callerId">The caller identifier.</param>
        bool DisableHmiPortAutoNegotiation(byte callerId = 0);

        /// <summary>Determines whether [is hmi port auto negotiation enabled].</summary>
        /// <returns>
        /// <c>true</c> if [is HMI port auto negotiation enabled]; otherwise, <c>false</c>.</returns>
        /// <param name="callerId">The caller identifier.</param>
        bool IsHmiPortAutoNegotiationEnabled(byte callerId = 0);


        /// <summary>
        /// Enables the user port auto negotiation. In auto negotiation mode the ethernet PHY negotiates the connection speed automatic. To set the ConnectionSpeed Fixed to 100Mbps the auto negotiation has to be disabled.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// True when ethernet port is configured for AutoNegotiation
        /// </returns>
        bool EnableUserPortAutoNegotiation(byte callerId = 0);

        /// <summary>
        /// Disables the user port auto negotiation.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// True when ethernet port is configured for AutoNegotiation
        /// </returns>
        bool DisableUserPortAutoNegotiation(byte callerId = 0);

        /// <summary>Determines whether [is user port auto negotiation enabled].</summary>
        /// <returns>
        /// <c>true</c> if [is user port auto negotiation enabled]; otherwise, <c>false</c>.</returns>
        /// <param name="callerId">The caller identifier.</param>
        bool IsUserPortAutoNegotiationEnabled(byte callerId = 0);

        /// <summary>
        /// This function returns the MAC address for the HMI port. Its value corresponds to the EEPROM value at the last power up or the MAC address used for the last ethernet reconfiguration.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// This function returns the MAC address for the HMI port.
        /// </returns>
        PhysicalAddress GetHmiPortMacAddress(byte callerId = 0);
    }
}
