/*
 * Declares read access to load-protection settings as ValueItem objects, one accessor per setting.
 * Every accessor has the same shape: it takes an IoItemUpdateFrequencyT and an optional callerId
 * that defaults to 0, and it returns a ValueItem. The settings fall into six limit groups, the
 * maximum and minimum of voltage, current and power. Each group has an enable flag, an error level
 * and delay, and a warning level and delay. Beside these sit a minimum-voltage activation delay
 * and an I2T group.
 */
using Ixmeto.Common.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.System {
    /// <summary>
    /// There is no setter or typed getter here. Every member hands back a ValueItem, so the
    /// setting's value is not returned directly as a number or bool.
    /// </summary>
    public interface ILoadProtectMonitoring {
        /// <summary>
        /// Maximum-voltage group. Like the other five limit groups below, it has five members in
        /// this order: enable, error level, error delay, warning level and warning delay.
        /// </summary>
        ValueItem GetEnableMaximumVoltageObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumVoltageErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumVoltageErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumVoltageWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumVoltageWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Minimum-voltage group, with the same five-member layout.
        /// </summary>
        ValueItem GetEnableMinimumVoltageObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumVoltageErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumVoltageErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumVoltageWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumVoltageWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Maximum- and minimum-current groups, with the same five-member layout.
        /// </summary>
        ValueItem GetEnableMaximumCurrentObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumCurrentErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumCurrentErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumCurrentWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumCurrentWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnableMinimumCurrentObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumCurrentErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumCurrentErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumCurrentWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumCurrentWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Maximum- and minimum-power groups, with the same five-member layout.
        /// </summary>
        ValueItem GetEnableMaximumPowerObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumPowerErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumPowerErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumPowerWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumPowerWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnableMinimumPowerObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumPowerErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumPowerErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumPowerWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMinimumPowerWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This item sits outside the six limit groups. Only minimum voltage has an extra
        /// activation delay; maximum voltage, current and power have no counterpart.
        /// </summary>
        ValueItem GetMinimumVoltageActivationDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// The I2T group differs from the limit groups. Besides the enable flag it has a continuous
        /// current item, and its error and warning pairs are named limit and time rather than level
        /// and delay.
        /// </summary>
        ValueItem GetEnableI2TObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetI2TContinuousCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetI2TErrorLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetI2TErrorTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetI2TWarningLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetI2TWarningTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
