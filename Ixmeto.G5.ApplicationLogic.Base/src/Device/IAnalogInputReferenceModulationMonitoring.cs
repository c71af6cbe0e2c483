/*
 * Gives value items for the modulation range scale maximum and the effective reference value, each
 * built for the requested update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogInputReferenceModulationMonitoring
    {
        ValueItem GetModulationRangeScaleMaximumValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEffectiveReferenceValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
