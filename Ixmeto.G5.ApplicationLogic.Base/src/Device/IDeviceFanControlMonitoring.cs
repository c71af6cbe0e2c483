/*
 * Declares getters that return value items for fan speed limits, fan temperature limits, fan speed
 * and temperature offsets. Each takes an update frequency and a caller id that defaults to 0, the
 * value of CallerId.PUBLIC. Fan values are chosen by mount type and temperature offsets by sensor
 * location.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDeviceFanControl: value items that follow the fan settings.
    /// </summary>
    public interface IDeviceFanControlMonitoring : IFanControlMonitoring
    {
        ValueItem GetMinimumFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumFanTemperatureValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumFanTemperatureValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetTemperatureOffsetValueItem(TemperatureSensorLocation temperatureSensor, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// These last two take no mount type or sensor, so each stands for a single value.
        /// </summary>
        ValueItem GetHmiTemperatureOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetExternalFanFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
