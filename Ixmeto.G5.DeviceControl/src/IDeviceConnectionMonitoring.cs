/*
 * Declares a single heartbeat call that returns a bool; ITopConIo inherits it.
 */
namespace Ixmeto.G5.DeviceControl
{
    public interface IDeviceConnectionMonitoring
    {
        bool Heartbeat();
    }
}
