using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Exposes the AC input frequency limits and the power-limit system synchronisation flag of the
/// local board. The frequency limits are read-only here.
/// </summary>
public sealed class PfcConfiguration : DataMonitoring, IPfcConfigurationMonitoring, IPfcConfiguration
{
  #region Constructors

  private PfcConfiguration(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
    ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
    : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
  {
    // The init result is ignored. A failure leaves all object items null.
    InitObjectItems();
  }

  /// <summary>
  /// The system argument is not used. The instance always targets the local device and board IDs.
  /// </summary>
  public PfcConfiguration(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
    ITopConIo topConIo, ISystem system)
    : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId,
      TopCon5Io.LocalBoardId)
  {
  }

  #endregion

  #region IPfcConfiguration

  /// <summary>
  ///   Get the minimum AC input frequency for operation
  /// </summary>
  public float GetMinimumAcInputFrequency(byte callerId)
  {
    float minimumAcFrequency = 0;
    ReadValue(_minimumAcFrequencyObjectItem, ref minimumAcFrequency, callerId);
    return minimumAcFrequency;
  }

  /// <summary>
  ///   Get the nominal AC input frequency for operation
  /// </summary>
  public float GetNominalAcInputFrequency(byte callerId)
  {
    float nominalAcFrequency = 0;
    ReadValue(_nominalAcFrequencyObjectItem, ref nominalAcFrequency, callerId);
    return nominalAcFrequency;
  }

  /// <summary>
  ///   Get the maximum AC input frequency for operation
  /// </summary>
  public float GetMaximumAcInputFrequency(byte callerId)
  {
    float maximumAcFrequency = 0;
    ReadValue(_maximumAcFrequencyObjectItem, ref maximumAcFrequency, callerId);
    return maximumAcFrequency;
  }

  /// <summary>
  ///   Query whether the PowerLimitSystemSynchronization is enabled.
  ///   Synchronization is active, if value = 1, deactive, if value = 0.
  /// </summary>
  /// <returns> true if PowerLimitSystemSynchronization is enabled </returns>
  public bool IsPowerLimitSystemSynchronizationEnabled(byte callerId)
  {
    ushort isPowerLimitSystemSynchronizationEnabled = 0;
    ReadValue(_powerLimitSystemSynchronizationObjectItem, ref isPowerLimitSystemSynchronizationEnabled, callerId);
    // Only exactly 1 counts as enabled. Any other non-zero value reads as disabled, unlike the
    // non-zero checks in OutputMeasurement.
    return isPowerLimitSystemSynchronizationEnabled == 1;
  }

  /// <summary>
  ///   Enable the PowerLimitSystemSynchronization.
  /// </summary>
  public bool EnablePowerLimitSystemSynchronization(byte callerId)
  {
    return EnablePowerLimitSystemSynchronization(true, callerId);
  }

  /// <summary>
  ///   Disable the PowerLimitSystemSynchronization.
  /// </summary>
  public bool DisablePowerLimitSystemSynchronization(byte callerId)
  {
    return EnablePowerLimitSystemSynchronization(false, callerId);
  }

  #endregion

  #region IPfcConfigurationMonitoring

  /// <summary>
  ///   Returns the actual minimum AC input frequency in Value Item format.
  ///   This can be used for monitoring the actual value e.g. in a UI.
  /// </summary>
  public ValueItem GetMinimumAcInputFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
  {
    return GetValueItem(_minimumAcFrequencyObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Returns the actual nominal AC input frequency in Value Item format.
  ///   This can be used for monitoring the actual value e.g. in a UI.
  /// </summary>
  public ValueItem GetNominalAcInputFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
  {
    return GetValueItem(_nominalAcFrequencyObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Returns the actual maximum AC input frequency in Value Item format.
  ///   This can be used for monitoring the actual value e.g. in a UI.
  /// </summary>
  public ValueItem GetMaximumAcInputFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
  {
    return GetValueItem(_maximumAcFrequencyObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Returns the actual PowerLimitSystemSynchronization state in Value Item format.
  ///   This can be used for monitoring the actual value e.g. in a UI.
  /// </summary>
  public ValueItem GetPowerLimitSystemSynchronizationValueItem(IoItemUpdateFrequencyT updateFrequency,
    byte callerId = 0)
  {
    return GetValueItem(_powerLimitSystemSynchronizationObjectItem, updateFrequency, callerId);
  }

  #endregion

  #region Private Functions

  /// <summary>
  /// Clears all items first, so a repeated init never mixes old and new items. On an
  /// ArgumentException or ValueItemException, it clears again and returns false.
  /// </summary>
  public override bool InitObjectItems()
  {
    const EFunctionsGroups pfcConfiguration = EFunctionsGroups.PfcConfiguration;
    DeviceObjectItemRepository deviceObjectItemRepository =
      DeviceObjectItemRepository.Instance;

    Exception errorResult = null;

    try
    {
      ResetObjectItems();

      _minimumAcFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        pfcConfiguration, EFunctionObject.MinimumAcFrequency);

      _nominalAcFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        pfcConfiguration, EFunctionObject.NominalAcFrequency);

      _maximumAcFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        pfcConfiguration, EFunctionObject.MaximumAcFrequency);

      _powerLimitSystemSynchronizationObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        pfcConfiguration, EFunctionObject.PowerLimitSystemSynchronization);
    }
    catch (ArgumentException exc)
    {
      errorResult = exc;
    }
    catch (ValueItemException valueItemException)
    {
      errorResult = valueItemException;
    }

    if (errorResult != null)
    {
      ResetObjectItems();
      return false;
    }

    return true;
  }

  public override void ResetObjectItems()
  {
    _minimumAcFrequencyObjectItem = null;
    _nominalAcFrequencyObjectItem = null;
    _maximumAcFrequencyObjectItem = null;
    _powerLimitSystemSynchronizationObjectItem = null;
  }

  private bool EnablePowerLimitSystemSynchronization(bool enable, byte callerId)
  {
    // Writes 1 or 0, which matches the check for exactly 1 in the getter.
    var value = (ushort)(enable ? 1 : 0);

    WriteValue(_powerLimitSystemSynchronizationObjectItem, value, callerId);

    return true;
  }

  #endregion

  #region Private Data

  private IDeviceObjectItem _minimumAcFrequencyObjectItem;
  private IDeviceObjectItem _nominalAcFrequencyObjectItem;
  private IDeviceObjectItem _maximumAcFrequencyObjectItem;
  private IDeviceObjectItem _powerLimitSystemSynchronizationObjectItem;

  #endregion
}
