using Ixmeto.Common.Task;
using System;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker
{
    /// <summary>
    /// Interface for the settings value broker. 
    /// As a value provider and periodic task is is used as member of the value provider list.
    /// </summary>
    public interface ISettingsValueBroker : IValueProvider, IPeriodicTask
    {
        /// <summary>
        /// Gets the actual utc time
        /// </summary>
        /// <returns>tuple with success and the utc time in milliseconds</returns>
        (bool Success, UInt64 UtcTime) GetUtcTime();

        /// <summary>
        /// Gets the subnet mask
        /// </summary>
        /// <returns>tuple with success and subnet mask</returns>
        (bool Success, string SubnetMask) GetSubnetMask();

        /// <summary>
        /// Sets the subnet mask
        /// </summary>
        /// <param name="subnetMask">subnet mask</param>
        /// <returns>bool</returns>
        bool SetSubnetMask(string subnetMask);

        /// <summary>
        /// Gets the topconnect device subnet mask
        /// </summary>
        /// <returns>tuple with success and subnet mask</returns>
        (bool Success, string SubnetMask) GetTopConDeviceSubnetMask();

        /// <summary>
        /// Sets the topconnect device subnet mask
        /// </summary>
        /// <param name="subnetMask">subnet mask</param>
        /// <returns>bool</returns>
        bool SetTopConDeviceSubnetMask(string subnetMask);

        /// <summary>
        /// Gets the hmi module subnet mask
        /// </summary>
        /// <returns>tuple with success and subnet mask</returns>
        (bool Success, string SubnetMask) GetHmiModuleSubnetMask();

        /// <summary>
        /// Sets the hmi module subnet mask
        /// </summary>
        /// <param name="subnetMask">subnet mask</param>
        /// <returns>bool</returns>
        bool SetHmiModuleSubnetMask(string subnetMask);

        /// <summary>
        /// Gets the actual dhcp status
        /// </summary>
        /// <returns>tuple with success and dhcp status</returns>
        (bool Success, bool IsEnabled) IsDhcpEnabled();

        /// <summary>
        /// Enables dhcp
        /// </summary>
        /// <returns>bool</returns>
        bool EnableDhcp();

        /// <summary>
        /// Disables dhcp
        /// </summary>
        /// <returns>bool</returns>
        bool DisableDhcp();

        /// <summary>
        /// Gets the actual dhcp status
        /// </summary>
        /// <returns>tuple with success and dhcp status</returns>
        (bool Success, bool IsEnabled) IsTopConDeviceDhcpEnabled();

        /// <summary>
        /// Enables dhcp
        /// </summary>
        /// <returns>bool</returns>
        bool EnableTopConDeviceDhcp();

        /// <summary>
        /// Disables dhcp
        /// </summary>
        /// <returns>bool</returns>
        bool DisableTopConDeviceDhcp();

        /// <summary>
        /// Gets the actual dhcp status
        /// </summary>
        /// <returns>tuple with success and dhcp status</returns>
        (bool Success, bool IsEnabled) IsHmiModuleDhcpEnabled();

        /// <summary>
        /// Enables dhcp
        /// </summary>
        /// <returns>bool</returns>
        bool EnableHmiModuleDhcp();

        /// <summary>
        /// Disables dhcp
        /// </summary>
        /// <returns>bool</returns>
        bool DisableHmiModuleDhcp();

        /// <summary>
        /// Gets the actual web api enabled status
        /// </summary>
        /// <returns>tuple with success and web api enabled status</returns>
        (bool Success, bool IsEnabled) IsWebApiEnabled();

        /// <summary>
        /// Enables web api
        /// </summary>
        /// <returns>bool</returns>
        bool EnableWebApi();

        /// <summary>
        /// Disables web api
        /// </summary>
        /// <returns>bool</returns>
        bool DisableWebApi();

        /// <summary>
        /// Gets the topcon device ipv6 link locale
        /// </summary>
        /// <returns>tuple with success and topcon ipv6 link locale</returns>
        (bool Success, string Ipv6address) GetTopconDeviceIpV6LinkLocale();

        /// <summary>
        /// Gets the topcon Ip address
        /// </summary>
        /// <returns>tuple with success and topcon Ip address</returns>
        (bool Success, string TopconIpAddress) GetTopconDeviceIp();

        /// <summary>
        /// Sets the device Ip
        /// </summary>
        /// <param name="deviceIp">device Ip</param>
        /// <returns>bool</returns>
        bool SetTopconDeviceIp(string deviceIp);

        /// <summary>
        /// Gets the hmi ipv6 link locale
        /// </summary>
        /// <returns>tuple with success and hmi ipv6 link locale</returns>
        (bool Success, string HmiIp) GetHmiModuleIpV6LinkLocale();

        /// <summary>
        /// Gets the hmi Ip address
        /// </summary>
        /// <returns>tuple with success and hmi Ip address</returns>
        (bool Success, string HmiIp) GetHmiModuleIp();

        /// <summary>
        /// Sets the hmi Ip
        /// </summary>
        /// <param name="hmiModuleIp">hmi Ip</param>
        /// <returns>bool</returns>
        bool SetHmiModuleIp(string hmiModuleIp);
    }
}
