/*
 * Publishes the watchdog's enabled flag, timeout and active flag as ValueItems at a chosen update
 * frequency; Reset has no monitored counterpart.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    public interface IConnectionWatchdogMonitoring
    {
        ValueItem GetEnableWatchdogValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetTimeoutValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetIsWatchdogActiveValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
