namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    /// <summary>
    /// Value-item twin of IActualSystemControlValues, with one value item for each getter there.
    /// </summary>
    public interface IActualSystemControlValuesMonitoring : IActualControlValuesMonitoring
    {
        /// <summary>
        /// Each value item is refreshed at the requested update frequency.
        /// </summary>
        ValueItem GetSensePowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSenseVoltageDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// The power drop value item pairs with GetSensePowerDrop.
        /// </summary>
        ValueItem GetSensePowerDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the measurement time window by which the count of sense samples is defined [ms].
        /// </summary>
        /// <returns>The measurement time window.</returns>
        ValueItem GetMeasurementTimeWindowValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the minimum output voltage [V].
        /// </summary>
        /// <returns>The minimum output voltage.</returns>
        ValueItem GetMinimumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the maximum output voltage [V].
        /// </summary>
        /// <returns>The maximum output voltage.</returns>
        ValueItem GetMaximumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the minimum output current [A].
        /// </summary>
        /// <returns>The minimum output current.</returns>
        ValueItem GetMinimumOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the maximum output current [A].
        /// </summary>
        /// <returns>The maximum output current.</returns>
        ValueItem GetMaximumOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the minimum output power [W].
        /// </summary>
        /// <returns>The minimum output power.</returns>
        ValueItem GetMinimumOutputPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the maximum output power [W].
        /// </summary>
        /// <returns>The maximum output power.</returns>
        ValueItem GetMaximumOutputPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item of the internal resistance.
        /// </summary>
        /// <returns>The internal resistance.</returns>
        ValueItem GetInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
