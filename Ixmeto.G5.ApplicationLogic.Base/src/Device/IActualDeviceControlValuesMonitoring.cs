/*
 * Returns the serial-circuit output voltage and the parallel-circuit output current of
 * IActualDeviceControlValues as value items. Each item is built for the requested update
 * frequency, and the caller id defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IActualDeviceControlValuesMonitoring : IActualControlValuesMonitoring
    {
        ValueItem GetSerialCircuitOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetParallelCircuitOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
