/*
 * Gives a ValueItem that tracks the crash recorder state at a chosen update frequency.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    public interface ICrashRecorderMonitoring
    {
        ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
