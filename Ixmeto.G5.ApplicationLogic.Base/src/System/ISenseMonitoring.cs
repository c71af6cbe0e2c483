using Ixmeto.Common.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
  /// <summary>
  /// This class provides unexposed monitoring value items for system sense feature parameters.
  /// </summary>
  public interface ISenseMonitoring
  {
    #region VoltageSensing
    /// <summary>
    /// Gets the voltage sensing enable value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetEnableVoltageSensingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region VoltageAdjustment
    /// <summary>
    /// Gets the sense voltage adjustment maximum value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSenseVoltageAdjustmentMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion

    #region VoltageDropCompensation
    /// <summary>
    /// Gets the sense voltage drop cut off frequency value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSenseVoltageDropCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the sense power drop cut off frequency value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSensePowerDropCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the filtered sense voltage drop value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetFilteredSenseVoltageDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the filtered sense power drop value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetFilteredSensePowerDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the sense voltage drop observation enable value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetEnableSenseVoltageDropObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the sense voltage drop observation level maximum value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSenseVoltageDropObservationLevelMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Gets the sense voltage drop observation delay maximum value item.
    /// </summary>
    /// <param name="updateFrequency">Update frequency of value item.</param>
    /// <param name="callerId">Caller to identify which one queried the information.</param>
    /// <returns>Value item.</returns>
    ValueItem GetSenseVoltageDropObservationDelayMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    #endregion
  }
}
