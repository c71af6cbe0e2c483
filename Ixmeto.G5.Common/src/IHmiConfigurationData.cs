/*
 * Describes one HMI's configuration. Its type is read-only. The MAC address, firmware version,
 * IPv6 and IPv4 addresses and subnet mask are settable and may be null. A settable flag tells
 * whether DHCP is on.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using Ch.Ixmeto.Common.Annotations;

namespace Ixmeto.G5.Common
{
   public interface IHmiConfigurationData
   {
      HmiType HmiType { get; }
      [CanBeNull]
      PhysicalAddress MacAddress { get; set; }
      [CanBeNull]
      Version FirmwareVersion { get; set; }
      [CanBeNull]
      IPAddress IPv6Address { get; set; }
      [CanBeNull]
      IPAddress IPv4Address { get; set; }
      [CanBeNull]
      IPAddress SubnetMask { get; set; }
      bool IsDhcpEnabled { get; set; }
   }
}
