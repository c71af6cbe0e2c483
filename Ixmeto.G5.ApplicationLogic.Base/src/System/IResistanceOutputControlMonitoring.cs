using Ixmeto.Common.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides unexposed monitoring value items for system resistance output control parameters.
  /// </summary>
  public interface IResistanceOutputControlMonitoring
  {
    #region Filter
    /// <summary>
    /// Gets the filter frequency value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetFilterFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region AdaptiveFilter
    /// <summary>
    /// Gets the adaptive filter enable value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAdaptiveFilterEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the adaptive filter minimum frequency value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAdaptiveFilterMinimumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the adaptive filter maximum frequency value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAdaptiveFilterMaximumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the adaptive filter adjust factor value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAdaptiveFilterAdjustFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the adaptive filter stability check minimum error value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAdaptiveFilterStabilityCheckMinimumErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the adaptive filter stability check maximum error value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAdaptiveFilterStabilityCheckMaximumErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the adaptive filter stability check delay factor value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAdaptiveFilterStabilityCheckDelayFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion
  }
}
