/*
 * Collects the HMI's network identity and the Web API version, caches them in public properties
 * and pushes them to the connected device's HMI configuration; it also sets the application type
 * in the device API. UpdateChangingSettings refreshes the IPv4 address, subnet mask and DHCP
 * state, and UpdateStaticSettings refreshes the MAC address, assembly version and IPv6 link-local
 * address. These updates must run before GenerateHmiConfigurationDataObject or the individual
 * setters, which only read the properties. A field that cannot be read gets a fallback value and
 * marks its update as failed, and a failed update stops the send.
 */
using Ixmeto.Common.Logging;
using Ixmeto.G5.Common;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices
{
    public class HmiSettingsAnnouncerDev : IHmiSettingsAnnouncer
    {
        private readonly IHmiModuleNetworkManager _hmiDevNetworkMgr;
        private readonly IWebApiSettings _settings;

        readonly ILogging Log = new LoggingProvider().GetLogger("GeneralInformation");
        /// <summary>
        /// Each announce method refreshes the values it sends before sending them, so values
        /// written to these setters from outside are overwritten.
        /// </summary>
        public PhysicalAddress HmiMacAddress { get; set; }
        public Version AssemblyVersion { get; set; }
        public IPAddress IpV6Address { get; set; }
        public IPAddress IpV4Address { get; set; }
        public IPAddress SubnetMask { get; set; }
        public bool DhcpEnabled { get; set; }

        public HmiSettingsAnnouncerDev(IHmiModuleNetworkManager hmiDevNetworkMgr,
                                       IWebApiSettings settings)
        {
            _hmiDevNetworkMgr = hmiDevNetworkMgr;
            this._settings = settings;
        }

        public bool AnnounceAllHmiSettingsToDevice()
        {
            bool success = false;
            try 
            {
                // Both updates run before the device lookup, so the cached properties are
                // refreshed even when no device is connected.
                bool updateChangingOk = UpdateChangingSettings();
                bool updateStaticOk = UpdateStaticSettings();
                // Because of the null-conditional, a missing connected device yields a null
                // configuration and takes the warning path instead of throwing.
                var hmiConfig = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetConnectedDevice()?.GetHmiConfiguration();
                if (hmiConfig != null && updateChangingOk && updateStaticOk) 
                {
                    var configData = GenerateHmiConfigurationDataObject();
                    hmiConfig.SetHmiConfiguration(configData);
                    success = true;
                    Log.LogInfo($"Settingsannouncer.AnnounceAllHmiSettingsToDevice: settings announced {configData} ");
                }
                else
                {
                    Log.LogWarning($"AnnounceAllHmiSettingsToDevice: preconditions wrong. updateChangingOk ({updateChangingOk}), updateStaticOk({updateStaticOk}).");
                }
            }
            catch(Exception exc)
            {
                Log.LogError("AnnounceAllHmiSettingsToDevice caught exception: " + exc.Message);
                success = false;
            }
            return success;
        }



        public bool AnnounceChangingSettingsToDevice()
        {
            bool success = false;
            try
            {
                bool updateChangingOk = UpdateChangingSettings();
                // This lookup has no null-conditional, so a missing connected device throws here,
                // and the catch reports false.
                var hmiConfig = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetConnectedDevice().GetHmiConfiguration(); 
                if (hmiConfig != null && updateChangingOk)
                {
                    // Only the three changing values are sent here; the MAC address, version and
                    // IPv6 address are not.
                    hmiConfig.SetIpv4Address(IpV4Address);
                    hmiConfig.SetSubnetMask(SubnetMask);
                    hmiConfig.SetDhcpEnabled(DhcpEnabled);
                    success = true;
                }
            }
            catch (Exception exc)
            {
                Log.LogError("AnnounceChangingSettingsToDevice caught exception: " + exc.Message);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Each field is tried independently. A failure logs, writes a fallback and clears success,
        /// but the later fields are still read. IPAddress.Parse throws FormatException on a
        /// malformed string, and the callers' catch turns that into false.
        /// </summary>
        private bool UpdateChangingSettings()
        {
            bool success = true;
            var ipv4Address = _hmiDevNetworkMgr.GetIpV4Address();
            if (ipv4Address.Item1)
            {
                IpV4Address = IPAddress.Parse(ipv4Address.Item2);
            }
            else
            {
                Log.LogError($"HmiSettingsAnouncerDev: Could not update IPV4 Address");
                // IPAddress.None is 255.255.255.255.
                IpV4Address = IPAddress.None;
                success = false;
            }

            var subnetMask = _hmiDevNetworkMgr.GetSubnetMask();
            if (subnetMask.Item1)
            {
                SubnetMask = IPAddress.Parse(subnetMask.Item2);
            }
            else
            {
                Log.LogError($"HmiSettingsAnouncerDev: Could not update Subnet Mask");
                SubnetMask = IPAddress.None;
                success = false;
            }

            var dhcpState = _hmiDevNetworkMgr.IsDhcpEnabled();
            if(dhcpState.Item1)
            {
                DhcpEnabled = dhcpState.Item2;
            }
            else
            {
                Log.LogError($"HmiSettingsAnouncerDev: Could not update DHCP state");
                // DHCP is taken as enabled when its state cannot be read.
                DhcpEnabled = true;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Follows the same per-field pattern as UpdateChangingSettings; a missing MAC address
        /// becomes null.
        /// </summary>
        private bool UpdateStaticSettings()
        {
            bool success = true;
            var macAddress = _hmiDevNetworkMgr.GetMacAddress();
            if (macAddress.Item1)
            {
                HmiMacAddress = PhysicalAddress.Parse(macAddress.Item2);
            }
            else
            {
                Log.LogError($"HmiSettingsAnouncerDev: Could not update MAC Address");
                HmiMacAddress = null;
                success = false;
            }

            // The version has no success flag. A string that Version.Parse rejects, such as "1"
            // with only one component, throws instead.
            var assemblyVersion = DeviceInfoBrokerBase.GetWebApiSimpleAssemblyVersion();
            AssemblyVersion = Version.Parse(assemblyVersion);

            var ipV6LinkLocalAddress = _hmiDevNetworkMgr.GetIpV6LinkLocalAddress();
            if (ipV6LinkLocalAddress.Item1)
            {
                IpV6Address = IPAddress.Parse(ipV6LinkLocalAddress.Item2);
            }
            else
            {
                Log.LogError($"HmiSettingsAnouncerDev: Could not update IPV6 Address");
                // IPAddress.IPv6None is the all-zero address "::".
                IpV6Address = IPAddress.IPv6None;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Unknown module types fall back to Hmi with an error log rather than failing.
        /// </summary>
        private HmiConfigurationData GenerateHmiConfigurationDataObject()
        {
            HmiType hmiType;
            switch (_settings.ModuleType)
            {
                case HmiWebApiSettings.HmiModuleType.Hmi:
                    hmiType = HmiType.Hmi;
                    break;
                case HmiWebApiSettings.HmiModuleType.RcuI:
                    hmiType = HmiType.RcuI;
                    break;
                case HmiWebApiSettings.HmiModuleType.Rcu:
                    hmiType = HmiType.Rcu;
                    break;
                case HmiWebApiSettings.HmiModuleType.Headless:
                    hmiType = HmiType.Headless;
                    break;
                default:
                    hmiType = HmiType.Hmi;
                    Log.LogError($"Settingsannouncer.GenerateHmiConfigurationDataObject: unknown HMI setttingtype {_settings.ModuleType} - use HMI module type");
                    break;
            }
            // Uses whatever the properties hold, fallbacks included, which is why
            // AnnounceAllHmiSettingsToDevice calls this only after both updates succeed.
            HmiConfigurationData configData = new HmiConfigurationData(
                hmiType,
                this.HmiMacAddress,
                this.AssemblyVersion,
                this.IpV6Address,
                this.IpV4Address,
                this.SubnetMask,
                this.DhcpEnabled
                );
            return configData;
        }

        public bool SetApplicationType()
        {
            bool success = false;
            try
            {
                // Unlike the configuration mapping above, Headless has no case here, so it takes
                // the default: it logs an error and uses G5HMI.
                Ixmeto.G5.Common.ApplicationType appType;
                // The HMI and the two RCU modules have their own application types. Other module
                // types fall to the default, which logs an error.
                switch (_settings.ModuleType)
                {
                    case HmiWebApiSettings.HmiModuleType.Hmi:
                        appType = Ixmeto.G5.Common.ApplicationType.G5HMI;
                        break;
                    case HmiWebApiSettings.HmiModuleType.RcuI:
                    // RcuI and Rcu share the same application type.
                    case HmiWebApiSettings.HmiModuleType.Rcu:
                        appType = ApplicationType.G5RCU;
                        break;
                    default:
                        appType = Ixmeto.G5.Common.ApplicationType.G5HMI;
                        Log.LogError($"Settingsannouncer.SetApplicationType: unknown HMI setttingtype {_settings.ModuleType} - use HMI module type");
                        break;
                }
                // Called on the type, not on Instance.
                G5FactorySystem.SetApplicationType(appType);
                Log.LogInfo($"Settingsannouncer.SetApplicationType: {_settings.ModuleType} set ");
                // Success is true exactly when the call above returns without throwing.
                success = true;
            }
            catch (Exception exc)
            {
                Log.LogError("HmiSettingsAnouncerDev:SetApplicationType failed: " + exc.Message);
            }
            return success;
        }
    }
}
