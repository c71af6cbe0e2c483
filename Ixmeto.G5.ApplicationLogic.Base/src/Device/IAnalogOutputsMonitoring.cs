/*
 * Gives value items for each property that IAnalogOutputs exposes for one output. Each item is
 * built for the requested update frequency, and the caller id defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogOutputsMonitoring
    {
        ValueItem GetRangeValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFunctionValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetNormalizedVoltageValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This value item reports the float that SetUserDefinedValue sets.
        /// </summary>
        ValueItem GetUserDefinedValueValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetUserLevelValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetActualVoltageValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
