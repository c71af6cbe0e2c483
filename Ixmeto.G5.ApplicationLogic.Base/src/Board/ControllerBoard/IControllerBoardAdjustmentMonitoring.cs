/*
 * Exposes adjustment data as ValueItems for seven controller-board measurement channels: DC load
 * voltage, DC load current, DC load high-gain current, sense voltage, high-cap voltage, and DC
 * load plus and minus voltage. Every channel has the same six items in the same order: offset,
 * gain, raw value, output value, filtered output value and filter bandwidth, which makes 42
 * methods that every implementation must supply. Each call takes the update frequency for the
 * returned item and a callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public interface IControllerBoardAdjustmentMonitoring
    {
        /// <summary>
        /// DC load voltage channel, which sets the order every group below repeats: offset and gain
        /// items, then the raw, output and filtered output values, then the filter bandwidth item.
        /// </summary>
        ValueItem GetDcLoadVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// DC load current channel with the same six items; a separate high-gain current channel
        /// follows, so the DC load current is covered by two groups.
        /// </summary>
        ValueItem GetDcLoadCurrentOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadCurrentGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadCurrentRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadCurrentOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadCurrentFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadCurrentFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// High-gain DC load current channel; its items are separate from the DC load current items
        /// above, so a caller must pick the group that matches the current path it wants to see.
        /// </summary>
        ValueItem GetDcLoadHighGainCurrentOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadHighGainCurrentGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadHighGainCurrentRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadHighGainCurrentOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadHighGainCurrentFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadHighGainCurrentFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Sense voltage channel; its bandwidth getter is spelled
        /// GetSensesVoltageFilterBandWidthValueItem, unlike the other five in this group, and
        /// callers must use that exact name.
        /// </summary>
        ValueItem GetSenseVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetSenseVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetSenseVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetSenseVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetSenseVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetSensesVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// High-cap voltage channel, with the same six items as the groups above.
        /// </summary>
        ValueItem GetHighCapVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetHighCapVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetHighCapVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetHighCapVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetHighCapVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetHighCapVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// DC load plus voltage channel; it and the minus channel below each have their own offset,
        /// gain and filter bandwidth items.
        /// </summary>
        ValueItem GetDcLoadPlusVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadPlusVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadPlusVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadPlusVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadPlusVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadPlusVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// DC load minus voltage channel, the last of the seven groups, again with offset, gain,
        /// raw, output, filtered output and filter bandwidth.
        /// </summary>
        ValueItem GetDcLoadMinusVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMinusVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMinusVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMinusVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMinusVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMinusVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
