/*
 * Declares value items that follow the reverse polarity protection values of
 * IDeviceReversePolarityProtection, one item for each of its 14 getters. Each item is built for
 * the IoItemUpdateFrequencyT the caller passes. No setter is declared here, so writes still go
 * through IDeviceReversePolarityProtection. Every member takes a callerId that defaults to 0, the
 * value of ObjectDirectoryUtilities.ObjectIdNotUsed.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDeviceReversePolarityProtection: value items that follow the values.
    /// </summary>
    public interface IDeviceReversePolarityProtectionMonitoring
    {
        ValueItem GetObservationLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetObservationTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetReversePolarityProtectionInstalledValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Despite the Enable name, this item follows the value read by
        /// IsReversePolarityProtectionEnabled, which has no setter.
        /// </summary>
        ValueItem GetReversePolarityProtectionEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Follows the ReversePolarityProtectionRelayState read by GetRelayState, which is also
        /// read-only.
        /// </summary>
        ValueItem GetRelayStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelayCloseMaximumVoltageDeltaValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetControllerEnabledTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelaySwitchingDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetVoltageBelowThresholdMinimumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelaySwitchingTimeoutValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelayOpenMaximumCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelayOpenCurrentLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelayCloseCurrentLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRelayCloseVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
