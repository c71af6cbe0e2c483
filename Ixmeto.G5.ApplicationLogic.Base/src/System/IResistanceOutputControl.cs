namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides exposed settings for system resistance output control.
  /// </summary>
  public interface IResistanceOutputControl
  {
    /// <summary>
    /// Gets the filter frequency.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Filter frequency.</returns>
    float GetFilterFrequency(byte callerId);

    /// <summary>
    /// Sets the filter frequency.
    /// </summary>
    /// <param name="frequency">Filter frequency.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetFilterFrequency(float frequency, byte callerId);

    /// <summary>
    /// Enables the adaptive filter.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool EnableAdaptiveFilter(byte callerId);

    /// <summary>
    /// Disables the adaptive filter.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool DisableAdaptiveFilter(byte callerId);

    /// <summary>
    /// Determines if adaptive filter is enabled.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if enabled, else false.</returns>
    bool IsAdaptiveFilterEnabled(byte callerId);

    /// <summary>
    /// Gets the adaptive filter minimum frequency.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Filter frequency.</returns>
    float GetAdaptiveFilterMinimumFrequency(byte callerId);

    /// <summary>
    /// Sets the adaptive filter minimum frequency.
    /// </summary>
    /// <param name="frequency">Filter frequency.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetAdaptiveFilterMinimumFrequency(float frequency, byte callerId);

    /// <summary>
    /// Gets the adaptive filter maximum frequency.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Filter frequency.</returns>
    float GetAdaptiveFilterMaximumFrequency(byte callerId);

    /// <summary>
    /// Sets the adaptive filter maximum frequency.
    /// </summary>
    /// <param name="frequency">Filter frequency.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetAdaptiveFilterMaximumFrequency(float frequency, byte callerId);

    /// <summary>
    /// Gets the adaptive filter adjust factor.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Factor.</returns>
    float GetAdaptiveFilterAdjustFactor(byte callerId);

    /// <summary>
    /// Sets the adaptive filter adjust factor.
    /// </summary>
    /// <param name="factor">Factor.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetAdaptiveFilterAdjustFactor(float factor, byte callerId);

    /// <summary>
    /// Gets the adaptive filter stability check minimum error.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Error.</returns>
    float GetAdaptiveFilterStabilityCheckMinimumError(byte callerId);

    /// <summary>
    /// Sets the adaptive filter stability check minimum error.
    /// </summary>
    /// <param name="error">Error.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetAdaptiveFilterStabilityCheckMinimumError(float error, byte callerId);

    /// <summary>
    /// Gets the adaptive filter stability check maximum error.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Error.</returns>
    float GetAdaptiveFilterStabilityCheckMaximumError(byte callerId);

    /// <summary>
    /// Sets the adaptive filter stability check maximum error.
    /// </summary>
    /// <param name="error">Error.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetAdaptiveFilterStabilityCheckMaximumError(float error, byte callerId);

    /// <summary>
    /// Gets the adaptive filter stability check delay factor.
    /// </summary>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Factor.</returns>
    float GetAdaptiveFilterStabilityCheckDelayFactor(byte callerId);

    /// <summary>
    /// Sets the adaptive filter stability check delay factor.
    /// </summary>
    /// <param name="factor">Factor.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>True if setting was successful, else false.</returns>
    bool SetAdaptiveFilterStabilityCheckDelayFactor(float factor, byte callerId);
  }
}
