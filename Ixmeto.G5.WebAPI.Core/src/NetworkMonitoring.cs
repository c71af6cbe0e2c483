/*
 * Runs as a periodic task that keeps the HMI module's network setup aligned with the TopCon
 * device. Each cycle checks the connection; when connected and synchronization is enabled, the
 * device's DHCP mode, and for a static device its subnet mask, are copied to the HMI module, and
 * when not connected a reconnect is requested. Independently of the connection, each cycle then
 * records the HMI's current IPv4 address and mask through UpdateLastUsedIpSettings. Exceptions in
 * a cycle are logged so they do not escape DoWork.
 */
using System;
using System.Data.Common;
using System.Threading;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Task;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Core
{
    public class NetworkMonitoring : PeriodicTaskBase, INetworkMonitoring
    {
        /// <summary>
        /// The constructor takes the period from settings; this constant is not used in this class.
        /// </summary>
        public const int DefaultNetworkMonitoringPeriodTimeS = 10;

        private readonly ITargetConnectionManager _connectionManager;
        private readonly ITopConDeviceNetworkManager _topConNetworkManager;
        private readonly IHmiModuleNetworkManager _hmiNetworkManager;
        private IWebApiSettings WebApiSettings { get; }
        /// <summary>
        /// Read once in the constructor; changing the setting later does not affect a running
        /// instance.
        /// </summary>
        private bool SynchronizeNetworkSettingsEnabled { get; }
        protected readonly ILogging Log = new LoggingProvider().GetLogger("ConnectionManager");


        public NetworkMonitoring(IWebApiSettings settings, ITopConDeviceNetworkManager topConNetworkManager, IHmiModuleNetworkManager hmiNetworkManager, ITargetConnectionManager connectionManager)
        {
            WebApiSettings = settings;
            _connectionManager = connectionManager;
            _topConNetworkManager = topConNetworkManager;
            _hmiNetworkManager = hmiNetworkManager;
            // Settings hold seconds and the base task uses milliseconds, e.g. 10 s becomes 10000
            // ms.
            this.UpdateIntervallMs = WebApiSettings.NetworkMonitoringPeriodTimeS * 1000;
            SynchronizeNetworkSettingsEnabled = WebApiSettings.SynchronizeNetworkSettings;
            Log.LogInfo($"NetworkMonitoring synchronizing network settings set to {SynchronizeNetworkSettingsEnabled}.");
        }

        public override bool Start()
        {
            Log.LogError("Network monitoring started");
            return base.Start();
        }

        public override bool Stop()
        {
            Log.LogError("Network monitoring stopped");
            return base.Stop();
        }

        public override void DoWork(CancellationToken cancelToken)
        {
            try
            {
                if ((_connectionManager != null) && _connectionManager.IsConnectedToTopConDevice())
                {
                    if (SynchronizeNetworkSettingsEnabled)
                    {
                        if (!SynchronizeIpV4SettingsWithTopConDevice())
                        {
                            Log.LogError("NetworkMonitoring failed to synchronize with the TopCon device.");
                        }
                    }
                    else
                    {
                        Log.LogDebug("NetworkMonitoring synchronizing network settings not enabled.");
                    }
                }
                else
                {
                    Log.LogWarning("NetworkMonitoring: connection loss detected. tries to reconnect.");
                    // With no connection manager nothing reconnects and this branch is taken on
                    // every cycle.
                    _connectionManager?.ConnectToTopConDevice();
                }

                // Runs whether or not the device is connected, so the last used settings follow
                // the HMI's own state.
                if (!UpdateIpSettings())
                {
                    Log.LogError("NetworkMonitoring: updating the last used ip settings failed.");
                }
            }
            catch (Exception e)
            {
                Log.LogError("NetworkMonitoring: caught an exception " + e.Message + ".");
            }
        }

        /// <summary>
        /// The device is the source: the HMI is changed to match it, never the reverse. Returns
        /// true only when both the DHCP step and the mask step succeed; if the device's DHCP state
        /// cannot be read, nothing is changed and false is returned.
        /// </summary>
        private bool SynchronizeIpV4SettingsWithTopConDevice()
        {
            bool dhcpSyncSuccess = false;
            bool maskSyncSuccess = false;
            Log.LogInfo("SynchronizeIpV4SettingsWithTopConDevice: .. synchronizing");
            var topConDhcpValue = _topConNetworkManager.IsDhcpEnabled();
            var hmiModuleDhcpValue = _hmiNetworkManager.IsDhcpEnabled();
            if (topConDhcpValue.success)
            {
                // Syncs when the HMI's DHCP state could not be read or differs from the device's.
                if (!hmiModuleDhcpValue.success || (topConDhcpValue.isDhcpEnabled != hmiModuleDhcpValue.isDhcpEnabled))
                {
                    Log.LogInfo(
                        $"SynchronizeIpV4SettingsWithTopConDevice: DHCP has to be synced: TopCon {topConDhcpValue.isDhcpEnabled}, HMI: {hmiModuleDhcpValue.isDhcpEnabled}");

                    if (topConDhcpValue.success)
                    {
                        if (topConDhcpValue.isDhcpEnabled)
                        {
                            dhcpSyncSuccess = _hmiNetworkManager.EnableDhcp();
                            if (!dhcpSyncSuccess)
                            {
                                Log.LogError($"NetworkMonitoring.SynchronizeIpV4SettingsWithTopConDevice:Enable dhcp sync failed.");
                            }
                        }
                        else
                        {
                            dhcpSyncSuccess = _hmiNetworkManager.DisableDhcp();
                            if (!dhcpSyncSuccess)
                            {
                                Log.LogError($"NetworkMonitoring.SynchronizeIpV4SettingsWithTopConDevice:Disable dhcp sync failed.");
                            }
                        }
                    }
                    else
                    {
                        Log.LogError($"NetworkMonitoring.SynchronizeIpV4SettingsWithTopConDevice: no valid g5 device adapter info => no synchronization possible.");
                    }
                }
                else
                {
                    dhcpSyncSuccess = true;
                }

                // A mask is only meaningful for a static device; with DHCP enabled the mask step
                // counts as successful.
                if (!topConDhcpValue.isDhcpEnabled)
                {
                    var topConSubnetMask = _topConNetworkManager.GetSubnetMask();
                    var hmiModuleSubnetMask = _hmiNetworkManager.GetSubnetMask();
                    var hmiModuleIpAddress = _hmiNetworkManager.GetIpV4Address();

                    if (topConSubnetMask.success) 
                    {
                        // Masks are compared as strings, so any textual difference triggers an
                        // update.
                        if (!String.Equals(topConSubnetMask.subnetMask, hmiModuleSubnetMask.subnetMask))
                        {
                            string ip = HmiWebApiSettings.DefaultIpV4Address;
                            string mask = topConSubnetMask.subnetMask;
                            if (hmiModuleIpAddress.success && !hmiModuleIpAddress.ipAddres.Equals(HmiModuleNetworkManagerBase.InvalidIpSetting))
                            {
                                ip = hmiModuleIpAddress.ipAddres;
                            }
                            else
                            {
                                mask = HmiWebApiSettings.DefaultIpV4SubnetMask;
                            }

                            Log.LogError($"NetworkMonitoring.SynchronizeIpV4SettingsWithTopConDevice: will set new  {ip}, {mask}.");
                            
                            maskSyncSuccess = _hmiNetworkManager.SetIpSettings(ip, mask);
                        }
                        else
                        {
                            maskSyncSuccess = true;
                        }
                    }
                    else
                    {
                        Log.LogError($"NetworkMonitoring.SynchronizeIpV4SettingsWithTopConDevice: could not synchronize subnet mask (topConRes:{topConSubnetMask.success}, hmiRes:{hmiModuleSubnetMask.success}.");
                    }
                }
                else
                {
                    Log.LogInfo("NetworkMonitoring.SynchronizeIpV4SettingsWithTopConDevice: MaskSync not needed because its not STATIC.");
                    maskSyncSuccess = true;
                }
            }
            else
            {
                Log.LogError($"NetworkMonitoring.SynchronizeIpV4SettingsWithTopConDevice: could not synchronize DHCP (topConRes:{topConDhcpValue.success}, hmiRes:{hmiModuleDhcpValue.success}.");
            }

            return (dhcpSyncSuccess && maskSyncSuccess);
        }

        /// <summary>
        /// Records the address and mask only when both queries succeed; otherwise returns false and
        /// stores nothing.
        /// </summary>
        private bool UpdateIpSettings()
        {
            bool success = false;
            var hmiModuleIpAddress = _hmiNetworkManager.GetIpV4Address();
            var hmiModuleSubnetMask = _hmiNetworkManager.GetSubnetMask();
            
            if (hmiModuleIpAddress.success && hmiModuleSubnetMask.success)
            {
                success = WebApiSettings.UpdateLastUsedIpSettings(hmiModuleIpAddress.ipAddres, hmiModuleSubnetMask.subnetMask);
            }

            return success;
        }
    }
}
