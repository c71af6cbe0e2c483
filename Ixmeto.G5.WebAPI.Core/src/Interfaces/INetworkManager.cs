namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface INetworkManager
    {
        /// <summary>
        /// Retrieves MAC Address of device
        /// </summary>
        /// <returns></returns>
        (bool success, string macAddress) GetMacAddress();
        (bool success, string subnetMask) GetSubnetMask();
        (bool success, string ipAddres) GetIpV4Address();
        (bool success, string ipAddress) GetIpV6LinkLocalAddress();
        /// <summary>
        /// Sets network connection settings of IP address and subnet mask.
        /// 
        /// Implicitly disables DHCP if active!
        /// </summary>
        /// <param name="newIpAddress">new Ip address e.g. parent controller might need to set it</param>
        /// <param name="newSubnetMask"></param>
        /// <returns></returns>
        bool SetIpSettings(string newIpAddress, string newSubnetMask);

        (bool success, bool isDhcpEnabled) IsDhcpEnabled();
        /// <summary>
        /// Returns false if the DHCP state could not be changed.
        /// </summary>
        bool EnableDhcp();
        bool DisableDhcp();
    }
}
