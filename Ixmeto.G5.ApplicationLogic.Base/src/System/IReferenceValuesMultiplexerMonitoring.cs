using Ixmeto.Common.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides unexposed monitoring value items for reference feature multiplexer parameters.
  /// </summary>
  public interface IReferenceValuesMultiplexerMonitoring
  {
    #region ActiveSources
    /// <summary>
    /// Gets the voltage minimum source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageMinSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the voltage set source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the voltage maximum source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageMaxSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current minimum source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentMinSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current set source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current maximum source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentMaxSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power minimum source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerMinSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power set source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power maximum source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerMaxSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal resistance set source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalResistanceSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal conductance set source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalConductanceSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the load resistance set source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetLoadResistanceSetSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the controller mode source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetControllerModeSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the equipment unter test control mode source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetEquipmentUnderTestControlModeSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region Modulation
    /// <summary>
    /// Gets the voltage reference modulation source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current reference modulation source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power reference modulation source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the load resistance reference modulation source value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetLoadResistanceReferenceModulationSourceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region Mode
    /// <summary>
    /// Gets the analog reference value multiplexer mode value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetAnalogReferenceValueMultiplexerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the digital reference value multiplexer mode value item. (SPS Off-Line)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetDigitalReferenceValueMultiplexerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion
  }
}
