/*
 * Reads and changes the network and web API settings of two targets: a TopCon device reached
 * through the connection manager and an HMI module reached through its own network manager. TopCon
 * calls first check ConnectionManager.IsConnectedToTopConDevice and, when there is no connection,
 * log and return false or a failed tuple; HMI calls go straight to the HMI manager. Because
 * SetIpSettings takes an address and a mask together, each setter first reads the current value of
 * the other one. The web API on/off state is a 16-bit value reached through the G5FactorySystem
 * data exchange. Most methods return (valid, value) tuples and log caught exceptions instead of
 * rethrowing.
 */
using System;
using Api = Ixmeto.G5.Api;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    public class SettingsValueBrokerDev : SettingsBrokerBase
    {
        /// <summary>
        /// Handles every HMI module query and write; no HMI method here checks the TopCon
        /// connection before using it.
        /// </summary>
        private readonly IHmiModuleNetworkManager _hmiModuleNetworkManager;
        private readonly ITopConDeviceNetworkManager _topConNetworkManager;


        /// <summary>
        /// Object index and, below, subindex of the 16-bit value that GetWebApiEnabled reads and
        /// SetWebApiEnabled writes.
        /// </summary>
        private const ushort EthernetSettingsIndex = 0x2018;  
        private const byte DualMacSubIndex = 20;

        /// <summary>
        /// Read again on each access from the factory singleton, so it is null whenever Instance is
        /// null.
        /// </summary>
        private Ixmeto.G5.Api.System.DataExchange DataExchange => Api.System.G5FactorySystem.Instance?.GetDataExchange();
        private Api.System.G5FactorySystem TopConSystem => Api.System.G5FactorySystem.Instance;

        public SettingsValueBrokerDev(  
            ISettingsValuePropagator valPropagator, 
            ITargetConnectionManager connectionMgr, 
            IHmiModuleNetworkManager hmiModuleNetworkManager,
            ITopConDeviceNetworkManager topConNetworkManager,
            IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            _hmiModuleNetworkManager = hmiModuleNetworkManager;
            _topConNetworkManager = topConNetworkManager;
        }

        /// <summary>
        /// Returns (false, 0) unless the device is connected and GetConnectedDevice yields
        /// information; a thrown exception is logged and also gives (false, 0).
        /// </summary>
        public override (bool, ulong) GetUtcTime()
        {
            
            bool isValid = false;
            ulong utcTime = 0;

            if (ConnectionManager.IsConnectedToTopConDevice()) 
            {
                try
                {
                    var deviceInfo = TopConSystem.GetConnectedDevice()?.GetInformation();
                    if (deviceInfo != null) 
                    {
                        // The device timestamp goes through LinuxWindowsTicksConverter before it
                        // is returned, and isValid is set only after that conversion succeeds.
                        utcTime = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(deviceInfo.GetTimeStamp());
                        isValid = true;
                    }
                }
                catch (Exception x)
                {
                    Log.LogError("SettingsValueBrokerDev.GetUtcTime: caught an API Exception " + x.Message);
                }
            }
            else
            {
                Log.LogError("SettingsValueBrokerDev.GetUtcTime: not connected to TopCon device.");
            }
            return (isValid, utcTime);
        }

        public override (bool, string) GetTopConDeviceSubnetMask()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return _topConNetworkManager.GetSubnetMask();
            }
            return (false, "0.0.0.0");
        }

        public override bool SetTopConDeviceSubnetMask(string subnetMask)
        {
            var result = false;
            try
            {
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    (bool isValid, bool isEnabled) = IsDhcpEnabled();

                    if (isValid && !isEnabled)
                    {
                        // The current IPv4 address is read back and passed to SetIpSettings with
                        // the new mask, so that only the mask changes.
                        var actIpAddress = _topConNetworkManager?.GetIpV4Address();
                        // The property pattern also rejects a null result, which the
                        // null-conditional call yields when _topConNetworkManager is null.
                        if (actIpAddress is {Item1: true})
                        {
                            result = _topConNetworkManager.SetIpSettings(actIpAddress.Value.Item2, subnetMask);
                        }
                        else
                        {
                            Log.LogError("SetTopConDeviceSubnetMask: could not set the SubnetMask on the topcon device. the actual IP is not valid");
                        }
                    }
                    else
                    {
                        Log.LogError("SetTopConDeviceSubnetMask: could not set the SubnetMask on the topcon device. DHCP is enabled.");
                    }
                }
                else
                {
                    Log.LogError("SetTopConDeviceSubnetMask: could not set the SubnetMask on the topcon device. no connection.");
                }
            }
            catch (Exception x)
            {
                Log.LogError("SetTopConDeviceSubnetMask: caught an exception. " + x.Message);
            }
            return result;
        }

        public override (bool, string) GetHmiModuleSubnetMask()
        {
            return _hmiModuleNetworkManager.GetSubnetMask();
        }

        /// <summary>
        /// Same steps as SetTopConDeviceSubnetMask but without a connection check, and the DHCP
        /// state comes from IsHmiModuleDhcpEnabled.
        /// </summary>
        public override bool SetHmiModuleSubnetMask(string subnetMask)
        {
            var result = false;
            try
            {
                (bool isValid, bool isEnabled) = IsHmiModuleDhcpEnabled();

                if (isValid && !isEnabled)
                {
                    var actIpAddress = _hmiModuleNetworkManager?.GetIpV4Address();
                    if (actIpAddress is {Item1: true})
                    {
                        result = _hmiModuleNetworkManager.SetIpSettings(actIpAddress.Value.Item2, subnetMask);
                    }
                    else
                    {
                        Log.LogError("SetHmiModuleSubnetMask: could not set the SubnetMask on the hmi module. the actual IP is not valid.");
                    }
                }
                else
                {
                    Log.LogError("SetHmiModuleSubnetMask: could not set the SubnetMask on the hmi module. DHCP is enabled.");
                }
            }
            catch (Exception x)
            {
                Log.LogError("SetHmiModuleSubnetMask: caught an exception. " + x.Message);
            }
            return result;
        }

        public override (bool, bool) IsTopConDeviceDhcpEnabled()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return _topConNetworkManager.IsDhcpEnabled();
            }
            // Not connected gives (false, false): the query failed, and the second value must not
            // be read as DHCP being off.
            Log.LogWarning("IsTopConDeviceDhcpEnabled: not connected to TopCon device.");
            return (false, false);
        }

        public override bool EnableTopConDeviceDhcp()
        {
            var result = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                result = _topConNetworkManager.EnableDhcp();
            }
            else
            {
                Log.LogWarning("EnableTopConDeviceDhcp: not connected to TopCon device.");
            }

            return result;
        }

        public override bool DisableTopConDeviceDhcp()
        {
            var result = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                result = _topConNetworkManager.DisableDhcp();
            }
            else
            {
                Log.LogWarning("DisableTopConDeviceDhcp: not connected to TopCon device.");
            }

            return result;
        }

        public override (bool, bool) IsHmiModuleDhcpEnabled()
        {
            return _hmiModuleNetworkManager.IsDhcpEnabled();
        }

        public override bool EnableHmiModuleDhcp()
        {
            return _hmiModuleNetworkManager.EnableDhcp();
        }

        public override bool DisableHmiModuleDhcp()
        {
            return _hmiModuleNetworkManager.DisableDhcp();
        }

        /// <summary>
        /// Thin public wrappers over the private GetWebApiEnabled and SetWebApiEnabled, which hold
        /// the connection handling and the value mapping.
        /// </summary>
        public override (bool, bool) IsWebApiEnabled()
        {
            return GetWebApiEnabled();
        }

        public override bool EnableWebApi()
        {
            return SetWebApiEnabled(true);
        }

        public override bool DisableWebApi()
        {
            return SetWebApiEnabled(false);
        }

        /// <summary>
        /// Both TopCon address getters return (false, string.Empty) without a connection, after
        /// logging a warning.
        /// </summary>
        public override (bool, string) GetTopconDeviceIpV6LinkLocale()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return _topConNetworkManager.GetIpV6LinkLocalAddress();
            }
            Log.LogWarning("SettingsValueBrokerDev.GetTopconDeviceIpV6LinkLocale: not connected to TopCon device. nothing read.");
            return (false, string.Empty);
        }

        public override (bool, string) GetTopconDeviceIp()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return _topConNetworkManager.GetIpV4Address();
            }
            Log.LogWarning("SettingsValueBrokerDev.GetTopconDeviceIp: not connected to TopCon device. nothing read.");
            return (false, string.Empty);
        }

        public override bool SetTopconDeviceIp(string deviceIp)
        {

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                // Uses the inherited GetSubnetMask, and the IP is written only when that query
                // reports success, so the mask is passed to SetIpSettings unchanged.
                var subnetMaskStatus = GetSubnetMask();
                if(subnetMaskStatus.Item1)
                {
                     return _topConNetworkManager.SetIpSettings(deviceIp, subnetMaskStatus.Item2);
                }
                else
                {
                    Log.LogWarning("SettingsValueBrokerDev.SetTopconDeviceIp: could not query the actual subnet mask.");
                    return false;
                }
            }
            Log.LogWarning("SettingsValueBrokerDev.SetTopconDeviceIp: not connected to topCon - nothing set.");
            return false;
        }

        public override (bool, string) GetHmiModuleIpV6LinkLocale()
        {
            return _hmiModuleNetworkManager.GetIpV6LinkLocalAddress();
        }

        public override (bool, string) GetHmiModuleIp()
        {
            return _hmiModuleNetworkManager.GetIpV4Address();
        }

        /// <summary>
        /// Turns DHCP off if needed, checks again, then writes the new IP with the current mask;
        /// result stays false unless SetIpSettings runs and succeeds.
        /// </summary>
        public override bool SetHmiModuleIp(string hmiModuleIp)
        {
            var result = false;
            try
            {
                // disable dhcp to make sure it is overwriten.
                var (isSuccess, dhcpEnabled) = IsDhcpEnabled();
                // A failed state query is handled like DHCP being on, so a disable is still
                // attempted.
                if (!isSuccess || dhcpEnabled)
                {
                    // A failed disable is only logged here; the second IsDhcpEnabled query below
                    // decides whether the IP is written.
                    if (!DisableDhcp())
                    {
                        Log.LogError("SetHmiModuleIp: Disabling the dhcp failed.");
                    }
                }

                // doublecheck the dhcp state and then set the IP            
                (isSuccess, dhcpEnabled) = IsDhcpEnabled();
                // The check passes only when the state query succeeds and reports DHCP as off,
                // so the IP is not written if the disable above did not take effect.
                if (isSuccess && !dhcpEnabled)
                {
                    // query the actual subnetmask, fall back to the default
                    var subnetMask = "255.255.255.0";
                    var subnetMaskResult = _hmiModuleNetworkManager.GetSubnetMask();

                    if (subnetMaskResult.Item1 && !string.IsNullOrEmpty(subnetMaskResult.Item2))
                    {
                        subnetMask = subnetMaskResult.Item2;
                    }
                    else
                    {
                        Log.LogError("SetHmiModuleIp: Could not query the SubnetMask, use the default.");
                    }

                    result = _hmiModuleNetworkManager.SetIpSettings(hmiModuleIp, subnetMask);
                }
                else
                {
                    Log.LogError("SetHmiModuleIp: Could not disable the dhcp config to set an IP.");
                }
            }
            catch (Exception x)
            {
                // The requested address is put into the log message so a failed write can be
                // traced.
                Log.LogError($"SetHmiModuleIp: Could not set new IP Address {hmiModuleIp}. " + x.Message);
            }
            return result;
        }

        /// <summary>
        /// Not connected returns true without writing, which matches GetWebApiEnabled reporting the
        /// web API as enabled when no target is connected.
        /// </summary>
        private bool SetWebApiEnabled(bool doEnable)
        {
            var result = false;
            try
            {
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    // The stored value is inverted: enabling writes 0 and disabling writes 1, and
                    // GetWebApiEnabled reads 0 as enabled. If DataExchange is null, the write is
                    // skipped.
                    DataExchange?.WriteUInt16Value(0, 0, EthernetSettingsIndex, DualMacSubIndex, (ushort)(!doEnable ? 1 : 0));
                    // Success means only that a data exchange object was present; no value is read
                    // back to confirm the write.
                    result = DataExchange != null;
                }
                else
                {
                    Log.LogWarning("SetWebApiEnabled: no connection to the topcon device. assume webapi is enabled");
                    result = true;
                }
            }
            catch (Ixmeto.G5.Api.G5ApiException x)
            {
                Log.LogError("SetWebApiEnabled: caught an exception " + x.Message);
                result = false;
            }
            return result;
        }

        private (bool isSuccess, bool isEnabled) GetWebApiEnabled()
        {
            bool result = false;
            // Starts as true, so each failure path returns (false, true); callers must check
            // isSuccess before trusting isEnabled.
            var webApiEnabled = true;
            try
            {
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    // Only the first entry of the device list is inspected, and the read is
                    // addressed by its controller board's device and board ids.
                    var device = Api.System.G5FactorySystem.Instance.GetDeviceList()[0];
                    // A null device or board leaves result false without a log entry, which gives
                    // (false, true).
                    if (device != null)
                    {
                        var controllerBoard = device.GetControllerBoard();
                        if (controllerBoard != null)
                        {
                            var enabled = DataExchange?.ReadUInt16Value(
                                controllerBoard.DeviceId,
                                controllerBoard.BoardId,
                                EthernetSettingsIndex,
                                DualMacSubIndex);
                            if (enabled != null)
                            {
                                // A raw 0 means enabled and any other value means disabled; for
                                // example, 1 gives (true, false).
                                if (enabled.Value == 0)
                                {
                                    webApiEnabled = true;
                                }
                                else
                                {
                                    webApiEnabled = false;
                                }
                                result = true;
                            }
                            else
                            {
                                Log.LogError("GetWebApiEnabled: Reading the Object failed.");
                            }
                        }
                    }
                }
                else
                {
                    // assume that Web Api is enabled if no Target is connected.
                    Log.LogError("GetWebApiEnabled: no connection to the topcon device. assume webapi is enabled.");
                    webApiEnabled = true;
                    result = true;
                }
            }
            catch (Api.G5ApiException x)
            {
                Log.LogError("GetWebApiEnabled: caught an exception " + x.Message + ".");
                result = false;
            }

            return (result, webApiEnabled);
        }
    }
}
