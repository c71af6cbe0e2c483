using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDeviceState: value items that follow the values.
    /// </summary>
    public interface IDeviceStateMonitoring : IStateMonitoring
    {
        ValueItem GetIncidentMaskValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
