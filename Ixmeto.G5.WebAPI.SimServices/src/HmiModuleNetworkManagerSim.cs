/*
 * Keeps simulated network settings in memory: fixed startup addresses, a DHCP flag and a constant
 * MAC address, with every getter reporting success. SetIpSettings is the only way to change the
 * addresses, and the DHCP calls only flip the flag without touching them.
 */
using System;
using System.Net;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.SimServices;

public class HmiModuleNetworkManagerSim : IHmiModuleNetworkManager
{
    private bool DhcpEnabled { get; set; }
    private string Ipv4Address { get; set; }
    private string Ipv6Address { get; set; }
    private string SubnetMask { get; set; }

    protected readonly string InvalidIpSetting = "0.0.0.0";

    public HmiModuleNetworkManagerSim()
    {
        DhcpEnabled = true;
        Ipv4Address = "192.168.1.88";
        Ipv6Address = "fe80::dead:beef:c001:c0fe";
        SubnetMask = "255.255.255.0";
    }

    public (bool, string) GetMacAddress()
    {
        return (true, "0A-00-55-66-00-09");
    }

    public (bool, string) GetSubnetMask()
    {
        return (true, SubnetMask);
    }

    public (bool, string) GetIpV4Address()
    {
        return (true, Ipv4Address);
    }

    public (bool, string) GetIpV6LinkLocalAddress()
    {
        return (true, Ipv6Address);
    }

    /// <summary>
    /// Both strings must be non-empty, neither may equal InvalidIpSetting, and both must parse with
    /// IPAddress.TryParse, which also accepts IPv6 text; only then are both stored together,
    /// otherwise nothing changes and false is returned.
    /// </summary>
    public bool SetIpSettings(string newIpAddress, string newSubnetMask)
    {
        if (string.IsNullOrEmpty(newIpAddress) || string.IsNullOrEmpty(newSubnetMask))
            return false;

        if (newIpAddress.Equals(InvalidIpSetting, StringComparison.Ordinal) ||
            newSubnetMask.Equals(InvalidIpSetting, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (IPAddress.TryParse(newIpAddress, out var dummy) && IPAddress.TryParse(newSubnetMask, out dummy))
        {
            SubnetMask = newSubnetMask;
            Ipv4Address = newIpAddress;
            return true;
        }

        return false;
    }

    public (bool, bool) IsDhcpEnabled()
    {
        return (true, DhcpEnabled);
    }

    public bool EnableDhcp()
    {
        DhcpEnabled = true;
        return true;
    }

    public bool DisableDhcp()
    {
        DhcpEnabled = false;
        return true;
    }

    /// <summary>
    /// No check is made; it reports success.
    /// </summary>
    public bool EnsureValidInitialIpSettings()
    {
        return true;
    }
}
