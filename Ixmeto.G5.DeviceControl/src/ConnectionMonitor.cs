/*
 * Polls a device connection on a background thread and raises an interruption event the first time
 * a heartbeat fails. Start creates a fresh cancellation source and thread. The thread loops: it
 * checks its captured token under the shared lock, calls Heartbeat, then sleeps for
 * HeartbeatIntervall. Stop cancels and disposes the current source under the same lock, and the
 * thread leaves its loop at its next token check. A failed heartbeat logs an error, invokes the
 * event and ends the loop, after which Start can launch a new thread.
 */
using System;
using System.Threading;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.DeviceControl
{
    public class ConnectionMonitor : IConnectionMonitor
    {
        private Thread _connectionMonitorThread;
        private readonly ILogging _logger = TopControl5DeviceControlLogging.Instance.AssemblyLogger;
        private CancellationTokenSource _connectionMonitorCancellationTokenSource;
        private readonly IDeviceConnectionMonitoring _deviceConnectionMonitoring;
        /// <summary>
        /// The default interval of one second, used by the single-argument constructor.
        /// </summary>
        private readonly TimeSpan _connectionMonitoringIntervall = new TimeSpan(0, 0, 1);
        private readonly object _connectionMonitorLock = new object();
        
        public ConnectionMonitor(IDeviceConnectionMonitoring deviceConnectionMonitoring)
        {
            _deviceConnectionMonitoring = deviceConnectionMonitoring;
            HeartbeatIntervall = _connectionMonitoringIntervall;
        }

        public ConnectionMonitor(IDeviceConnectionMonitoring deviceConnectionMonitoring, TimeSpan heartbeatIntervall)
        {
            _deviceConnectionMonitoring = deviceConnectionMonitoring;
            HeartbeatIntervall = heartbeatIntervall;
        }

        public void Start()
        {
            // A second Start while the thread is still alive and not stopped does nothing, so only one
            // monitoring thread runs at a time.
            if (_connectionMonitorThread != null && _connectionMonitorThread.IsAlive
                && !_connectionMonitorCancellationTokenSource.IsCancellationRequested)
            {
                return;
            }  
            lock (_connectionMonitorLock)
            {
                try
                {
                    _connectionMonitorCancellationTokenSource = new CancellationTokenSource();
                    // The token is taken here, so the thread keeps the token of this Start.
                    var cancellationToken = _connectionMonitorCancellationTokenSource.Token;
                    _connectionMonitorThread =
                        new Thread(() => DoConnectionMonitoring(cancellationToken));
                    _connectionMonitorThread.Start();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        public void Stop()
        {
            
            if (_connectionMonitorThread == null || !_connectionMonitorThread.IsAlive)
            {
                return;
            }
            lock (_connectionMonitorLock)
            {
                try
                {
                    // Once the source is cancelled, a repeated Stop returns here, so Cancel and
                    // Dispose run at most once per source.
                    if (_connectionMonitorCancellationTokenSource.IsCancellationRequested)
                        return;
                    // Stop does not wait for the thread. The thread may still be inside Heartbeat
                    // or Sleep, and it exits only when it next reaches the token check, up to one
                    // interval later.
                    _connectionMonitorCancellationTokenSource.Cancel();
                    _connectionMonitorCancellationTokenSource.Dispose();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// The property is read before every sleep, so changing it while monitoring runs takes
        /// effect from the next cycle.
        /// </summary>
        public TimeSpan HeartbeatIntervall { get; set; }

        public event ConnectionMonitorConnectionInterruptedDelegate OnConnectionMonitorConnectionInterrupted;

        private void DoConnectionMonitoring(CancellationToken cancellationToken)
        {
            while (true)
            {
                lock (_connectionMonitorLock)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                }

                // Heartbeat runs outside the lock, so a slow heartbeat call does not block Start
                // or Stop while they hold the lock.
                if (! _deviceConnectionMonitoring.Heartbeat())
                {
                    _logger.LogError("ConnectionMonitoring: Connection interrupted");
                    // Subscribers run on the monitoring thread. The null-conditional call skips
                    // raising the event when no handler is attached.
                    OnConnectionMonitorConnectionInterrupted?.Invoke();
                    break;
                }
                Thread.Sleep(HeartbeatIntervall);
            }
        }
    }
}
