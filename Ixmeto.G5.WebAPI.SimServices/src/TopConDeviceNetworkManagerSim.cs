/*
 * Holds a device's network settings in memory and checks the injected connection manager on every
 * call. The mask, IPv4 address and DHCP flag start at constructor values and change only through
 * the setters, while the IPv6 address and MAC stay fixed. No call order is required beyond
 * construction.
 */
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.SimServices;

/// <summary>
/// Device network settings that answer only while the connection manager reports a connection;
/// otherwise getters return false with an empty or false value and setters change nothing.
/// </summary>
public class TopConDeviceNetworkManagerSim : ITopConDeviceNetworkManager
{
    /// <summary>
    /// The connection is checked again on each call, so results follow the current connection
    /// state, not the state at construction.
    /// </summary>
    protected ITargetConnectionManager ConnectionManager { get; }

    private string _subnetMask;
    private string _hmiIp;
    /// <summary>
    /// No method writes this field, so the link-local address keeps its constructor value for the
    /// instance's lifetime.
    /// </summary>
    private readonly string _hmiIpV6;
    private bool _useDhcp;

    public TopConDeviceNetworkManagerSim(ITargetConnectionManager connectionMgr)
    {
        _subnetMask = "255.255.255.0";
        _hmiIp = "192.168.1.66";
        _hmiIpV6 = "fe80::c0ed:babe:b1gb:oob5";
        _useDhcp = true;
        ConnectionManager = connectionMgr;
    }

    public (bool, string) GetMacAddress()
    {
        // The MAC address is a literal rather than a field, so no setter can change it.
        return ConnectionManager.IsConnectedToTopConDevice() ? (true, "0A-00-28-00-00-09") : (false, string.Empty);
    }

    public (bool, string) GetSubnetMask()
    {
        return ConnectionManager.IsConnectedToTopConDevice() ? (true, _subnetMask) : (false, string.Empty);
    }

    public (bool, string) GetIpV4Address()
    {
        return ConnectionManager.IsConnectedToTopConDevice() ? (true, _hmiIp) : (false, string.Empty);
    }

    public (bool, string) GetIpV6LinkLocalAddress()
    {
        return ConnectionManager.IsConnectedToTopConDevice() ? (true, _hmiIpV6) : (false, string.Empty);
    }

    /// <summary>
    /// Unlike the HMI variant, the new values are stored without any validation.
    /// </summary>
    public bool SetIpSettings(string newIpAddress, string newSubnetMask)
    {
        if (ConnectionManager.IsConnectedToTopConDevice())
        {
            // Stored values survive a disconnect; after reconnecting, the getters return whatever
            // was last set while connected.
            _hmiIp = newIpAddress;
            _subnetMask = newSubnetMask;
            return true;
        }
        return false;
    }

    public (bool, bool) IsDhcpEnabled()
    {
        // While disconnected the flag reads false, so callers must check the first value to tell
        // this apart from DHCP being off.
        return ConnectionManager.IsConnectedToTopConDevice() ? (true, _useDhcp) : (false, false);
    }

    public bool EnableDhcp()
    {
        if (ConnectionManager.IsConnectedToTopConDevice())
        {
            _useDhcp = true;
            return true;
        }
        return false;
    }

    public bool DisableDhcp()
    {
        if (ConnectionManager.IsConnectedToTopConDevice())
        {
            _useDhcp = false;
            return true;
        }
        return false;
    }
}
