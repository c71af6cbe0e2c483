/*
 * Runs as a periodic task, every 10 s by default, that sends changing HMI settings to the
 * connected TopCon device. On each TopConDeviceConnected event it sends all HMI settings and the
 * application type once and resets the failure counter. Failed periodic sends are counted, and
 * after MaxHmiInfoSetRetry failures the periodic sending stops until a connected event or
 * ResetHmiInfoFailCount resets the counter. Dispose unsubscribes from the event.
 */
using System;
using System.Threading;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Task;
using Ixmeto.Common.Utilities;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Core
{
    public class PeriodicSettingsAnnouncer : PeriodicTaskBase, IPeriodicSettingsAnnouncer
    {
        private readonly ITargetConnectionManager _connectionManager;
        private readonly IHmiSettingsAnnouncer _settingsAnnouncer;
        /// <summary>
        /// Counts failed periodic announcements; successes do not decrease it, so failures add up
        /// even when not consecutive.
        /// </summary>
        private int _hmiInfoFailCounter;

        public const int MaxHmiInfoSetRetry = 5;
        public const int DefaultUpdateIntervalMs = 10000;

        /// <summary>
        /// Example: after the 5th failure the counter is 5, 5 &lt; 5 is false, and periodic
        /// announcing stops.
        /// </summary>
        public bool DoAnnounceHmiInfo => _hmiInfoFailCounter < MaxHmiInfoSetRetry;

        public bool AnnouncingActive => DoAnnounceHmiInfo && (_connectionManager != null && _connectionManager.IsConnectedToTopConDevice());

        protected readonly ILogging Log = new LoggingProvider().GetLogger("ConnectionManager");

        public PeriodicSettingsAnnouncer(ITargetConnectionManager connectionManager, IHmiSettingsAnnouncer settingsAnnouncer)
        {
            // The subscription dereferences connectionManager, so a null manager throws here even
            // though AnnouncingActive checks for null.
            ResetHmiInfoFailCount();
            _connectionManager = connectionManager;
            _settingsAnnouncer = settingsAnnouncer;
            this.UpdateIntervallMs = DefaultUpdateIntervalMs;
            _connectionManager.TopConDeviceConnected += ConnectionManagerOnTopConDeviceConnected;
        }

        /// <summary>
        /// The counter is reset only when still connected, and it is reset even if the full
        /// announcement or the application type fails.
        /// </summary>
        private void ConnectionManagerOnTopConDeviceConnected(object sender, EventArgs e)
        {
            Log.LogInfo("PeriodicSettingsAnnouncer resetting hmiInfo Fail count.");
            if (_connectionManager.IsConnectedToTopConDevice())
            {
                if (!_settingsAnnouncer.AnnounceAllHmiSettingsToDevice())
                {
                    Log.LogError("PeriodicSettingsAnnouncer: could not set all HMI settings on the G5 device");
                }

                if (!_settingsAnnouncer.SetApplicationType())
                {
                    Log.LogError("PeriodicSettingsAnnouncer: could not set the application type");
                }

                ResetHmiInfoFailCount();
            }
            else
            {
                Log.LogError("PeriodicSettingsAnnouncer: no connection! not set all HMI settings on the G5 device");
            }
        }

        public override void DoWork(CancellationToken cancelToken)
        {
            try
            {
                // AnnouncingActive already covers the retry limit and the connection; the
                // connection is checked again because it can drop between the two calls.
                if (AnnouncingActive)
                {
                    if (DoAnnounceHmiInfo)
                    {
                        if (_connectionManager.IsConnectedToTopConDevice())
                        {
                            if (!_settingsAnnouncer.AnnounceChangingSettingsToDevice())
                            {
                                _hmiInfoFailCounter++;
                                Log.LogError($"PeriodicSettingsAnnouncer failed {_hmiInfoFailCounter} times to announce changing settings.");
                            }
                        }
                        else
                        {
                            Log.LogError($"PeriodicSettingsAnnouncer: no connection - no announcing.");
                        }

                        
                    }
                    else
                    {
                        Log.LogInfo("PeriodicSettingsAnnouncer: DoAnnounceHmiInfo == false.");
                    }
                }
                else
                {
                    Log.LogInfo("PeriodicSettingsAnnouncer: Announcing inactive.");
                }
            }
            catch (Exception e)
            {
                Log.LogError("PeriodicSettingsAnnouncer: caught an exception " + e.Message + ".");
            }
        }

        public void ResetHmiInfoFailCount()
        {
            _hmiInfoFailCounter = 0;
        }

        /// <summary>
        /// Only unsubscribes from the event; the periodic task is not stopped here.
        /// </summary>
        public void Dispose()
        {
            ReleaseEvents();
        }

        private void ReleaseEvents()
        {
            try
            {
                _connectionManager.TopConDeviceConnected -= ConnectionManagerOnTopConDeviceConnected;
            }
            catch (Exception e)
            {
                Log.LogError("PeriodicSettingsAnnouncer.BeforeStop caught exception " + e.Message);
            }
        }
    }
}
