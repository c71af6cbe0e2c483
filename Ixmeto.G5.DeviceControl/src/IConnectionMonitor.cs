/*
 * Sets out a connection monitor that is started and stopped, has a settable heartbeat interval,
 * and raises an event when the connection is interrupted.
 */
using System;
using System.Numerics;
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.DeviceControl
{
    public interface IConnectionMonitor
    {
        void Start();
        void Stop();
        TimeSpan HeartbeatIntervall { get; set; }
        event ConnectionMonitorConnectionInterruptedDelegate OnConnectionMonitorConnectionInterrupted;
    }
}
