using System;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using static Ixmeto.G5.WebAPI.Core.Helper.HmiWebApiSettings;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
    /// <summary>
    /// Broker with Cyclic read and stream functionalities for settings
    /// </summary>
    public abstract class SettingsBrokerBase : ValueProviderBase, ISettingsValueBroker
    {
        /************************ private members **************************/
        //variables
        private const string EmptyIpAndMaskValue = "0.0.0.0";

        /************************ constructor ******************************/
        protected SettingsBrokerBase(ISettingsValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings):
            base(valPropagator, connectionMgr, settings)
        {
            // These values are only placeholders until the first ReadValues call; every field
            // below is overwritten or reset there.
            ProviderName = "SettingsBrokerBase";
            Settings = settings;
            Model = new SettingsModel();
            Model.UnixUtcTime = 0;
            Model.UseDhcp = true;
            // The three masks start equal because ReadValues copies one read mask into all of them
            // unless the module is the Rcu.
            Model.SubnetMask = "255.255.128.0";
            Model.G5DeviceSubnetMask = "255.255.128.0";
            Model.HmiModuleSubnetMask = "255.255.128.0";
            Model.G5DeviceIp = "1.1.1.1";
            Model.HmiModuleIp = "1.1.1.1";
            Model.WebApiEnabled = true;
        }

        /************************ properties *******************************/
        protected SettingsModel Model { get; }

        protected IWebApiSettings Settings { get; }

        /************************ private members **************************/
        //variables
        protected readonly ILogging Log = new LoggingProvider().GetLogger("Settings");

        /************************ abstract methods *************************/
        public abstract (bool Success, ulong UtcTime) GetUtcTime();

        public abstract (bool Success, string SubnetMask) GetTopConDeviceSubnetMask();

        public abstract bool SetTopConDeviceSubnetMask(string subnetMask);

        public abstract (bool Success, string SubnetMask) GetHmiModuleSubnetMask();

        public abstract bool SetHmiModuleSubnetMask(string subnetMask);

        public abstract (bool Success, bool IsEnabled) IsTopConDeviceDhcpEnabled();

        public abstract bool EnableTopConDeviceDhcp();

        public abstract bool DisableTopConDeviceDhcp();

        public abstract (bool Success, bool IsEnabled) IsHmiModuleDhcpEnabled();

        public abstract bool EnableHmiModuleDhcp();

        public abstract bool DisableHmiModuleDhcp();

        public abstract (bool Success, bool IsEnabled) IsWebApiEnabled();

        public abstract bool EnableWebApi();

        public abstract bool DisableWebApi();

        public abstract (bool Success, string Ipv6address) GetTopconDeviceIpV6LinkLocale();

        public abstract (bool Success, string TopconIpAddress) GetTopconDeviceIp();

        public abstract bool SetTopconDeviceIp(string deviceIp);

        public abstract (bool Success, string HmiIp) GetHmiModuleIpV6LinkLocale();

        public abstract (bool Success, string HmiIp) GetHmiModuleIp();

        public abstract bool SetHmiModuleIp(string hmiModuleIp);

        /************************ public methods ***************************/
        /// <inheritdoc />
        protected override bool ReadValues()
        {
            // The two flags are tracked apart so that TopCon failures do not count against the
            // result while the device is disconnected.
            bool topconReadSucceeded = true;
            bool hmiReadSucceeded = true;

            if (IsConnectedToTopConDevice())
            {
                //read time
                (bool success, ulong utcTime) praTime = GetUtcTime();

                // On a failed read the time falls back to 0, which the stream shows as the Unix
                // epoch rather than a stale value.
                if (praTime.success)
                {
                    Model.UnixUtcTime = praTime.utcTime;
                }
                else
                {
                    Model.UnixUtcTime = 0;
                    topconReadSucceeded = false;
                }

                //read ip
                (bool success, string ipAddr) ipValue = GetTopconDeviceIp();

                if (ipValue.success)
                {
                    Model.G5DeviceIp = ipValue.ipAddr;
                }
                else
                {
                    Model.G5DeviceIp = EmptyIpAndMaskValue;
                    topconReadSucceeded = false;
                }
                
                //read webapi state
                (bool success, bool state) webApiStateVal = IsWebApiEnabled();

                if (webApiStateVal.success)
                {
                    Model.WebApiEnabled = webApiStateVal.state;
                }
                else
                {
                    // WebApiEnabled falls back to true, not false, because the web API needs a
                    // default value to keep running.
                    Model.WebApiEnabled = true; //in webapi we need a default value
                    topconReadSucceeded = false;
                }
            }
            else
            {
                topconReadSucceeded = false;
                //update current set values with null values
                Model.SetTopConDefaultValues();
                Log.LogWarning("SettingsBrokerBase: No TopCon device values could be read - not connected.");
            }

            // Unless the module is the Rcu, one shared mask and DHCP state describe both sides;
            // the Rcu reads each side separately below.
            if (Settings.ModuleType != HmiModuleType.Rcu)
            {
                //read subnet mask
                (bool success, string ipAddr) subnetValue = GetSubnetMask();

                if (subnetValue.success)
                {
                    Model.SubnetMask = subnetValue.ipAddr;
                    Model.HmiModuleSubnetMask = subnetValue.ipAddr;

                    // The device mask is copied only while connected; otherwise the value came
                    // from the HMI and would not describe the device.
                    if (IsConnectedToTopConDevice())
                    {
                        Model.G5DeviceSubnetMask = subnetValue.ipAddr;
                    }
                }
                else
                {
                    // On failure only SubnetMask is reset; HmiModuleSubnetMask and
                    // G5DeviceSubnetMask keep their last values.
                    Model.SubnetMask = EmptyIpAndMaskValue;
                    hmiReadSucceeded = false;
                }

                //read dhcp enabling state
                (bool success, bool enabled) dhcpState = IsDhcpEnabled();

                if (dhcpState.success)
                {
                    Model.UseDhcp = dhcpState.enabled;
                    Model.HmiModuleUseDhcp = dhcpState.enabled;

                    if (IsConnectedToTopConDevice())
                    {
                        Model.G5DeviceUseDhcp = dhcpState.enabled;
                    }

                    
                }
                else
                {
                    Model.UseDhcp = false;
                    hmiReadSucceeded = false;
                }

            }
            else
            {
                // For the Rcu the combined fields are blanked, so clients must use the per-module
                // fields.
                Model.SubnetMask = string.Empty;
                Model.UseDhcp = false;

                //read the rcu subnet mask
                (bool success, string ipAddr) hmiSubnetValue = GetHmiModuleSubnetMask();
                if (hmiSubnetValue.success)
                {
                    Model.HmiModuleSubnetMask = hmiSubnetValue.ipAddr;
                }
                else
                {
                    Model.HmiModuleSubnetMask = EmptyIpAndMaskValue;
                    hmiReadSucceeded = false;
                }

                //read rcu dhcp enabling state
                (bool success, bool enabled) hmiDhcpState = IsHmiModuleDhcpEnabled();

                if (hmiDhcpState.success)
                {
                    Model.HmiModuleUseDhcp = hmiDhcpState.enabled;
                }
                else
                {
                    Model.HmiModuleUseDhcp = false;
                    hmiReadSucceeded = false;
                }

                //read topcon subnet mask
                (bool success, string ipAddr) g5SubnetValue = GetTopConDeviceSubnetMask();

                if (g5SubnetValue.success)
                {
                    Model.G5DeviceSubnetMask = g5SubnetValue.ipAddr;
                }
                else
                {
                    Model.G5DeviceSubnetMask = EmptyIpAndMaskValue;
                    topconReadSucceeded = false;
                }

                //read topcon dhcp enabling state
                (bool success, bool enabled) g5DhcpState = IsTopConDeviceDhcpEnabled();

                if (g5DhcpState.success)
                {
                    Model.G5DeviceUseDhcp = g5DhcpState.enabled;
                }
                else
                {
                    Model.G5DeviceUseDhcp = false;
                    topconReadSucceeded = false;
                }
            }

            //read the hmi link local ipv6 address for device discover
            (bool success, string ipV6LinkLocal) hmiIpv6LinkLocaleValue = GetHmiModuleIpV6LinkLocale();
            if (hmiIpv6LinkLocaleValue.success)
            {
                Model.HmiModuleIpV6LinkLocal = hmiIpv6LinkLocaleValue.ipV6LinkLocal;
            }
            else
            {
                //use an ipv6 address in the usage area that is not used by connman as default
                Model.HmiModuleIpV6LinkLocal = "fe80::dead:beef:c001:c0fe"; 
                hmiReadSucceeded = false;
            }

            //read the hmi ip address also to get it in the streaming
            (bool success, string ipAddr) hmiIpValue = GetHmiModuleIp();
            if (hmiIpValue.success)
            {
                Model.HmiModuleIp = hmiIpValue.ipAddr;
            }
            else
            {
                Model.HmiModuleIp = EmptyIpAndMaskValue;
                hmiReadSucceeded = false;
            }

            if (hmiReadSucceeded)
            {
                Log.LogDebug("SettingsBrokerBase: Reading Hmi Values o.k.");
            }
            else
            {
                Log.LogWarning("SettingsBrokerBase: At least one hmi values failed to read.");
            }

            // Both branches log a "Hmi Values" message, so the two success messages look the same
            // in the log.
            if (topconReadSucceeded)
            {
                Log.LogDebug("SettingsBrokerBase: Reading Hmi Values o.k.");
            }
            else if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Log.LogWarning("SettingsBrokerBase: At least one topcon values failed to read.");
            }

            // The model is streamed even after failed reads, so clients always get the fallback
            // values rather than nothing.
            StreamObject = Model;

            // The connection is checked again here and may differ from the checks above; only the
            // final state decides if TopCon failures count.
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return hmiReadSucceeded && topconReadSucceeded;
            }

            return hmiReadSucceeded;
        }


        /// <summary>
        /// Sets subnet mask to given value - only works with disabled DHCP
        /// </summary>
        /// <param name="subnetMask">ip address as string</param>
        /// <returns>success</returns>
        public bool SetSubnetMask(string subnetMask)
        {
            // Both results start false, so an early exit or exception makes the method return
            // false.
            bool topconResult = false;
            bool hmiResult = false;
            try
            {
                //check dhcp state first
                (bool success, bool dhcpEnabled) dhcpValue = IsDhcpEnabled();
                // A failed DHCP read is treated the same as enabled DHCP, and nothing is written.
                if (dhcpValue.success && dhcpValue.dhcpEnabled == false)
                {
                    //dhcp must be disabled
                    //check first topcon device state - hardware
                    if (ConnectionManager.IsConnectedToTopConDevice())
                    {
                        // When disconnected, topconResult stays false and only the HMI mask is
                        // set below.
                        topconResult = SetTopConDeviceSubnetMask(subnetMask);
                    }

                    //also set on the hmihub if topcon is the rcu
                    if (topconResult || !ConnectionManager.IsConnectedToTopConDevice())
                    {
                        hmiResult = SetHmiModuleSubnetMask(subnetMask);
                    }


                }
                else
                {
                    Log.LogError("SetSubnetMask: Setting an subnet mask is obsolete when DHCP is enabled.");
                }
            }
            catch (Exception e)
            {
                Log.LogError($"SetSubnetMask: caught an exception {e}");
            }

            // Here too the connection is checked again; a change since the write changes which
            // results count.
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return hmiResult && topconResult;
            }

            return hmiResult;
        }

        /// <summary>
        /// Returns if DHCP is enabled/disabled
        /// </summary>
        /// <returns>(Success, IsEnabled)</returns>
        public (bool Success, bool IsEnabled) IsDhcpEnabled()
        {
            // When connected to an Rcu, the HMI state is returned instead of the device state.
            if (ConnectionManager.IsConnectedToTopConDevice() && Settings.ModuleType != HmiModuleType.Rcu)
            {
                Log.LogInfo("IsDhcpEnabled: return the topcon dhcp state.");
                return IsTopConDeviceDhcpEnabled();
            }

            Log.LogWarning("IsDhcpEnabled not connected to TopCon device. Return HMI settings instead.");
            return IsHmiModuleDhcpEnabled();
        }


        /// <summary>
        /// Enables the DHCP server for topcon device.
        /// </summary>
        /// <returns>success</returns>
        public bool EnableDhcp()
        {
            bool hmiResult = false;
            bool topconResult = false;

            // When connected, the device DHCP is enabled before the HMI client.
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                topconResult = EnableTopConDeviceDhcp();
            }

            //enable the dhcp client of the hmi
            hmiResult = EnableHmiModuleDhcp();

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                //connected - only if both are set the result is true
                return hmiResult && topconResult;
            }

            //not connected - only the hmi value is of interest
            return hmiResult;
        }

        /// <summary>
        /// Disable the DHCP server for a device
        /// </summary>
        /// <returns>sucess</returns>
        public bool DisableDhcp()
        {
            bool hmiResult = false;
            bool topconResult = false;

            // Disabling skips the device when the module is the Rcu, while EnableDhcp does not
            // check the module type.
            if (ConnectionManager.IsConnectedToTopConDevice() && Settings.ModuleType != HmiModuleType.Rcu)
            {
                //only disable it on the topcon hardware if the hmi is no the rcu
                topconResult = DisableTopConDeviceDhcp();
            }

            //disable the dhcp client of the hmi
            hmiResult = DisableHmiModuleDhcp();

            if (ConnectionManager.IsConnectedToTopConDevice() && Settings.ModuleType != HmiModuleType.Rcu)
            {
                //connected and dhcp is supposed to disable on both sides - only if both are set the result is true
                return hmiResult && topconResult;
            }
            else
            {
                //not connected or hmi is the rcu -only the hmi value is of interest
                return hmiResult;
            }
        }


        /// <summary>
        /// Returns the device mask when connected and the HMI mask otherwise; it does not check the
        /// module type, unlike IsDhcpEnabled.
        /// </summary>
        public (bool Success, string SubnetMask) GetSubnetMask()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return GetTopConDeviceSubnetMask();
            }

            Log.LogWarning("GetSubnetMask: not connected to TopCon device. Return HMI settings instead.");
            return GetHmiModuleSubnetMask();
        }
    }
}
