/*
 * Declares value items that follow the per-output values of IDigitalOutputs, one for each of its 8
 * getters, with no setters. Each item is for one DigitalOutput and the update frequency the caller
 * passes.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDigitalOutputs: value items that follow the values.
    /// </summary>
    public interface IDigitalOutputsMonitoring
    {
        ValueItem GetStateValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDirectionValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFunctionValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPolarityValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Follows the value read by IsCustomFunctionChangeEnabled, which is set by
        /// EnableCustomFunctionChange and DisableCustomFunctionChange.
        /// </summary>
        ValueItem GetEnableCustomFunctionChangeValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetUserDefinedStateValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetUserLevelValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPinLevelValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
