using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Exposes the output measurement settings of the local board as typed getters and setters and as
/// monitored value items. Every accessor goes through an object item resolved once in
/// InitObjectItems, so if resolution failed the item is null and the read or write receives null.
/// </summary>
public sealed class OutputMeasurement : DataMonitoring, IOutputMeasurement, IOutputMeasurementMonitoring
{
  #region Constructors

  /// <summary>
  /// The object items depend on the device type, so they are resolved here, after the base
  /// constructor has stored it.
  /// </summary>
  private OutputMeasurement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
    ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
    : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
  {
    // The result of InitObjectItems is ignored. A failed lookup only shows up later, as null
    // object items.
    InitObjectItems();
  }

  /// <summary>
  /// The system argument is not used. The instance always targets the local device and board IDs of
  /// TopCon5Io.
  /// </summary>
  public OutputMeasurement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
    ITopConIo topConIo, ISystem system)
    : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId,
      TopCon5Io.LocalBoardId)
  {
  }

  #endregion

  #region IOutputMeasurement

  /// <summary>
  ///   Enable the voltage on / current flow measurement when the DC output is off
  /// </summary>
  public bool EnableMeasurementAtVoltageOff(byte callerId)
  {
    // The device stores this setting as a "disconnect" flag, which is the inverse of enable. The
    // private overload does the inversion.
    return EnableMeasurementAtVoltageOff(true, callerId);
  }

  /// <summary>
  ///   Disable the voltage on / current flow measurement when the DC output is off
  /// </summary>
  public bool DisableMeasurementAtVoltageOff(byte callerId)
  {
    return EnableMeasurementAtVoltageOff(false, callerId);
  }

  /// <summary>
  ///   Get whether the voltage on / current flow measurement is enabled when the DC output is off
  /// </summary>
  public bool IsMeasurementAtVoltageOffEnabled(byte callerId)
  {
    // If the read leaves the variable untouched, the zero start value reports the measurement as
    // enabled.
    ushort relaySwitchOnTime = 0;
    ReadValue(_disconnectMeasurementAtVoltageOffObjectItem, ref relaySwitchOnTime, callerId);
    // The stored value is a disconnect flag, so zero means the measurement stays active while the
    // output is off.
    return relaySwitchOnTime == 0;
  }

  /// <summary>
  ///   Get the configured relay switch on (15 ... 900ms allowed, 0 will default to 60 ms)
  /// </summary>
  public ushort GetRelaySwitchOnTime(byte callerId)
  {
    ushort relaySwitchOnTime = 0;
    // The value is returned as stored. A stored 0 is passed through and is not replaced by the 60
    // ms default mentioned above.
    ReadValue(_relaySwitchOnTimeObjectItem, ref relaySwitchOnTime, callerId);
    return relaySwitchOnTime;
  }

  /// <summary>
  ///   Set the relay switch on time (15 ... 900ms allowed, 0 will default to 60 ms)
  /// </summary>
  public bool SetRelaySwitchOnTime(ushort switchOnTime, byte callerId)
  {
    // The 15 to 900 ms range is not checked here. The value is written as given, and the method
    // always returns true whatever the write outcome.
    WriteValue(_relaySwitchOnTimeObjectItem, switchOnTime, callerId);

    return true;
  }

  /// <summary>
  ///   Get the maximum voltage offset error after calibration.
  /// </summary>
  public float GetMaximumVoltageOffsetError(byte callerId)
  {
    float limit = 0;
    ReadValue(_maxVoltageOffsetErrorObjectItem, ref limit, callerId);
    return limit;
  }

  /// <summary>
  ///   Set the maximum voltage offset error [mV]
  /// </summary>
  public bool SetMaximumVoltageOffsetError(float offsetError, byte callerId)
  {
    // Written unchanged and without range checking. The return value is always true.
    WriteValue(_maxVoltageOffsetErrorObjectItem, offsetError, callerId);

    return true;
  }

  /// <summary>
  ///   Get the maximum current offset error after calibration.
  /// </summary>
  public float GetMaximumCurrentOffsetError(byte callerId)
  {
    float limit = 0;
    ReadValue(_maxCurrentOffsetErrorObjectItem, ref limit, callerId);
    return limit;
  }

  /// <summary>
  ///   Set the maximum current offset error [mA]
  /// </summary>
  public bool SetMaximumCurrentOffsetError(float offsetError, byte callerId)
  {
    WriteValue(_maxCurrentOffsetErrorObjectItem, offsetError, callerId);

    return true;
  }

  /// <summary>
  ///   Get whether the measurement device is connected properly.
  /// </summary>
  public bool IsMeasurementActive(byte callerId)
  {
    ushort isDisconnected = 0;
    ReadValue(_measurementDisconnectedObjectItem, ref isDisconnected, callerId);
    // A failed read that leaves the zero start value also reports the measurement as active.
    return isDisconnected == 0;
  }

  /// <summary>
  ///   Enable the current high gain
  /// </summary>
  public bool EnableCurrentHighGain(byte callerId)
  {
    return EnableCurrentHighGain(true, callerId);
  }

  /// <summary>
  ///   Disable the current high gain
  /// </summary>
  public bool DisableCurrentHighGain(byte callerId)
  {
    return EnableCurrentHighGain(false, callerId);
  }

  /// <summary>
  ///   Get whether the current high gain is enabled.
  /// </summary>
  public bool IsCurrentHighGainEnabled(byte callerId)
  {
    ushort isCurrentHighGainEnabled = 0;
    ReadValue(_enableCurrentHighGainObjectItem, ref isCurrentHighGainEnabled, callerId);
    // Any non-zero value counts as enabled, not only 1.
    return isCurrentHighGainEnabled != 0;
  }

  /// <summary>
  ///   Get the lower limit of the current high gain in A
  /// </summary>
  public float GetCurrentHighGainLowerLimit(byte callerId)
  {
    float limit = 0;
    ReadValue(_currentHigGainLowerLimitObjectItem, ref limit, callerId);
    return limit;
  }

  /// <summary>
  ///   Set the lower limit of the current high gain in A
  /// </summary>
  public bool SetCurrentHighGainLowerLimit(float limit, byte callerId)
  {
    // The lower and upper limits are written independently. Nothing here checks that the lower
    // limit stays below the upper limit.
    WriteValue(_currentHigGainLowerLimitObjectItem, limit, callerId);

    return true;
  }

  /// <summary>
  ///   Get the upper limit of the current high gain in A
  /// </summary>
  public float GetCurrentHighGainUpperLimit(byte callerId)
  {
    float limit = 0;
    ReadValue(_currentHigGainUpperLimitObjectItem, ref limit, callerId);
    return limit;
  }

  /// <summary>
  ///   Set the upper limit of the current high gain in A
  /// </summary>
  public bool SetCurrentHighGainUpperLimit(float limit, byte callerId)
  {
    WriteValue(_currentHigGainUpperLimitObjectItem, limit, callerId);

    return true;
  }

  /// <summary>
  ///   Enable the temperature compensation for the measurement shunt
  /// </summary>
  public bool EnableShuntTemperatureCompensation(byte callerId)
  {
    return EnableShuntTemperatureCompensation(true, callerId);
  }

  /// <summary>
  ///   Disable the temperature compensation for the measurement shunt
  /// </summary>
  public bool DisableShuntTemperatureCompensation(byte callerId)
  {
    return EnableShuntTemperatureCompensation(false, callerId);
  }

  /// <summary>
  ///   Get whether the temperature compensation for the measurement shunt is enabled.
  /// </summary>
  public bool IsShuntTemperatureCompensationEnabled(byte callerId)
  {
    ushort isShuntTemperatureCompensationEnabled = 0;
    ReadValue(_shuntTemperatureCompensationEnable, ref isShuntTemperatureCompensationEnabled, callerId);
    // Any non-zero value counts as enabled.
    return isShuntTemperatureCompensationEnabled != 0;
  }

  /// <summary>
  ///   Get the temperature coefficient of the shunt in [ppM/°C]
  /// </summary>
  public float GetShuntTemperatureCoefficient(byte callerId)
  {
    float shuntTemperatureCoefficient = 0;
    ReadValue(_shuntTemperatureCoefficient, ref shuntTemperatureCoefficient, callerId);
    return shuntTemperatureCoefficient;
  }

  /// <summary>
  ///   Set the temperature coefficient of the shunt in [ppM/°C]
  /// </summary>
  public bool SetShuntTemperatureCoefficient(float coefficient, byte callerId)
  {
    WriteValue(_shuntTemperatureCoefficient, coefficient, callerId);

    return true;
  }

  /// <summary>
  ///   Get the nominal temperature of the shunt in °C
  /// </summary>
  public float GetShuntNominalTemperature(byte callerId)
  {
    float shuntNominalTemperature = 0;
    ReadValue(_shuntNominalTemperature, ref shuntNominalTemperature, callerId);
    return shuntNominalTemperature;
  }

  /// <summary>
  ///   Set the nominal temperature of the shunt in °C
  /// </summary>
  public bool SetShuntNominalTemperature(float nominalTemperature, byte callerId)
  {
    WriteValue(_shuntNominalTemperature, nominalTemperature, callerId);

    return true;
  }

  /// <summary>
  ///   Get the gain correction factor of the shunt in [ppM] (de)
  /// </summary>
  public float GetShuntGainCorrectionFactor(byte callerId)
  {
    float shuntGainCorrectionFactor = 0;
    ReadValue(_shuntGainCorrectionFactor, ref shuntGainCorrectionFactor, callerId);
    // Read-only in this class. No setter is provided for the gain correction factor.
    return shuntGainCorrectionFactor;
  }


  /// <summary>
  ///   Get the thermal resistance of the shunt in [°C/W]
  /// </summary>
  public float GetShuntToNtcThermalResistance(byte callerId = 0)
  {
    float thermalResistance = 0;
    ReadValue(_shuntToNtcThermalResistanceObjectItem, ref thermalResistance, callerId);

    return thermalResistance;
  }


  /// <summary>
  /// Reads one of the three compensation parameters selected by enum. An enum value outside A, B
  /// and C resolves to a null object item.
  /// </summary>
  public float GetShuntTemperatureCompensationParameter(ShuntTemperatureCompensationParameter parameter,
    byte callerId = 0)
  {
    var objectItem = GetShuntTemperatureCompensationParameterObjectItem(parameter);

    float value = 0;
    ReadValue(objectItem, ref value, callerId);

    return value;
  }

  /// <summary>
  /// Writes the selected compensation parameter. The return value is true even when the parameter
  /// maps to no object item.
  /// </summary>
  public bool SetShuntTemperatureCompensationParameter(ShuntTemperatureCompensationParameter parameter, float value,
    byte callerId = 0)
  {
    var objectItem = GetShuntTemperatureCompensationParameterObjectItem(parameter);

    WriteValue(objectItem, value, callerId);

    return true;
  }


  /// <summary>
  ///   Get the maximum DCDC voltage relative offset error after calibration.
  /// </summary>
  public float GetMaximumDcDcVoltageRelativeOffsetError(byte callerId)
  {
    float maximumDcDcVoltageRelativeOffsetError = 0;
    ReadValue(_maxDcDcVoltageRelativeOffsetError, ref maximumDcDcVoltageRelativeOffsetError, callerId);
    return maximumDcDcVoltageRelativeOffsetError;
  }

  /// <summary>
  ///   Set the maximum DCDC voltage relative offset error after calibration.
  /// </summary>
  public bool SetMaximumDcDcVoltageRelativeOffsetError(float value, byte callerId)
  {
    WriteValue(_maxDcDcVoltageRelativeOffsetError, value, callerId);

    return true;
  }

  /// <summary>
  ///   Get the maximum DCDC current relative offset error after calibration.
  /// </summary>
  public float GetMaximumDcDcCurrentRelativeOffsetError(byte callerId)
  {
    float maximumDcDcCurrentRelativeOffsetError = 0;
    ReadValue(_maxDcDcCurrentRelativeOffsetError, ref maximumDcDcCurrentRelativeOffsetError, callerId);
    return maximumDcDcCurrentRelativeOffsetError;
  }

  /// <summary>
  ///   Set the maximum DCDC current relative offset error after calibration.
  /// </summary>
  public bool SetMaximumDcDcCurrentRelativeOffsetError(float value, byte callerId)
  {
    WriteValue(_maxDcDcCurrentRelativeOffsetError, value, callerId);

    return true;
  }


  /// <summary>
  ///   Enable Sensor Fusion
  /// </summary>
  public bool EnableSensorFusion(byte callerId)
  {
    return EnableSensorFusion(true, callerId);
  }

  /// <summary>
  ///   Disable Sensor Fusion
  /// </summary>
  public bool DisableSensorFusion(byte callerId)
  {
    return EnableSensorFusion(false, callerId);
  }

  /// <summary>
  ///   Get whether Sensor Fusion is enabled.
  /// </summary>
  public bool IsSensorFusionEnabled(byte callerId)
  {
    ushort isSensorFusionEnabled = 0;
    ReadValue(_sensorFusionEnableObjectItem, ref isSensorFusionEnabled, callerId);
    // Any non-zero value counts as enabled.
    return isSensorFusionEnabled != 0;
  }

  /// <summary>
  ///   Get the Sensor Fusion Cut Off Frequency of the compensation filter in [Hz]
  /// </summary>
  public float GetSensorFusionCutOffFrequency(byte callerId)
  {
    float sensorFusionCutOffFrequency = 0;
    ReadValue(_sensorFusionCutOffFrequencyObjectItem, ref sensorFusionCutOffFrequency, callerId);
    return sensorFusionCutOffFrequency;
  }

  /// <summary>
  ///   Set the Sensor Fusion Cut Of Frequency of the compensation filter in [Hz] 
  /// </summary>
  public bool SetSensorFusionCutOffFrequency(float value, byte callerId)
  {
    WriteValue(_sensorFusionCutOffFrequencyObjectItem, value, callerId);

    return true;
  }

  #endregion

  #region IOutputMeasurementMonitoring

  /// <summary>
  ///   Gets the Value Item of the DisableMeasurementAtVoltageOff setting.
  /// </summary>
  public ValueItem GetDisableMeasurementAtVoltageOffValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    // The value item reflects the raw disconnect flag, so 1 means the measurement is disabled, not
    // enabled.
    return GetValueItem(_disconnectMeasurementAtVoltageOffObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the RelaySwitchOnTime setting.
  /// </summary>
  public ValueItem GetRelaySwitchOnTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_relaySwitchOnTimeObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the MaximumVoltageOffsetError setting.
  /// </summary>
  public ValueItem GetMaximumVoltageOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_maxVoltageOffsetErrorObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the MaximumCurrentOffsetError setting.
  /// </summary>
  public ValueItem GetMaximumCurrentOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_maxCurrentOffsetErrorObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the IsMeasurementActive setting.
  /// </summary>
  public ValueItem GetIsMeasurementActiveValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    // The value item carries the raw "disconnected" flag, so 0 means active. This is the inverse
    // of IsMeasurementActive.
    return GetValueItem(_measurementDisconnectedObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the CurrentHighGain enable setting.
  /// </summary>
  public ValueItem GetEnableCurrentHighGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_enableCurrentHighGainObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the CurrentHighGainLowerLimit setting.
  /// </summary>
  public ValueItem GetCurrentHighGainLowerLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_currentHigGainLowerLimitObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the CurrentHighGainUpperLimit setting.
  /// </summary>
  public ValueItem GetCurrentHighGainUpperLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_currentHigGainUpperLimitObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the ShuntTemperatureCompensation enable setting.
  /// </summary>
  public ValueItem GetEnableShuntTemperatureCompensationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_shuntTemperatureCompensationEnable, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the ShuntTemperatureCoefficient setting.
  /// </summary>
  public ValueItem GetShuntTemperatureCoefficientValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_shuntTemperatureCoefficient, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the ShuntNominalTemperature setting.
  /// </summary>
  public ValueItem GetShuntNominalTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_shuntNominalTemperature, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the ShuntGainCorrectionFactor setting.
  /// </summary>
  public ValueItem GetShuntGainCorrectionFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_shuntGainCorrectionFactor, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the ShuntToNtcThermalResistance setting.
  /// </summary>
  public ValueItem GetShuntToNtcThermalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_shuntToNtcThermalResistanceObjectItem, updateFrequency, callerId);
  }


  public ValueItem GetShuntTemperatureCompensationParameterValueItem(ShuntTemperatureCompensationParameter parameter,
    IoItemUpdateFrequencyT updateFrequency,
    byte callerId)
  {
    var objectItem = GetShuntTemperatureCompensationParameterObjectItem(parameter);
    return GetValueItem(objectItem, updateFrequency, callerId);
  }


  /// <summary>
  ///   Gets the Value Item of the MaximumDcDcVoltageRelativeOffsetError setting.
  /// </summary>
  public ValueItem GetMaximumDcDcVoltageRelativeOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency,
    byte callerId)
  {
    return GetValueItem(_maxDcDcVoltageRelativeOffsetError, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the MaximumDcDcCurrentRelativeOffsetError setting.
  /// </summary>
  public ValueItem GetMaximumDcDcCurrentRelativeOffsetErrorValueItem(IoItemUpdateFrequencyT updateFrequency,
    byte callerId)
  {
    return GetValueItem(_maxDcDcCurrentRelativeOffsetError, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the SensorFusion enable setting.
  /// </summary>
  public ValueItem GetEnableSensorFusionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_sensorFusionEnableObjectItem, updateFrequency, callerId);
  }

  /// <summary>
  ///   Gets the Value Item of the SensorFusionCutOffFrequency setting.
  /// </summary>
  public ValueItem GetSensorFusionCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
  {
    return GetValueItem(_sensorFusionCutOffFrequencyObjectItem, updateFrequency, callerId);
  }

  #endregion

  #region Private Functions

  /// <summary>
  /// Resolves every object item for this device type from the shared repository. On an
  /// ArgumentException or ValueItemException, all items are cleared and false is returned, so none
  /// are left half-initialised. Other exception types propagate.
  /// </summary>
  public override bool InitObjectItems()
  {
    const EFunctionsGroups outputMeasurement = EFunctionsGroups.OutputMeasurement;

    DeviceObjectItemRepository deviceObjectItemRepository =
      DeviceObjectItemRepository.Instance;

    Exception errorResult = null;

    try
    {
      // Each lookup depends on the DeviceType set by the base constructor. The first lookup that
      // fails aborts the rest.
      _disconnectMeasurementAtVoltageOffObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.DisconnectMeasurementAtVoltageOff);

      _relaySwitchOnTimeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.RelaySwitchOnTime);

      _maxVoltageOffsetErrorObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.MaximumVoltageOffsetError);

      _maxCurrentOffsetErrorObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.MaximumCurrentOffsetError);

      _measurementDisconnectedObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.MeasurementDisconnected);

      _enableCurrentHighGainObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.EnableCurrentHighGain);

      _currentHigGainLowerLimitObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.CurrentHigGainLowerLimit);

      _currentHigGainUpperLimitObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.CurrentHigGainUpperLimit);

      _shuntTemperatureCompensationEnable = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.ShuntTemperatureCompensationEnable);

      _shuntTemperatureCoefficient = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.ShuntTemperatureCoefficient);

      _shuntNominalTemperature = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.ShuntNominalTemperature);

      _shuntGainCorrectionFactor = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.ShuntGainCorrectionFactor);

      _shuntToNtcThermalResistanceObjectItem =
        deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, outputMeasurement,
          EFunctionObject.ShuntToNtcThermalResistance);

      _temperatureCompensationParameterAObjectItem =
        deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, outputMeasurement,
          EFunctionObject.ShuntTemperatureCompensationParameterA);

      _temperatureCompensationParameterBObjectItem =
        deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, outputMeasurement,
          EFunctionObject.ShuntTemperatureCompensationParameterB);

      _temperatureCompensationParameterCObjectItem =
        deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, outputMeasurement,
          EFunctionObject.ShuntTemperatureCompensationParameterC);

      _maxDcDcVoltageRelativeOffsetError =
        deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, outputMeasurement,
          EFunctionObject.MaximumDcDcVoltageRelativeOffsetError);

      _maxDcDcCurrentRelativeOffsetError =
        deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, outputMeasurement,
          EFunctionObject.MaximumDcDcCurrentRelativeOffsetError);

      _sensorFusionEnableObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.EnableSensorFusion);

      _sensorFusionCutOffFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
        outputMeasurement, EFunctionObject.SensorFusionCutOffFrequency);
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
      // Clears the items that had already been assigned before the failure, so that no partial set
      // stays in use.
      ResetObjectItems();
      return false;
    }

    return true;
  }

  public override void ResetObjectItems()
  {
    _disconnectMeasurementAtVoltageOffObjectItem = null;
    _relaySwitchOnTimeObjectItem = null;
    _maxVoltageOffsetErrorObjectItem = null;
    _maxCurrentOffsetErrorObjectItem = null;
    _measurementDisconnectedObjectItem = null;
    _enableCurrentHighGainObjectItem = null;
    _currentHigGainLowerLimitObjectItem = null;
    _currentHigGainUpperLimitObjectItem = null;
    _shuntTemperatureCompensationEnable = null;
    _shuntTemperatureCoefficient = null;
    _shuntNominalTemperature = null;
    _shuntGainCorrectionFactor = null;
    _shuntToNtcThermalResistanceObjectItem = null;
    _temperatureCompensationParameterAObjectItem = null;
    _temperatureCompensationParameterBObjectItem = null;
    _temperatureCompensationParameterCObjectItem = null;
    _maxDcDcVoltageRelativeOffsetError = null;
    _maxDcDcCurrentRelativeOffsetError = null;
    _sensorFusionEnableObjectItem = null;
    _sensorFusionCutOffFrequencyObjectItem = null;
  }

  /// <summary>
  /// Inverts the flag: enable writes 0 and disable writes 1, because the device item means
  /// "disconnect at voltage off".
  /// </summary>
  private bool EnableMeasurementAtVoltageOff(bool enable, byte callerId)
  {
    var disable = (ushort)(enable ? 0 : 1);

    WriteValue(_disconnectMeasurementAtVoltageOffObjectItem, disable, callerId);

    return true;
  }

  private bool EnableCurrentHighGain(bool enable, byte callerId)
  {
    var value = (ushort)(enable ? 1 : 0);

    WriteValue(_enableCurrentHighGainObjectItem, value, callerId);

    return true;
  }

  private bool EnableShuntTemperatureCompensation(bool enable, byte callerId)
  {
    var value = (ushort)(enable ? 1 : 0);

    WriteValue(_shuntTemperatureCompensationEnable, value, callerId);

    return true;
  }


  /// <summary>
  /// Maps a compensation parameter to its object item. Values not listed in the switch yield null
  /// rather than throwing.
  /// </summary>
  private IDeviceObjectItem GetShuntTemperatureCompensationParameterObjectItem(
    ShuntTemperatureCompensationParameter parameter)
  {
    IDeviceObjectItem objectItem = null;

    switch (parameter)
    {
      case ShuntTemperatureCompensationParameter.ParameterA:
        objectItem = _temperatureCompensationParameterAObjectItem;
        break;
      case ShuntTemperatureCompensationParameter.ParameterB:
        objectItem = _temperatureCompensationParameterBObjectItem;
        break;
      case ShuntTemperatureCompensationParameter.ParameterC:
        objectItem = _temperatureCompensationParameterCObjectItem;
        break;
    }

    return objectItem;
  }


  private bool EnableSensorFusion(bool enable, byte callerId)
  {
    var value = (ushort)(enable ? 1 : 0);

    WriteValue(_sensorFusionEnableObjectItem, value, callerId);

    return true;
  }

  #endregion

  #region Private Data

  private IDeviceObjectItem _disconnectMeasurementAtVoltageOffObjectItem;

  private IDeviceObjectItem _relaySwitchOnTimeObjectItem;
  private IDeviceObjectItem _maxVoltageOffsetErrorObjectItem;
  private IDeviceObjectItem _maxCurrentOffsetErrorObjectItem;
  private IDeviceObjectItem _measurementDisconnectedObjectItem;
  private IDeviceObjectItem _enableCurrentHighGainObjectItem;
  private IDeviceObjectItem _currentHigGainLowerLimitObjectItem;
  private IDeviceObjectItem _currentHigGainUpperLimitObjectItem;
  private IDeviceObjectItem _shuntTemperatureCompensationEnable;
  private IDeviceObjectItem _shuntTemperatureCoefficient;
  private IDeviceObjectItem _shuntNominalTemperature;
  private IDeviceObjectItem _shuntGainCorrectionFactor;
  private IDeviceObjectItem _shuntToNtcThermalResistanceObjectItem;

  private IDeviceObjectItem _temperatureCompensationParameterAObjectItem;
  private IDeviceObjectItem _temperatureCompensationParameterBObjectItem;
  private IDeviceObjectItem _temperatureCompensationParameterCObjectItem;

  private IDeviceObjectItem _maxDcDcVoltageRelativeOffsetError;
  private IDeviceObjectItem _maxDcDcCurrentRelativeOffsetError;
  private IDeviceObjectItem _sensorFusionEnableObjectItem;
  private IDeviceObjectItem _sensorFusionCutOffFrequencyObjectItem;

  #endregion
}
