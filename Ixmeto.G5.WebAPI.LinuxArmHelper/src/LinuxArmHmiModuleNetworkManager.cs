/*
 * Reads and changes the IPv4 setup of adapter eth0 by running connmanctl: each public method first
 * finds the adapter's service name in the service list, then passes it to a config or services
 * call. SetIpSettings, IsDhcpEnabled and EnableDhcp hold the base class's NetworkSettingsLock
 * while they work. A missing service, a failing command or an exception while finding the service
 * or running a config turns into false.
 */
using System;
using System.Linq;
using Ixmeto.G5.WebAPI.Core;
using Ixmeto.G5.WebAPI.Core.Helper;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper
{
    /// <summary>
    /// Network settings of the HMI module's Ethernet adapter, through the connection manager
    /// (connmanctl) of its Linux.
    /// </summary>
    public class LinuxArmHmiModuleNetworkManager : HmiModuleNetworkManagerBase
    {
        public const string HmiEthernetAdapterName = "eth0";

        public LinuxArmHmiModuleNetworkManager(IWebApiSettings settings) : base(settings)
        {
            EthernetAdapterName = HmiEthernetAdapterName;
        }

        public override bool SetIpSettings(string newIpAddress, string newSubnetMask)
        {
            lock (NetworkSettingsLock)
            {
                string service = GetEthernetService();
                // With no service found, the config command is not run and the result is false.
                return service != null && Connman($"config {service} --ipv4 manual {newIpAddress} {newSubnetMask}");
            }
        }

        public override (bool, bool) IsDhcpEnabled()
        {
            lock (NetworkSettingsLock)
            {
                string service = GetEthernetService();
                if (service == null)
                {
                    return (false, false);
                }
                var (success, output) = LinuxArmCommand.Run("connmanctl", $"services {service}");
                // Takes the first line that begins with IPv4.Configuration after trimming; if
                // there is none, the empty string makes the DHCP flag false even when the command
                // succeeded.
                string configuration = output.Split('\n').FirstOrDefault(l => l.Trim().StartsWith("IPv4.Configuration")) ?? string.Empty;
                // The first item tells whether the command ran; the second whether that line
                // contains Method=dhcp.
                return (success, configuration.Contains("Method=dhcp"));
            }
        }

        public override bool EnableDhcp()
        {
            lock (NetworkSettingsLock)
            {
                string service = GetEthernetService();
                return service != null && Connman($"config {service} --ipv4 dhcp");
            }
        }

        /// <summary>
        /// Reads the current address and mask first; if either read fails, nothing is changed and
        /// false is returned.
        /// </summary>
        public override bool DisableDhcp()
        {
            // Without DHCP the adapter keeps the address it has now, as a manual setting.
            var (ipOk, ip) = GetIpV4Address();
            var (maskOk, mask) = GetSubnetMask();
            return ipOk && maskOk && SetIpSettings(ip, mask);
        }

        /// <summary>
        /// The connman service of the wired adapter ("ethernet_&lt;mac&gt;_cable"), or null.
        /// </summary>
        private string GetEthernetService()
        {
            try
            {
                var (success, output) = LinuxArmCommand.Run("connmanctl", "services");
                // Splits the list on spaces, tabs and newlines and takes the first token that
                // begins with ethernet_, so with several wired services the first one listed wins.
                return success
                    ? output.Split(new[] { ' ', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(s => s.StartsWith("ethernet_"))
                    : null;
            }
            catch (Exception ex)
            {
                Log.LogError($"LinuxArmHmiModuleNetworkManager: connmanctl not available. {ex.Message}");
                return null;
            }
        }

        private bool Connman(string arguments)
        {
            try
            {
                return LinuxArmCommand.Run("connmanctl", arguments).success;
            }
            catch (Exception ex)
            {
                Log.LogError($"LinuxArmHmiModuleNetworkManager: connmanctl {arguments} failed. {ex.Message}");
                return false;
            }
        }
    }
}
