/*
 * Provides ValueItem counterparts of IOperatingTime, one per counter and one per reset, each
 * refreshed at the given update frequency. The two reset accessors mirror
 * ResetRelativeOperatingTime and its voltage-on variant, so the resets are also represented as
 * ValueItems.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IOperatingTimeMonitoring
    {
        ValueItem GetOperatingTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetOperatingTimeVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetRelativeOperatingTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetRelativeOperatingTimeVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetResetRelativeOperatingTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetResetRelativeOperatingTimeVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
