using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IInputPinState: value items that follow the values.
    /// </summary>
    public interface IInputPinStateMonitoring
    {
        ValueItem GetDigitalInputPinStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
