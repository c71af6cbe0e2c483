/*
 * Gives value items for one analog input's normalized voltage, range, function, user level and
 * actual voltage. Each item is built for the requested update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogInputsMonitoring
    {
        /// <summary>
        /// Every method takes the input first and the update frequency second, with a byte caller
        /// id that defaults to 0.
        /// </summary>
        ValueItem GetNormalizedVoltageValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRangeValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFunctionValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetUserLevelValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetActualVoltageValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
