/*
 * Connection state for support data: whether connected, medium, details and whether the watchdog
 * is enabled.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    public interface IConnection
    {
        bool IsConnected { get; set; }
        string ConnectionMedium { get; set; }
        string ConnectionDetails { get; set; }
        bool IsWatchdogEnabled { get; set; }
    }
}
