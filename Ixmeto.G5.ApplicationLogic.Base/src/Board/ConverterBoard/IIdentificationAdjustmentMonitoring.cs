/*
 * Exposes identification calibration items. The hardware ID and the vendor ID each have offset,
 * gain and raw value items, and none of the items take a loop or phase argument.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IIdentificationAdjustmentMonitoring
{
    ValueItem GetHardwareIdOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetHardwareIdGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetHardwareIdRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVendorIdOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVendorIdGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVendorIdRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    /// <summary>
    /// Only the hardware ID has reference offset and gain items; the vendor ID has no reference
    /// counterpart.
    /// </summary>
    ValueItem GetHardwareIdOffsetReferenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetHardwareIdGainReferenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
