/*
 * ValueItem monitors for a firmware update, covering data length, command, write data, data buffer
 * size, progress and state. Each is refreshed at the given update frequency and takes an optional
 * callerId that defaults to 0.
 */
namespace Ixmeto.G5.ApplicationLogic.Base
{
    using Ixmeto.Common.DeviceControl.ValueItems;
    public interface IFirmwareUpdateMonitoring
    {
        ValueItem GetDataLengthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCommandValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetWriteDataValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDataBufferSizeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetProgressValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
