/*
 * Reads and changes the device's Ethernet settings through the shared G5FactorySystem instance and
 * the EthernetConfiguration it hands out. Every public method follows one pattern: it checks that
 * the system is connected and a configuration object is available, does its work inside a try
 * block, logs any exception, and reports success as a flag instead of throwing. Getters return a
 * (success, value) tuple, and the value is a fixed fallback when success is false. Setters first
 * stage changes on the configuration and then call ChangeSettings to apply them to the device.
 * Apart from the logger the class keeps no state, so every call asks the system afresh.
 */
using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using System;
using System.Net;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices
{
    /// <summary>
    /// TopCon device services implementation for network related services
    /// </summary>
    /// <remarks>
    /// Operates on the Ip settings of the device through the ethernet configuration of the factory system.
    /// </remarks>
    public class TopConDeviceNetworkManagerDev : ITopConDeviceNetworkManager
    {
        /// <summary>
        /// Direct access to the topcon system
        /// </summary>
        private G5FactorySystem TopCon => G5FactorySystem.Instance;
        /// <summary>
        /// access to the topcon device ethernet config
        /// </summary>
        private EthernetConfiguration TopConEthernetConfig => TopCon.GetEthernetConfiguration();
        
        /// <summary>
        /// Standard logging interface implementation
        /// </summary>
        protected readonly ILogging Log = new LoggingProvider().GetLogger("Settings");
        /// <inheritdoc />
        public (bool, string) GetMacAddress()
        {
            // Success flag and fallback address; callers must check the flag, because on failure
            // the all-zero MAC string below comes back as if it were a value.
            var macGetSucceeded = false;
            string macAddress = "00:00:00:00:00:00";
            try
            {
                // TopConEthernetConfig is an expression-bodied property, so the null check and
                // each later use make a new call to GetEthernetConfiguration rather than reusing
                // one stored object.
                if (TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    macAddress = TopConEthernetConfig.GetMacAddress();
                    macGetSucceeded = true;
                }
                else
                {
                    Log.LogWarning("TopConDeviceNetworkManagerDev:GetMacAddress failed: no connection or valid config access");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:GetMacAddress failed: {e.Message}");
            }
            // This path is reached both on success and after a caught exception, so a thrown error
            // still yields (false, all-zero MAC).
            return (macGetSucceeded, macAddress);
        }

        /// <inheritdoc />
        public (bool, string) GetSubnetMask()
        {
            bool succeedSubnetGet = false;
            IPAddress subnetMask = IPAddress.Any;
            try
            {
                if(TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    // The DHCP state selects the source: with DHCP on, the current dynamic mask is
                    // read; with it off, the stored static mask is read.
                    if (TopConEthernetConfig.IsDhcpEnabled())
                    {
                        subnetMask = TopConEthernetConfig.GetSubnetMask();
                        succeedSubnetGet = true;
                        Log.LogInfo($"TopConDeviceNetworkManagerDev:GetSubnetMask returns dynamic SubnetMask {subnetMask}");
                    }
                    else
                    {
                        subnetMask = TopConEthernetConfig.GetStaticSubnetMask();
                        succeedSubnetGet = true;
                        Log.LogInfo($"TopConDeviceNetworkManagerDev:GetSubnetMask returns static SubnetMask {subnetMask}");
                    }
                }
                else
                {
                    Log.LogError("TopConDeviceNetworkManagerDev:GetSubnetMask failed: no connection or valid config object");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:GetSubnetMask failed: {e.Message}");
            }

            return (succeedSubnetGet, subnetMask.ToString());
        }

        /// <inheritdoc />
        public (bool, string) GetIpV4Address()
        {
            bool succeedIpGet= false;
            // Same fallback and DHCP-based choice as GetSubnetMask, applied to the IPv4 address.
            IPAddress ipAddress = IPAddress.Any;
            try
            {
                if (TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    if (TopConEthernetConfig.IsDhcpEnabled())
                    {
                        ipAddress = TopConEthernetConfig.GetIpAddress();
                        succeedIpGet= true;
                        Log.LogInfo($"TopConDeviceNetworkManagerDev:GetIpV4Address returns dynamic IpAddress {ipAddress}");
                    }
                    else
                    {
                        ipAddress = TopConEthernetConfig.GetStaticIpAddress();
                        succeedIpGet= true;
                        Log.LogInfo($"TopConDeviceNetworkManagerDev:GetIpV4Address returns static IpAddress {ipAddress}");
                    }
                }
                else
                {
                    Log.LogInfo("TopConDeviceNetworkManagerDev:GetIpvV4Address failed. no connection or valid config object");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:GetIpV4Address failed: {e.Message}");
            }

            return (succeedIpGet, ipAddress.ToString());
        }

        /// <inheritdoc />
        public (bool, string) GetIpV6LinkLocalAddress()
        {
            bool succeedIpGet = false;
            IPAddress ipAddress = IPAddress.Any;
            try
            {
                if (TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    // Unlike the IPv4 getters, this read has no DHCP/static branch; it always
                    // comes from GetIpV6Address.
                    ipAddress = TopConEthernetConfig.GetIpV6Address();
                    succeedIpGet = true;
                    Log.LogInfo($"TopConDeviceNetworkManagerDev:GetIpV6LinkLocalAddress returns dynamic IpAddress {ipAddress}");
                }
                else
                {
                    Log.LogInfo("TopConDeviceNetworkManagerDev:GetIpV6LinkLocalAddress failed. no connection or valid config object");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:GetIpV6LinkLocalAddress failed: {e.Message}");
            }

            return (succeedIpGet, ipAddress.ToString());
        }
        /// <inheritdoc />
        public bool SetIpSettings(string newIpAddress, string newSubnetMask)
        {
            try
            {
                // Only the IP string is checked here; newSubnetMask is not, so a null or malformed
                // mask surfaces as an exception from IPAddress.Parse below.
                if (!string.IsNullOrEmpty(newIpAddress) && TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    // IPAddress.Parse throws on text that is not an address, such as "abc". The
                    // catch below turns that into a false return before anything has been staged.
                    IPAddress newIp = IPAddress.Parse(newIpAddress);
                    var ipSetSucceed = TopConEthernetConfig.SetStaticIpAddress(newIp);
                    // The mask is parsed only after the IP has been staged. A bad mask therefore
                    // throws here with the new IP already set on the configuration object, and
                    // ChangeSettings is never reached.
                    var maskSetSucceed = TopConEthernetConfig.SetStaticSubnetMask(IPAddress.Parse(newSubnetMask));
                    // Static addressing needs DHCP off, so disabling DHCP is staged together with
                    // the address and mask. All three staging calls run even if an earlier one
                    // returned false.
                    var stopDHCPSucceed = TopConEthernetConfig.DisableDhcp();
                    // The staged values are applied to the device only when all three staging
                    // steps succeeded; otherwise the failure is logged with each step's result.
                    if(maskSetSucceed && ipSetSucceed && stopDHCPSucceed) 
                    {
                        // ChangeSettings is the step that pushes the staged settings to the
                        // device; a false here ends the method with false.
                        if (TopConEthernetConfig.ChangeSettings())
                        {
                            Log.LogInfo($"TopConDeviceNetworkManagerDev:SetIpSettings set IP {newIp} succeeded (changed on the device).");
                        }
                        else
                        {
                            Log.LogError($"TopConDeviceNetworkManagerDev:SetIpSettings could not change settings in the topcon device.");
                            return false;
                        }
                    }
                    else
                    {
                        Log.LogError($"TopConDeviceNetworkManagerDev:SetIpSettings failed. IP {ipSetSucceed}, Mask {maskSetSucceed}, DHCP {stopDHCPSucceed}");
                    }
                    // The return value reflects the three staging steps; a false from
                    // ChangeSettings is logged and has already returned false above.
                    return maskSetSucceed & ipSetSucceed & stopDHCPSucceed;
                }
                else
                {
                    // Reached when the IP string is null or empty, the system is disconnected, or
                    // no configuration is available.
                    Log.LogWarning("TopConDeviceNetworkManagerDev:SetIpSettings failed. no connection, invalid config object, or invalid ip address.");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:SetIpSettings failed: {e.Message}");
            }

            // Reached after the warning branch or any caught exception, including parse failures
            // of either address.
            return false;
        }

        /// <inheritdoc />
        public (bool, bool) IsDhcpEnabled()
        {
            bool succeedDhcpCheck = false;
            bool dhcpState = false;
            try
            {
                if (TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    // Unlike the address getters, the DHCP state itself is the result. Callers
                    // must check the first item, because (false, false) means the state is
                    // unknown, not that DHCP is off.
                    dhcpState = TopConEthernetConfig.IsDhcpEnabled();
                    succeedDhcpCheck = true;
                }
                else
                {
                    Log.LogError("TopConDeviceNetworkManagerDev:IsDhcpEnabled failed: no connection or invalid config object");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:IsDhcpEnabled failed: {e.Message}");
            }

            return (succeedDhcpCheck, dhcpState);
        }
        /// <inheritdoc />
        public bool EnableDhcp()
        {
            bool succeedDhcpChange = false;
            try
            {
                if (TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    // Staging only: enabling DHCP on the configuration object does not affect the
                    // device until ChangeSettings succeeds.
                    succeedDhcpChange = TopConEthernetConfig.EnableDhcp();
                    if (!succeedDhcpChange)
                    {
                        Log.LogError("TopConDeviceNetworkManagerDev:EnableDhcp  failed.");
                    }
                    else
                    {
                        // Applies the staged DHCP change to the device. Without this call
                        // EnableDhcp would report success while the device kept its old settings.
                        if (TopConEthernetConfig.ChangeSettings())
                        {
                            Log.LogInfo($"TopConDeviceNetworkManagerDev:EnableDhcp set succeed (changed on the device).");
                        }
                        else
                        {
                            Log.LogError($"TopConDeviceNetworkManagerDev:EnableDhcp could not change settings in the topcon device.");
                            // The flag is reset so that a staged but unapplied change reports
                            // false, the same as a failed staging call.
                            succeedDhcpChange = false;
                        }
                    }
                }
                else
                {
                    Log.LogError("TopConDeviceNetworkManagerDev:EnableDhcp failed: no connection or invalid config object");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:EnableDhcp failed: {e.Message}");
            }

            // True means the staging call and ChangeSettings succeeded.
            return succeedDhcpChange;
        }
        /// <inheritdoc />
        public bool DisableDhcp()
        {
            bool succeedDhcpChange = false;
            try
            {
                if (TopCon.IsConnected() && TopConEthernetConfig != null)
                {
                    // Mirrors EnableDhcp: this stages the change, and the result is true only if
                    // the following ChangeSettings also succeeds. SetIpSettings performs this same
                    // staging step itself, so it does not need to call this method.
                    succeedDhcpChange = TopConEthernetConfig.DisableDhcp();
                    if (!succeedDhcpChange)
                    {
                        Log.LogError("TopConDeviceNetworkManagerDev:DisableDhcp  failed.");
                    }
                    else
                    {
                        // Applies the staged change; a false result is logged and turns the
                        // method's result into false.
                        if (TopConEthernetConfig.ChangeSettings())
                        {
                            Log.LogInfo($"TopConDeviceNetworkManagerDev:DisableDhcp set suceeded (changed on the device).");
                        }
                        else
                        {
                            Log.LogError($"TopConDeviceNetworkManagerDev:DisableDhcp could not change settings in the topcon device.");
                            succeedDhcpChange = false;
                        }
                    }
                }
                else
                {
                    Log.LogError("TopConDeviceNetworkManagerDev:DisableDhcp failed: no connection or invalid config object.");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"TopConDeviceNetworkManagerDev:DisableDhcp failed: {e.Message}");
            }

            // True means the DisableDhcp staging call and ChangeSettings succeeded.
            return succeedDhcpChange;
        }
    }
}
