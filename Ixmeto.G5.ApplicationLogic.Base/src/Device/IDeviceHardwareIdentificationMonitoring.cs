using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDeviceHardwareIdentification: value items that follow the values.
    /// </summary>
    public interface IDeviceHardwareIdentificationMonitoring
    {
        ValueItem GetUserDefinedDeviceNameValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
