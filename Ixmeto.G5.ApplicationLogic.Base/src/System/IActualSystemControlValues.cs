namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Extends the actual control values with sense power, output limits and internal resistance.
    /// </summary>
    public interface IActualSystemControlValues : IActualControlValues
    {
        float GetSensePower(byte callerId = 0);

        /// <summary>
        /// The drop values are separate from the sense power value.
        /// </summary>
        float GetSenseVoltageDrop(byte callerId = 0);

        float GetSensePowerDrop(byte callerId = 0);

        /// <summary>
        /// Gets the measurement time window by which the count of sense samples is defined [ms].
        /// </summary>
        /// <returns>The measurement time window.</returns>
        uint GetMeasurementTimeWindow(byte callerId = 0);

        /// <summary>
        /// Returns false when the requested time window is not accepted.
        /// </summary>
        bool SetMeasurementTimeWindow(uint time, byte callerId = 0);

       /// <summary>
        /// Gets the minimum output voltage [V].
        /// </summary>
        /// <returns>The minimum output voltage.</returns>
        float GetMinimumOutputVoltage(byte callerId = 0);

        /// <summary>
        /// Gets the maximum output voltage [V].
        /// </summary>
        /// <returns>The maximum output voltage.</returns>
        float GetMaximumOutputVoltage(byte callerId = 0);

        /// <summary>
        /// Gets the minimum output current [A].
        /// </summary>
        /// <returns>The minimum output current.</returns>
        float GetMinimumOutputCurrent(byte callerId = 0);

        /// <summary>
        /// Gets the maximum output current [A].
        /// </summary>
        /// <returns>The maximum output current.</returns>
        float GetMaximumOutputCurrent(byte callerId = 0);

        /// <summary>
        /// Gets the minimum output power [W].
        /// </summary>
        /// <returns>The minimum output power.</returns>
        float GetMinimumOutputPower(byte callerId = 0);

        /// <summary>
        /// Gets the maximum output power [W].
        /// </summary>
        /// <returns>The maximum output power.</returns>
        float GetMaximumOutputPower(byte callerId = 0);

        /// <summary>
        /// Gets the internal resistance.
        /// </summary>
        /// <returns>The internal resistance.</returns>
        float GetInternalResistance(byte callerId = 0);
    }
}
