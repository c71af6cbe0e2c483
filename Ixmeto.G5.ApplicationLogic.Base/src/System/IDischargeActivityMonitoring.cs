/*
 * Exposes each readable discharge value as a ValueItem updated at the requested
 * IoItemUpdateFrequencyT. That covers readiness, enable state, discharging, high-capacity
 * discharged, stop level, Rpp time, and module voltage and current.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    public interface IDischargeActivityMonitoring
    {
        ValueItem GetReadyForDischargeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetHighCapacityVoltageStopDischargeLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetIsHighCapacityDischargedValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetRppDischargeTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Publishes the state switched by EnableDischarge and DisableDischarge and read by
        /// IsDischargeEnabled.
        /// </summary>
        ValueItem GetEnableDischargeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetIsDischargingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetModuleDischargeVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetModuleDischargeCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
