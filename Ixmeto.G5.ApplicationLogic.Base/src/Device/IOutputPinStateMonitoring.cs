/*
 * Monitoring form of the output pin mask; callerId has no default here, so it must be passed.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IOutputPinStateMonitoring
    {
        ValueItem GetDigitalOutputPinStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId);
    }
}
