/*
 * Holds one HMI configuration: the HMI type, which is fixed at construction, and the MAC address,
 * firmware version, IPv4 and IPv6 addresses, subnet mask and DHCP flag, which can all be changed
 * later. ToString writes them all on one line.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Ixmeto.G5.Common
{
   /// <summary>
   /// The HMI configuration as read from or announced to the device.
   /// </summary>
   public class HmiConfigurationData : IHmiConfigurationData
   {
      public HmiConfigurationData(HmiType hmiType, PhysicalAddress macAddress, Version firmwareVersion, IPAddress ipv6Address,
                                  IPAddress ipv4Address, IPAddress subnetMask, bool isDhcpEnabled)
      {
         HmiType = hmiType;
         MacAddress = macAddress;
         FirmwareVersion = firmwareVersion;
         IPv6Address = ipv6Address;
         IPv4Address = ipv4Address;
         SubnetMask = subnetMask;
         IsDhcpEnabled = isDhcpEnabled;
      }

      public HmiType HmiType { get; }
      public PhysicalAddress MacAddress { get; set; }
      public Version FirmwareVersion { get; set; }
      public IPAddress IPv6Address { get; set; }
      public IPAddress IPv4Address { get; set; }
      public IPAddress SubnetMask { get; set; }
      public bool IsDhcpEnabled { get; set; }

      public override string ToString()
      {
         // Null members appear as empty text, so a missing IPv4 address and subnet mask give "IPv4
         // /" in the string.
         return $"{HmiType}, MAC {MacAddress}, FW {FirmwareVersion}, IPv4 {IPv4Address}/{SubnetMask}, IPv6 {IPv6Address}, DHCP {IsDhcpEnabled}";
      }
   }
}
