/*
 * Exposes value items for the power supply voltage offset, gain and raw value. Each is built for a
 * requested update frequency, and the byte caller id defaults to 0 when omitted.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface IPowerSupplyAdjustmentMonitoring
    {
        ValueItem GetVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
