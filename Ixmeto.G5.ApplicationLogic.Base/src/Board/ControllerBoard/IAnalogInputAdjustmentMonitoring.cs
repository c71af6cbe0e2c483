/*
 * Declares monitoring accessors for one analog input. Each method returns a ValueItem for one of
 * six adjustment quantities, such as offset, gain or filter bandwidth, refreshed at the given
 * update frequency. Offset and gain each have a second overload that also takes an
 * AnalogInputRange, so their value can be requested for a specific range. Every method has an
 * optional callerId that defaults to 0.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.Utilities;
    using Ixmeto.G5.ApplicationLogic.Base.Device;

    public interface IAnalogInputAdjustmentMonitoring
    {
        ValueItem GetOffsetValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetGainValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetRawValueValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetOutputValueValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetFilteredOutputValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetFilterBandWidthValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetOffsetValueItem(AnalogInput analogInput, AnalogInputRange range, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetGainValueItem(AnalogInput analogInput, AnalogInputRange range, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
