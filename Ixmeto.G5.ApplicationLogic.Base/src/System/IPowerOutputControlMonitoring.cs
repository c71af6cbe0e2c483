/*
 * Mirrors IPowerOutputControl as ValueItem accessors, one for each filter and overshoot value and
 * one for the power enable state. Each takes an IoItemUpdateFrequencyT and an optional callerId.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IPowerOutputControlMonitoring  {
        ValueItem GetVoltageFilterControlParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetVoltageFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentFilterControlParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerOvershootMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerOvershootMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This accessor gives callerId a default, although EnablePower, DisablePower and
        /// IsPowerEnabled on IPowerOutputControl require it.
        /// </summary>
        ValueItem GetPowerEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
