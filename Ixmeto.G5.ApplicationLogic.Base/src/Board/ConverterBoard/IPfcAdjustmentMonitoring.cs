/*
 * Exposes PFC calibration items. Voltage and current are chosen per TriplePhase, and each has
 * offset, gain, raw value and filtered output value items. This matches the layout used for DAB
 * currents.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IPfcAdjustmentMonitoring
{
    ValueItem GetVoltageOffsetValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVoltageGainValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVoltageRawValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVoltageFilteredOutputValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentOffsetValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentGainValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentRawValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentFilteredOutputValueValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    /// <summary>
    /// The DC load voltage takes no phase but has the same four items as the phased measurements.
    /// </summary>
    ValueItem GetDcLoadVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDcLoadVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDcLoadVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDcLoadVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    /// <summary>
    /// A single filter bandwidth item covers the PFC stage, as IDabAdjustmentMonitoring does for
    /// the DAB stage.
    /// </summary>
    ValueItem GetFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

}
