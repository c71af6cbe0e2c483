using Ixmeto.G5.Common;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides exposed settings for system reference feature multiplexer.
  /// </summary>
  public interface IReferenceValuesMultiplexer
  {
    #region Voltage
    /// <summary>
    /// Gets the voltage reference minimum source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetVoltageMinimumSource(byte callerId = 0);

    /// <summary>
    /// Sets the voltage reference minimum source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetVoltageMinimumSource(ReferenceValueOrigin value, byte callerId = 0);

    /// <summary>
    /// Gets the voltage reference source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetVoltageSource(byte callerId = 0);

    /// <summary>
    /// Sets the voltage reference source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetVoltageSource(ReferenceValueOrigin value, byte callerId = 0);

    /// <summary>
    /// Gets the voltage reference maximum source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetVoltageMaximumSource(byte callerId = 0);

    /// <summary>
    /// Sets the voltage reference maximum source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetVoltageMaximumSource(ReferenceValueOrigin value, byte callerId = 0);
    #endregion

    #region Current
    /// <summary>
    /// Gets the current reference minimum source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetCurrentMinimumSource(byte callerId = 0);

    /// <summary>
    /// Sets the current reference minimum source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetCurrentMinimumSource(ReferenceValueOrigin value, byte callerId = 0);

    /// <summary>
    /// Gets the current reference source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetCurrentSource(byte callerId = 0);

    /// <summary>
    /// Sets the current reference source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetCurrentSource(ReferenceValueOrigin value, byte callerId = 0);

    /// <summary>
    /// Gets the current reference maximum source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetCurrentMaximumSource(byte callerId = 0);

    /// <summary>
    /// Sets the current reference maximum source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetCurrentMaximumSource(ReferenceValueOrigin value, byte callerId = 0);
    #endregion

    #region Power
    /// <summary>
    /// Gets the power reference minimum source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetPowerMinimumSource(byte callerId = 0);

    /// <summary>
    /// Sets the power reference minimum source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetPowerMinimumSource(ReferenceValueOrigin value, byte callerId = 0);

    /// <summary>
    /// Gets the power reference source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetPowerSource(byte callerId = 0);

    /// <summary>
    /// Sets the power reference source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetPowerSource(ReferenceValueOrigin value, byte callerId = 0);

    /// <summary>
    /// Gets the power reference maximum source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetPowerMaximumSource(byte callerId = 0);

    /// <summary>
    /// Sets the power reference maximum source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetPowerMaximumSource(ReferenceValueOrigin value, byte callerId = 0);
    #endregion

    #region InternalResistance
    /// <summary>
    /// Gets the internal resistance reference source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetInternalResistanceSource(byte callerId = 0);

    /// <summary>
    /// Sets the internal resistance reference source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetInternalResistanceSource(ReferenceValueOrigin value, byte callerId = 0);

    /// <summary>
    /// Gets the internal conductance reference source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetInternalConductanceSource(byte callerId = 0);

    /// <summary>
    /// Sets the internal conductance reference source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetInternalConductanceSource(ReferenceValueOrigin value, byte callerId = 0);
    #endregion

    #region LoadResistance
    /// <summary>
    /// Gets the load resistance reference source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetLoadResistanceSource(byte callerId = 0);

    /// <summary>
    /// Sets the load resistance reference source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetLoadResistanceSource(ReferenceValueOrigin value, byte callerId = 0);
    #endregion

    #region ControllerMode
    /// <summary>
    /// Gets the controller mode source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetControllerModeSource(byte callerId = 0);

    /// <summary>
    /// Sets the controller mode source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetControllerModeSource(ReferenceValueOrigin value, byte callerId = 0);
    #endregion

    #region EUTConrolModus
    /// <summary>
    /// Gets the EUT control mode source.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Origin.</returns>
    ReferenceValueOrigin GetEquipmentUnderTestControlModeSource(byte callerId = 0);

    /// <summary>
    /// Sets the EUT control mode source.
    /// </summary>
    /// <param name="value">Origin.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetEquipmentUnderTestControlModeSource(ReferenceValueOrigin value, byte callerId = 0);
    #endregion

    #region Modulation
    /// <summary>
    /// Determines if voltage reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsVoltageReferenceModulationEnabled(byte callerId = 0);

    /// <summary>
    /// Determines if current reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsCurrentReferenceModulationEnabled(byte callerId = 0);

    /// <summary>
    /// Determines if power reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsPowerReferenceModulationEnabled(byte callerId = 0);

    /// <summary>
    /// Determines if load resistance reference modulation is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsLoadResistanceReferenceModulationEnabled(byte callerId = 0);
    #endregion

    #region Mode
    /// <summary>
    /// Gets the analog reference value multiplexer mode.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Reference value multiplexer mode.</returns>
    ReferenceValueMultiplexerMode GetAnalogReferenceValueMultiplexerMode(byte callerId = 0);

    /// <summary>
    /// Sets the analog reference value multiplexer mode.
    /// </summary>
    /// <param name="modeMode">Reference value multiplexer mode.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetAnalogReferenceValueMultiplexerMode(ReferenceValueMultiplexerMode modeMode, byte callerId = 0);

    /// <summary>
    /// Gets the digital reference value multiplexer mode.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Reference value multiplexer mode.</returns>
    ReferenceValueMultiplexerMode GetDigitalReferenceValueMultiplexerMode(byte callerId = 0);

    /// <summary>
    /// Sets the digital reference value multiplexer mode.
    /// </summary>
    /// <param name="modeMode">Reference value multiplexer mode.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetDigitalReferenceValueMultiplexerMode(ReferenceValueMultiplexerMode modeMode, byte callerId = 0);
    #endregion
  }
}
