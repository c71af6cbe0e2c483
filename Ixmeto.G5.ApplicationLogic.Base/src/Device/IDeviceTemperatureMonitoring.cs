/*
 * Declares value items that follow the temperatures of IDeviceTemperature, one for each getter
 * there, each built for the update frequency the caller passes. Unlike the other monitoring
 * interfaces here, every method returns a nullable ValueItem. A caller must therefore check for
 * null before using the item.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDeviceTemperature: value items that follow the values.
    /// </summary>
    public interface IDeviceTemperatureMonitoring
    {
        ValueItem? GetCaseTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetPcbTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetProcessorMpuTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetProcessorGpuTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetProcessorIvaTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetProcessorDspTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetProcessorCoreTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetThermocoupleTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Follows the raw thermocouple value, so its name repeats Value; it pairs with
        /// GetThermocoupleTemperatureRawValue.
        /// </summary>
        ValueItem? GetThermocoupleTemperatureRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetDcOutputCurrentShuntTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem? GetDcOutputCurrentNtcTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// The HMI temperature set through IDeviceTemperature.SetHmiTemperature is followed here
        /// like the measured ones.
        /// </summary>
        ValueItem? GetHmiTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
