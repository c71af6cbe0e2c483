using Ixmeto.Common.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides unexposed monitoring value items for system safety configuration parameters.
  /// </summary>
  public interface ISafetyMonitoring
  {
    #region SafetyState
    /// <summary>
    /// Gets the safety state value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region SafetyConfiguration
    /// <summary>
    /// Gets the safety configuration value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyConfigurationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region InterlockCheck
    /// <summary>
    /// Gets the interlock check power up time value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInterlockCheckPowerUpTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the interlock check safety relay delay value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInterlockCheckSafetyRelayDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region VoltageOff
    /// <summary>
    /// Gets the discharge output at voltage off value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetDischargeOutputAtVoltageOffValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region SafetyRelay
    /// <summary>
    /// Gets the safety relay availability value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyRelayAvailabilityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region ResidualVoltage
    /// <summary>
    /// Gets the residual voltage state value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetResidualVoltageStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the residual voltage level value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetResidualVoltageLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region AbsoluteMaximumOutputVoltageToPE
    /// <summary>
    /// Gets the maximum voltage against pe value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetMaximumVoltageAgainstPeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region ExtraLowVoltage
    /// <summary>
    /// Gets the safety extra low voltage enable value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetEnableSafetyExtraLowVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage voltage limit value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyExtraLowVoltageVoltageLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage error limit value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyExtraLowVoltageErrorLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage maximum discharge time value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyExtraLowVoltageMaximumDischargeTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the safety extra low voltage voltage redundancy delay value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyExtraLowVoltageVoltageRedundancyDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets safety extra low voltage absolute maximum output voltage value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyExtraLowVoltageAbsoluteMaximumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets safety extra low voltage maximum output voltage value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyExtraLowVoltageMaximumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets safety extra low voltage maximum redundancy voltage error value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSafetyExtraLowVoltageMaximumRedundancyVoltageErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion
  }
}
