/*
 * Reads the MAC address, IPv4 address, subnet mask and IPv6 link-local address of one adapter,
 * found by comparing each OS network interface's name with EthernetAdapterName, and leaves
 * applying addresses and switching DHCP to subclasses. Each getter returns a success flag with a
 * fallback value when nothing matches, so callers must check the flag. Every query and
 * EnsureValidInitialIpSettings take NetworkSettingsLock; C# locks are reentrant, so
 * EnsureValidInitialIpSettings can call the getters and SetIpSettings while holding it.
 * EnsureValidInitialIpSettings fills in whichever of address and mask could not be detected from
 * the last used values in settings and applies the pair.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Core
{
    public abstract class HmiModuleNetworkManagerBase : IHmiModuleNetworkManager
    {
        /// <summary>
        /// Fallback returned by the IPv4 and mask getters when nothing is found;
        /// EnsureValidInitialIpSettings and NetworkMonitoring compare results against it to reject
        /// an unusable address.
        /// </summary>
        public const string InvalidIpSetting = "0.0.0.0";

        private IWebApiSettings Settings { get; }

        protected string EthernetAdapterName { get; set; }

        /// <summary>
        /// Shared by all queries here so reads and the repair in EnsureValidInitialIpSettings do
        /// not interleave across threads; subclasses can lock on it too.
        /// </summary>
        protected object NetworkSettingsLock = new object();

        protected readonly ILogging Log = new LoggingProvider().GetLogger("Settings");


        protected HmiModuleNetworkManagerBase(IWebApiSettings settings)
        {
            Settings = settings;
        }

        public abstract bool SetIpSettings(string newIpAddress, string newSubnetMask);

        /// <summary>
        /// The MAC is read only from an adapter with the configured name that has at least one IPv4
        /// unicast address, so an adapter without IPv4 yields (false, ""). Unlike the other
        /// getters, exceptions are not caught here.
        /// </summary>
        public (bool success, string macAddress) GetMacAddress()
        {
            lock (NetworkSettingsLock)
            {
                bool success = false;

                string result = "";

                foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.Name.Equals(EthernetAdapterName))
                    {
                        foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                string macString = nic.GetPhysicalAddress().ToString();
                                if (!string.IsNullOrEmpty(macString))
                                {
                                    String tempMac = macString;
                                    int index = 0;
                                    // Inserts a dash before every two hex characters; index grows
                                    // by one per insert to skip dashes already added. Example:
                                    // "AABBCCDDEEFF" gets dashes at 2, 5, 8, 11 and 14, giving
                                    // "AA-BB-CC-DD-EE-FF". The loop ends before pos reaches the
                                    // length, so no trailing dash.
                                    for (int pos = 2; pos < macString.Length; pos += 2)
                                    {
                                        tempMac = tempMac.Insert(pos + index++, "-");
                                    }

                                    result = tempMac;
                                    success = true;
                                    break;
                                }
                                else
                                {
                                    // An empty MAC stops scanning this adapter's addresses and
                                    // leaves the result a failure.
                                    Log.LogError("HmiModuleNetworkManagerBase.GetMacAddress: adapter returned empty string");
                                    break;
                                }
                            }
                        }
                    }
                }

                return (success, result);
            }
        }

        public (bool success, string subnetMask) GetSubnetMask()
        {
            lock (NetworkSettingsLock)
            {
                bool success = false;
                string subnetMask = InvalidIpSetting;
                try
                {
                    foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (nic.Name.Equals(EthernetAdapterName))
                        {
                            foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                            {
                                if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    subnetMask = ip.IPv4Mask.ToString();
                                    success = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"Could not query the subnet mask. {e}");
                }

                return (success, subnetMask);
            }
        }

        public (bool success, string ipAddres) GetIpV4Address()
        {
            lock (NetworkSettingsLock)
            {
                string ipAddress = InvalidIpSetting;
                bool success = false;
                try
                {
                    foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (nic.Name.Equals(EthernetAdapterName) && nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        {
                            foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                            {
                                if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    ipAddress = ip.Address.ToString();
                                    success = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"Could not query the IP of the HMI module. {e}");
                }

                return (success, ipAddress);
            }
        }

        public (bool success, string ipAddress) GetIpV6LinkLocalAddress()
        {
            lock (NetworkSettingsLock)
            {
                // Fallback is the IPv6 "any" address, which is what callers get along with false.
                string ipAddress = IPAddress.IPv6Any.ToString();
                bool success = false;
                try
                {
                    foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (nic.Name.Equals(EthernetAdapterName) && nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        {
                            foreach (var ip in nic.GetIPProperties().UnicastAddresses)
                            {
                                // Only a link-local IPv6 address is accepted; other IPv6 addresses
                                // on the adapter are skipped.
                                if ((ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6) && (ip.Address.IsIPv6LinkLocal))
                                {
                                    ipAddress = ip.Address.ToString();
                                    success = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"Could not query the IPV6 Link Local of the HMI module. {e}");
                }

                return (success, ipAddress);
            }
        }

        public bool EnsureValidInitialIpSettings()
        {
            lock (NetworkSettingsLock)
            {
                bool functionSuccess = true;
                try
                {
                    var ipAddressResult = GetIpV4Address();
                    var maskResult = GetSubnetMask();
                    if (maskResult.success && ipAddressResult.success)
                    {
                        Log.LogInfo("HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: valid settings exist - no action.");
                    }
                    else
                    {
                        string mask = Settings.LastUsedHmiSubnetMask;
                        string ip = Settings.LastUsedHmiIp;

                        if (maskResult.success && !maskResult.subnetMask.Equals(InvalidIpSetting))
                        {
                            mask = maskResult.subnetMask;
                            Log.LogInfo("HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: use actual mask " + mask);
                        }
                        else
                        {
                            Log.LogWarning("HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: use default IP");

                        }


                        if (ipAddressResult.success && !ipAddressResult.ipAddres.Equals(InvalidIpSetting))
                        {
                            ip = ipAddressResult.ipAddres;
                            Log.LogInfo("HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: use actual IP " + ip);
                        }
                        else
                        {
                            Log.LogWarning("HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: use default Mask");
                        }

                        Log.LogError($"HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: detected Mask {maskResult.success}, {maskResult.subnetMask}," +
                                     $"Address {ipAddressResult.success}, {ipAddressResult.ipAddres}");


                        // SetIpSettings runs while NetworkSettingsLock is held, so subclass
                        // implementations that lock on it again do not block.
                        if (!SetIpSettings(ip, mask))
                        {
                            functionSuccess = false;
                            Log.LogError("HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: failed to set " + ip + ", " + mask);
                        }
                        else
                        {
                            Log.LogError("HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: IP set to: " + ip + ", " + mask);

                        }
                    }
                }
                catch (Exception e)
                {
                    functionSuccess = false;
                    Log.LogError($"HmiModuleNetworkManagerBase.EnsureValidInitialIpSettings: caught exception {e}");
                }

                return functionSuccess;
            }
        }


        public abstract (bool success, bool isDhcpEnabled) IsDhcpEnabled();

        public abstract bool EnableDhcp();

        public abstract bool DisableDhcp();
    }
}
