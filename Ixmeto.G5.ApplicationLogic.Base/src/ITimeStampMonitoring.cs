/*
 * Gives a ValueItem for the time stamp, refreshed at a chosen update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    public interface ITimeStampMonitoring
    {
        ValueItem GetTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
