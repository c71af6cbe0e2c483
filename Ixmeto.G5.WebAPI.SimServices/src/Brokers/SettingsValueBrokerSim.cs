/*
 * Simulates the settings side of the device for the Web API, without real hardware. Address and
 * DHCP calls for the HMI module and the subnet-mask and DHCP calls for the TopCon device go to the
 * two injected network managers. The TopCon IPv4 address and the Web API switch exist only in the
 * base class's Model, and the constructor seeds that Model. Most TopCon getters and setters check
 * the connection manager first and report failure when it is not connected. The Web API switch
 * calls and the network-manager calls do not check the connection.
 */
namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    using System;
    using Ixmeto.G5.WebAPI.Core.BrokerBase;
    using Ixmeto.G5.WebAPI.Core.Helper;
    using Ixmeto.G5.WebAPI.Core.Interfaces;
    using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;

    /// <summary>
    /// Class to get and set values to and from the TopCon device over an abstract interface.
    /// Includes transforming the values for display and input and converting the types.
    /// This is more like a local cache than a 'physical' connection.
    /// It uses a data structure that can be easily accessed and changed via WebApi.
    /// </summary>
    /// <seealso cref="SettingsBrokerBase" />
    public class SettingsValueBrokerSim : SettingsBrokerBase
    {
        /// <summary>
        /// These two managers handle every subnet-mask and DHCP call. The HMI one also serves the
        /// HMI IPv4 and IPv6 addresses, while the TopCon IPv4 address is read from and written to
        /// Model only.
        /// </summary>
        private readonly IHmiModuleNetworkManager _hmiModuleNetworkManager;
        private readonly ITopConDeviceNetworkManager _topConNetworkManager;

        /// <summary>
        /// Seeds Model so that GetTopconDeviceIp and IsWebApiEnabled return defined values before
        /// anything writes them. The Web API starts out enabled.
        /// </summary>
        public SettingsValueBrokerSim(ISettingsValuePropagator valuePropagator, ITargetConnectionManager connectionMgr, IHmiModuleNetworkManager hmiModuleNetworkManager, ITopConDeviceNetworkManager topConNetworkManager, IWebApiSettings settings)
            : base(valuePropagator, connectionMgr, settings)
        {
            Model.UnixUtcTime = 0;
            Model.G5DeviceIp = "192.168.1.10";
            Model.WebApiEnabled = true;

            _hmiModuleNetworkManager = hmiModuleNetworkManager;
            _topConNetworkManager = topConNetworkManager;
        }

        /// <summary>
        /// Returns the current time converted by LinuxWindowsTicksConverter, and only while
        /// connected. When not connected it logs an error and returns (false, 0), so 0 never counts
        /// as a valid time.
        /// </summary>
        public override (bool Success, ulong UtcTime) GetUtcTime()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                var ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now);
                return (Success: true, UtcTime: ticks);
            }

            Log.LogError("SettingsValueBrokerSim.GetUtcTime: not connected to TopCon device.");
            return (false, 0);
        }

        public override (bool Success, string SubnetMask) GetTopConDeviceSubnetMask()
        {
            return _topConNetworkManager.GetSubnetMask();
        }

        /// <summary>
        /// The manager sets the IP and mask together, so the cached TopCon IP from Model is passed
        /// along unchanged and only the mask actually changes.
        /// </summary>
        public override bool SetTopConDeviceSubnetMask(string subnetMask)
        {
            var currentTopConIp = Model.G5DeviceIp;
            return _topConNetworkManager.SetIpSettings(currentTopConIp, subnetMask);
        }

        public override (bool Success, string SubnetMask) GetHmiModuleSubnetMask()
        {
            return _hmiModuleNetworkManager.GetSubnetMask();
        }

        /// <summary>
        /// Like the TopCon variant, this keeps the current IP from Model.HmiModuleIp so that only
        /// the subnet mask changes.
        /// </summary>
        public override bool SetHmiModuleSubnetMask(string subnetMask)
        {
            var currentHmiModuleIp = Model.HmiModuleIp;
            return _hmiModuleNetworkManager.SetIpSettings(currentHmiModuleIp, subnetMask);
        }

        public override (bool, bool) IsTopConDeviceDhcpEnabled()
        {
            return _topConNetworkManager.IsDhcpEnabled();
        }

        public override bool EnableTopConDeviceDhcp()
        {
            return _topConNetworkManager.EnableDhcp();
        }

        public override bool DisableTopConDeviceDhcp()
        {
            return _topConNetworkManager.DisableDhcp();
        }

        public override (bool, bool) IsHmiModuleDhcpEnabled()
        {
            return _hmiModuleNetworkManager.IsDhcpEnabled();
        }

        public override bool EnableHmiModuleDhcp()
        {
            return _hmiModuleNetworkManager.EnsureValidInitialIpSettings();
        }

        public override bool DisableHmiModuleDhcp()
        {
            return _hmiModuleNetworkManager.DisableDhcp();
        }

        /// <summary>
        /// These three Web API calls always succeed, even without a connection. They only read or
        /// toggle the cached Model flag.
        /// </summary>
        public override (bool Success, bool IsEnabled) IsWebApiEnabled()
        {
            return (true, Model.WebApiEnabled);
        }

        public override bool EnableWebApi()
        {
            Model.WebApiEnabled = true;
            return true;
        }

        public override bool DisableWebApi()
        {
            Model.WebApiEnabled = false;
            return true;
        }

        /// <summary>
        /// The address string is constant. Only the Success part depends on the connection state.
        /// </summary>
        public override (bool, string) GetTopconDeviceIpV6LinkLocale()
        {
            var ip = "fe80::dead:beef: c001: c0fe";
            return (ConnectionManager.IsConnectedToTopConDevice(), ip);
        }

        public override (bool, string) GetTopconDeviceIp()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.G5DeviceIp);
        }

        /// <summary>
        /// The new address is stored only in Model, not sent to a network manager. It is rejected
        /// with false when not connected, and the cached value then stays as it was.
        /// </summary>
        public override bool SetTopconDeviceIp(string deviceIp)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.G5DeviceIp = deviceIp;
                return true;
            }

            return false;
        }

        public override (bool, string) GetHmiModuleIpV6LinkLocale()
        {
            var ipV6LinkLocal = _hmiModuleNetworkManager.GetIpV6LinkLocalAddress();
            return (ipV6LinkLocal.success, ipV6LinkLocal.ipAddress);
        }

        public override (bool, string) GetHmiModuleIp()
        {
            var ip = _hmiModuleNetworkManager.GetIpV4Address();
            return (ip.success, ip.ipAddres);
        }

        /// <summary>
        /// SetIpSettings needs both an address and a mask, so the current mask is read first and
        /// reused. If reading the mask fails, the address is not set and the method returns false.
        /// </summary>
        public override bool SetHmiModuleIp(string hmiModuleIp)
        {
            var subnetMask = _hmiModuleNetworkManager.GetSubnetMask();
            if (subnetMask.success)
            {
                return _hmiModuleNetworkManager.SetIpSettings(hmiModuleIp, subnetMask.subnetMask);
            }

            return false;
        }
    }
}
