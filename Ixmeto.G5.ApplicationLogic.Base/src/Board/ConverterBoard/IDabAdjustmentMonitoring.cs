/*
 * Exposes DAB calibration items. Current is selected by ControlLoop and has offset, gain, raw
 * value and filtered output value items. The load voltage has the same four items with no loop
 * argument.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IDabAdjustmentMonitoring
{
    ValueItem GetCurrentOffsetValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentGainValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentRawValueValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentFilteredOutputValueValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDabLoadVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDabLoadVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDabLoadVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDabLoadVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    /// <summary>
    /// Comparator items are per ControlLoop, but there are only offset and gain items, with no raw
    /// or filtered counterpart.
    /// </summary>
    ValueItem GetComparatorOffsetValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetComparatorGainValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    /// <summary>
    /// One filter bandwidth item covers the whole DAB stage and takes no loop argument.
    /// </summary>
    ValueItem GetFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
