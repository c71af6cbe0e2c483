using Ixmeto.Common.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides unexposed monitoring value items for reference feature parameters.
  /// </summary>
  public interface IReferenceValuesMonitoring
  {
    /// <summary>
    /// Gets the voltage minimum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the voltage reference monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the voltage maximum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current minimum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current reference monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current maximum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power minimum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power reference monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power maximum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal resistance minimum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalResistanceMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal resistance reference monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalResistanceSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal resistance maximum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalResistanceMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the controller mode monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetControllerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the voltage slope monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current slope monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power slope monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the quadrant mode monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetQuadrantModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the voltage slope enable monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetVoltageSlopeEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the current slope enable monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetCurrentSlopeEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the power slope enable monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetPowerSlopeEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the EUT control mode monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetEquipmentUnderTestControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the load resistance minimum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetLoadResistanceMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the load resistance reference monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetLoadResistanceSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the load resistance maximum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetLoadResistanceMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal conductance minimum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalConductanceMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal conductance reference monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalConductanceSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the internal conductance maximum monitoring value item. (Multiplexer Driver)
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetInternalConductanceMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    #region RMD
    /// <summary>
    /// Gets the standard controller mode monitoring value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetStandardControllerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the standard voltage monitoring value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetStandardVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the standard current monitoring value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetStandardCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the standard power monitoring value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetStandardPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the standard load resistance monitoring value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetStandardLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion
  }
}
