/*
 * Returns ValueItems for an analog output's adjustment data (offset, gain, raw value and reference
 * value), each at the caller's update frequency, with callerId defaulting to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public interface IAnalogOutputAdjustmentMonitoring
    {
        ValueItem GetOffsetValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetGainValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRawValueValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetReferenceValueValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Only offset and gain have overloads that also pick an AnalogOutputRange; the raw and
        /// reference values exist only per output, with no per-range form.
        /// </summary>
        ValueItem GetOffsetValueItem(
            AnalogOutput analogOutput, AnalogOutputRange range, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetGainValueItem(
            AnalogOutput analogOutput, AnalogOutputRange range, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
