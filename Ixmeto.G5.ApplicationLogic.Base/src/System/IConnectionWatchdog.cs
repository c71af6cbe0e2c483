/*
 * Controls a connection watchdog. It enables, disables and resets it and sets a uint timeout.
 * Being enabled and being active are queried as separate flags.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public interface IConnectionWatchdog
    {
        bool EnableWatchdog(byte callerId = 0);

        bool DisableWatchdog(byte callerId = 0);

        bool IsWatchdogEnabled(byte callerId = 0);

        uint GetTimeout(byte callerId = 0);

        bool SetTimeout(uint timeout, byte callerId = 0);

        bool Reset(byte callerId = 0);

        bool IsWatchdogActive(byte callerId = 0);
    }
}
