namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface INetworkManager
    {
        /// <summary>
        /// Retrieves MAC Address of device
        /// </summary>
        /// <returns></returns>
        (bool, string) GetMacAddress();
        (bool, string) GetSubnetMask();
        (bool, string) GetIpV4Address();
        (bool, string) GetIpV6LinkLocalAddress();
        /// <summary>
        /// Sets network connection settings of IP address and subnet mask.
        /// 
        /// Implicitly disables DHCP if active!
        /// </summary>
        /// <param name="newIpAddress">new Ip address e.g. parent controller might need to set it</param>
        /// <param name="newSubnetMask"></param>
        /// <returns></returns>
        bool SetIpSettings(string newIpAddress, string newSubnetMask);

        (bool, bool) IsDhcpEnabled();
        /// <summary>
        /// Returns false if the DHCP state could not be changed.
        /// </summary>
        bool EnableDhcp();
        bool DisableDhcp();
    }
}
