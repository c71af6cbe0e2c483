namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides exposed settings for system sense feature.
  /// </summary>
  public interface ISense
  {
    /// <summary>
    /// Enables the voltage sensing.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool EnableVoltageSensing(byte callerId = 0);

    /// <summary>
    /// Disables the voltage sensing.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool DisableVoltageSensing(byte callerId = 0);

    /// <summary>
    /// Determines if voltage sensing is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsVoltageSensingEnabled(byte callerId = 0);

    /// <summary>
    /// Gets the sense voltage adjustment maximum.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Maximum.</returns>
    float GetSenseVoltageAdjustmentMaximum(byte callerId = 0);

    /// <summary>
    /// Sets the sense voltage adjustment maximum.
    /// </summary>
    /// <param name="maximum">Maximum</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSenseVoltageAdjustmentMaximum(float maximum, byte callerId = 0);

    /// <summary>
    /// Gets the sense voltage drop cut off frequency.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Frequency.</returns>
    float GetSenseVoltageDropCutOffFrequency(byte callerId = 0);

    /// <summary>
    /// Sets the sense voltage drop cut off frequency.
    /// </summary>
    /// <param name="frequency">Frequency.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSenseVoltageDropCutOffFrequency(float frequency, byte callerId = 0);

    /// <summary>
    /// Gets the sense power drop cut off frequency.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Frequency.</returns>
    float GetSensePowerDropCutOffFrequency(byte callerId = 0);

    /// <summary>
    /// Sets the sense power drop cut off frequency.
    /// </summary>
    /// <param name="frequency">Frequency.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSensePowerDropCutOffFrequency(float frequency, byte callerId = 0);

    /// <summary>
    /// Gets the filtered sense voltage drop.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Drop.</returns>
    float GetFilteredSenseVoltageDrop(byte callerId = 0);

    /// <summary>
    /// Gets the filtered sense power drop.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Drop.</returns>
    float GetFilteredSensePowerDrop(byte callerId = 0);

    /// <summary>
    /// Enables the sense voltage drop observation.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool EnableSenseVoltageDropObservation(byte callerId = 0);

    /// <summary>
    /// Disables the sense voltage drop observation.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool DisableSenseVoltageDropObservation(byte callerId = 0);

    /// <summary>
    /// Determines if sense voltage drop observation is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsSenseVoltageDropObservationEnabled(byte callerId = 0);

    /// <summary>
    /// Gets the sense voltage drop observation maximum level.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Level.</returns>
    float GetSenseVoltageDropObservationMaximumLevel(byte callerId = 0);

    /// <summary>
    /// Sets the sense voltage drop observation maximum level.
    /// </summary>
    /// <param name="level">Level.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSenseVoltageDropObservationMaximumLevel(float level, byte callerId = 0);

    /// <summary>
    /// Gets the sense voltage drop observation maximum delay.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Delay.</returns>
    float GetSenseVoltageDropObservationMaximumDelay(byte callerId = 0);

    /// <summary>
    /// Sets the sense voltage drop observation maximum delay.
    /// </summary>
    /// <param name="delay">Delay.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetSenseVoltageDropObservationMaximumDelay(float delay, byte callerId = 0);
  }
}
