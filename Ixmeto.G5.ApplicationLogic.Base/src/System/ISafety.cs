using Ixmeto.G5.Common;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides exposed settings for system safety feature.
  /// </summary>
  public interface ISafety
  {
    #region SafetyState
    /// <summary>
    /// Gets the safety state.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>State.</returns>
    SafetyState GetSafetyState(byte callerId = 0);
    #endregion

    #region SafetyConfiguration
    /// <summary>
    /// Gets the safety configuration.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Configuration.</returns>
    SafetyConfiguration GetSafetyConfiguration(byte callerId = 0);

    /// <summary>
    /// Sets the safety configuration.
    /// </summary>
    /// <param name="safetyConfiguration">The new safety configuration</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyConfiguration(SafetyConfiguration safetyConfiguration, byte callerId = 0);
    #endregion

    #region InterlockCheck
    /// <summary>
    /// Gets the interlock check power up time.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Time.</returns>
    ushort GetInterlockCheckPowerUpTime(byte callerId = 0);

    /// <summary>
    /// Sets the interlock check power up time.
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetInterlockCheckPowerUpTime(ushort time, byte callerId = 0);

    /// <summary>
    /// Gets the interlock check safety relay delay.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Delay.</returns>
    ushort GetInterlockCheckSafetyRelayDelay(byte callerId = 0);

    /// <summary>
    /// Sets the interlock check safety relay delay.
    /// </summary>
    /// <param name="delay">Delay.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetInterlockCheckSafetyRelayDelay(ushort delay, byte callerId = 0);
    #endregion

    #region VoltageOff
    /// <summary>
    /// Enables the discharge output at voltage off.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool EnableDischargeOutputAtVoltageOff(byte callerId = 0);

    /// <summary>
    /// Disables the discharge output at voltage off.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool DisableDischargeOutputAtVoltageOff(byte callerId = 0);

    /// <summary>
    /// Determines if discharge output at voltage off is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsDischargeOutputAtVoltageOffEnabled(byte callerId = 0);
    #endregion

    #region SafetyRelay
    /// <summary>
    /// Sets the safety relay availability.
    /// </summary>
    /// <param name="available">Indicates if relay is available.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyRelayAvailability(bool available, byte callerId = 0);

    /// <summary>
    /// Determines if safety relay is available.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if is avaialble, else false.</returns>
    bool IsSafetyRelayAvailable(byte callerId = 0);
    #endregion

    #region ResidualVoltage
    /// <summary>
    /// Gets the residual voltage state.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>State.</returns>
    ResidualVoltageState GetResidualVoltageState(byte callerId = 0);

    /// <summary>
    /// Gets the residual voltage level.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Level.</returns>
    float GetResidualVoltageLevel(byte callerId = 0);
    #endregion

    #region AbsoluteMaximumOutputVoltageToPE
    /// <summary>
    /// Gets the maximum voltage against pe.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Maximum.</returns>
    float GetMaximumVoltageAgainstPe(byte callerId = 0);

    /// <summary>
    /// Sets the maximum voltage against pe.
    /// </summary>
    /// <param name="maximum">Maximum.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetMaximumVoltageAgainstPe(float maximum, byte callerId = 0);
    #endregion

    #region ExtraLowVoltage
    /// <summary>
    /// Enables the safety extra low voltage condition.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool EnableSafetyExtraLowVoltage(byte callerId = 0);

    /// <summary>
    /// Disables the safety extra low voltage condition.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool DisableSafetyExtraLowVoltage(byte callerId = 0);

    /// <summary>
    /// Determines if safety extra low voltage condition is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsSafetyExtraLowVoltageEnabled(byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage voltage limit.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Limit</returns>
    float GetSafetyExtraLowVoltageVoltageLimit(byte callerId = 0);

    /// <summary>
    /// Sets the safety extra low voltage voltage limit.
    /// </summary>
    /// <param name="limit">Limit.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyExtraLowVoltageVoltageLimit(float limit, byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage error limit.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Limit.</returns>
    float GetSafetyExtraLowVoltageErrorLimit(byte callerId = 0);

    /// <summary>
    /// Sets the safety extra low voltage error limit.
    /// </summary>
    /// <param name="limit">Limit.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyExtraLowVoltageErrorLimit(float limit, byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage maximum discharge time.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Time.</returns>
    uint GetSafetyExtraLowVoltageMaximumDischargeTime(byte callerId = 0);

    /// <summary>
    /// Sets the safety extra low voltage maximum discharge time.
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyExtraLowVoltageMaximumDischargeTime(uint time, byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage voltage redundancy delay.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Delay.</returns>
    uint GetSafetyExtraLowVoltageVoltageRedundancyDelay(byte callerId = 0);

    /// <summary>
    /// Sets the safety extra low voltage voltage redundancy delay.
    /// </summary>
    /// <param name="delay">Delay.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyExtraLowVoltageVoltageRedundancyDelay(uint delay, byte callerId = 0);

    /// <summary>
    /// Gets safety extra low voltage absolute maximum output voltage.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Voltage.</returns>
    float GetSafetyExtraLowVoltageAbsoluteMaximumOutputVoltage(byte callerId = 0);

    /// <summary>
    /// Sets safety extra low voltage absolute maximum output voltage.
    /// </summary>
    /// <param name="voltage">Voltage.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyExtraLowVoltageAbsoluteMaximumOutputVoltage(float voltage, byte callerId = 0);

    /// <summary>
    /// Gets safety extra low voltage maximum output voltage
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Voltage.</returns>
    float GetSafetyExtraLowVoltageMaximumOutputVoltage(byte callerId = 0);

    /// <summary>
    /// Gets safety extra low voltage maximum redundancy voltage error.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Error.</returns>
    float GetSafetyExtraLowVoltageMaximumRedundancyVoltageError(byte callerId = 0);

    /// <summary>
    /// Sets safety extra low voltage maximum redundancy voltage error.
    /// </summary>
    /// <param name="voltage">Error.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSafetyExtraLowVoltageMaximumRedundancyVoltageError(float voltage, byte callerId = 0);
    #endregion
  }
}
