/*
 * Declares the parameterless callback type used for the connection monitor's interruption event.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.DeviceControl
{
    public delegate void ConnectionMonitorConnectionInterruptedDelegate();
}
