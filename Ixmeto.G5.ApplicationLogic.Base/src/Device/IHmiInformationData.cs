/*
 * Declares the information data of one HMI as properties. Only HmiType can be set, and the MAC
 * address uses PhysicalAddress from System.Net.NetworkInformation.
 */
using System.Net;
using System.Net.NetworkInformation;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The information data of one HMI.
    /// </summary>
    public interface IHmiInformationData
    {
        HmiType HmiType { get; set; }
        PhysicalAddress MacAddress { get; }
        Version FirmwareVersion { get; }
        IPAddress IPv4Address { get; }
        IPAddress IPv6Address { get; }
        IPAddress SubnetMask { get; }
        bool IsDhcpEnabled { get; }
        ushort HmiIdentifier { get; }
    }
}
