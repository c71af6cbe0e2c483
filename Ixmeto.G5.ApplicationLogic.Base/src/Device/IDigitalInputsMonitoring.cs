/*
 * Declares value items that follow the per-input values of IDigitalInputs, one for each getter
 * there. Each item is for one DigitalInput and the update frequency the caller passes. No setter
 * is declared here.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDigitalInputs: value items that follow the values.
    /// </summary>
    public interface IDigitalInputsMonitoring
    {
        /// <summary>
        /// The DigitalInput comes before the frequency, so every input needs an item of its own.
        /// </summary>
        ValueItem GetStateValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFunctionValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPolarityValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRawStateValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetUserLevelValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPinLevelValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
