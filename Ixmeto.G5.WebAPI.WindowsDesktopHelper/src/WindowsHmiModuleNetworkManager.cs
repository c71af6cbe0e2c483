/*
 * Provides the network manager for the Windows desktop build. The constructor picks an adapter
 * name once, and the DHCP query later matches interfaces against that name. The IP and DHCP
 * setters return success without changing any adapter.
 */
using Ixmeto.G5.WebAPI.Core;
using Ixmeto.G5.WebAPI.Core.Helper;
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace Ixmeto.G5.WebAPI.WindowsDesktopHelper
{
    public class WindowsHmiModuleNetworkManager : HmiModuleNetworkManagerBase
    {
        public bool DhcpEnabled { get; set; } = false;
        public WindowsHmiModuleNetworkManager(IWebApiSettings settings) : base(settings)
        {
            // Takes the first interface in enumeration order, whatever its type; with no
            // interfaces the name stays null.
            EthernetAdapterName = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault()?.Name;
        }

        public override bool SetIpSettings(string newIpAddress, string newSubnetMask)
        {
            return true;
        }

        /// <summary>
        /// Returns a pair of values: whether the chosen adapter was found, and whether IPv4 DHCP is
        /// on for it.
        /// </summary>
        public override (bool, bool) IsDhcpEnabled()
        {
            bool adapterExists = false;
            bool isDhcpEnabled = false;

            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // With a null adapter name nothing matches, so the result is (false, false).
                    if (ni.Name.Equals(EthernetAdapterName))
                    {
                        // The DHCP flag is read before adapterExists is set, so an exception here
                        // leaves the result as (false, false).
                        isDhcpEnabled = ni.GetIPProperties().GetIPv4Properties().IsDhcpEnabled;
                        adapterExists = true;
                        // If several interfaces share the name, only the first match in
                        // enumeration order is used.
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure is logged, and the method still returns the values gathered so far
                // instead of throwing.
                Log.LogError($"Could not query the DHCP enabled status. {ex}");
            }

            return (adapterExists, isDhcpEnabled);
        }

        public override bool EnableDhcp()
        {
            return true;
        }

        public override bool DisableDhcp()
        {
            return true;
        }
    }
}
