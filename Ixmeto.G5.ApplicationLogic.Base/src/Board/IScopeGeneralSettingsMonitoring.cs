/*
 * ValueItems that watch the two IScopeGeneralSettings values, samples per channel and time base
 * multiplier, at a chosen update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeGeneralSettingsMonitoring
    {
        ValueItem GetNumberOfSamplesPerChannelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetTimeBaseMultiplierValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
