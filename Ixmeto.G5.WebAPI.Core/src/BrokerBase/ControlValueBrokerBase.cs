using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using static Ixmeto.G5.WebAPI.Core.Models.ControlModel;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
  /// <summary>
  /// Abstract Control Broker Base
  /// </summary>
  public abstract class ControlValueBrokerBase : ValueProviderBase, IControlValueBroker
  {
    /// <summary>
    /// Logs go to the "Control" channel, so these entries can be filtered apart from the other
    /// brokers.
    /// </summary>
    protected readonly ILogging Log = new LoggingProvider().GetLogger("Control");

    #region Properties
    /// <summary>
    /// Gets the control model containing all required information
    /// </summary>
    protected ControlModel Model { get; }

    /// <summary>
    /// Gets the Sensing Value Provider
    /// </summary>
    private IConfigSensingValueBroker SensingBroker { get; }

    /// <summary>
    /// Gets the function generator Value Provider
    /// </summary>
    private IFuncGenValueBroker FuncGenBroker { get; }
    #endregion // Properties

    /// <summary>
    /// Constructor ControlValueBrokerBase
    /// </summary>
    /// <param name="valPropagator">The global control value propagator</param>
    /// <param name="connectionMgr">The global TopCon connection manager</param>
    /// <param name="sensingBroker">Sensing Value Broker</param>
    /// <param name="funcGenBroker">Function generator Value Broker</param>
    /// <param name="settings">The settings instance</param>
    protected ControlValueBrokerBase(IControlValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IConfigSensingValueBroker sensingBroker, IFuncGenValueBroker funcGenBroker, IWebApiSettings settings)
      : base(valPropagator, connectionMgr, settings)
    {
      // This name identifies the provider to the base class.
      ProviderName = "ControlValueBrokerBase";
      // The one model instance is created here and reused on every read cycle. It is never
      // replaced, so anything holding StreamObject sees the same object updated in place.
      Model = new ControlModel();
      SensingBroker = sensingBroker;
      FuncGenBroker = funcGenBroker;
    }

    #region Base Overrides
    /// <summary>
    /// Read Control Values from TopCon
    /// </summary>
    /// <returns>True if successful, false otherwise</returns>
    protected override bool ReadValues()
    {
      // This starts true and is only ever cleared. One failed read anywhere makes the whole cycle
      // report false, while the other values still update.
      bool dataValid = true;

      // When no device is connected, nothing is queried and the model falls back to its defaults
      // in the else branch.
      if (IsConnectedToTopConDevice())
      {
        // The raw tuple is kept, not only its value, because FormatActualValues later needs both
        // the success flag and the data.
        var resVoltage = GetActualVoltage();
        if (resVoltage.successful)
          Model.ActualVoltage = resVoltage.data;
        else
        {
          // On a failed read, the field is set to a fixed fallback instead of keeping last cycle's
          // value. Clients then never see stale data presented as current. The same pattern
          // repeats for every value below.
          Model.ActualVoltage = 0;
          dataValid = false;
        }

        // Each read is independent: a failure here does not skip the reads that follow.
        var resValue = GetVoltageLowerLimit();
        if (resValue.successful)
          Model.VoltageLowerLimit = resValue.data;
        else
        {
          Model.VoltageLowerLimit = 0;
          dataValid = false;
        }

        resValue = GetVoltageUpperLimit();
        if (resValue.successful)
          Model.VoltageUpperLimit = resValue.data;
        else
        {
          Model.VoltageUpperLimit = 0;
          dataValid = false;
        }

        resValue = GetActualReferenceVoltage();
        if (resValue.successful)
          Model.ReferenceVoltage = resValue.data;
        else
        {
          Model.ReferenceVoltage = 0;
          dataValid = false;
        }

        var resSource = GetReferenceVoltageSource();
        if (resSource.successful)
          Model.ReferenceVoltageSource = resSource.data;
        else
        {
          // Source fields have no zero value, so TalkInterface is used as the defined fallback.
          // Clients cannot tell this fallback from a real TalkInterface reading; only the return
          // value of ReadValues shows it.
          Model.ReferenceVoltageSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        resSource = GetVoltageMinimumSource();
        if (resSource.successful)
          Model.ReferenceVoltageMinimumSource = resSource.data;
        else
        {
          Model.ReferenceVoltageMinimumSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        resSource = GetVoltageMaximumSource();
        if (resSource.successful)
          Model.ReferenceVoltageMaximumSource = resSource.data;
        else
        {
          Model.ReferenceVoltageMaximumSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        // The sensing flag must be read before the sense voltage and sense power blocks below,
        // because both branch on Model.VoltageSensingActive.
        (bool successful, bool data) resFlag = SensingBroker.GetVoltageSenseActive();
        if (resFlag.successful)
          Model.VoltageSensingActive = resFlag.data;
        else
        {
          // A failed flag read leaves sensing off. The sense reads are then skipped, and their
          // values stay zero without clearing dataValid a second time.
          Model.VoltageSensingActive = false;
          dataValid = false;
        }

        resFlag = IsVoltageControlModulationEnabled();
        if (resFlag.successful)
          Model.VoltageControlModulationEnabled = resFlag.data;
        else
        {
          Model.VoltageControlModulationEnabled = false;
          dataValid = false;
        }

        (bool successful, float data) resSenseVoltage = (false, 0.0f);
        // Sense voltage is only queried while sensing is active. Otherwise resSenseVoltage keeps
        // its (false, 0.0f) default, and that default is what FormatActualSenseValues receives.
        if (Model.VoltageSensingActive)
        {
          resSenseVoltage = GetActualSenseVoltage();
          if (resSenseVoltage.successful)
            Model.ActualSenseVoltage = resSenseVoltage.data;
          else
          {
            Model.ActualSenseVoltage = 0;
            dataValid = false;
          }
        }
        else
          Model.ActualSenseVoltage = 0;

        // As with voltage, the raw tuple is kept for FormatActualValues.
        var resCurrent = GetActualCurrent();
        if (resCurrent.successful)
          Model.ActualCurrent = resCurrent.data;
        else
        {
          Model.ActualCurrent = 0;
          dataValid = false;
        }

        resValue = GetCurrentLowerLimit();
        if (resValue.successful)
          Model.CurrentLowerLimit = resValue.data;
        else
        {
          Model.CurrentLowerLimit = 0;
          dataValid = false;
        }

        resValue = GetCurrentUpperLimit();
        if (resValue.successful)
          Model.CurrentUpperLimit = resValue.data;
        else
        {
          Model.CurrentUpperLimit = 0;
          dataValid = false;
        }

        resValue = GetReferenceCurrent();
        if (resValue.successful)
          Model.ReferenceCurrent = resValue.data;
        else
        {
          Model.ReferenceCurrent = 0;
          dataValid = false;
        }

        resSource = GetReferenceCurrentSource();
        if (resSource.successful)
          Model.ReferenceCurrentSource = resSource.data;
        else
        {
          Model.ReferenceCurrentSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        resSource = GetCurrentMinimumSource();
        if (resSource.successful)
          Model.ReferenceCurrentMinimumSource = resSource.data;
        else
        {
          Model.ReferenceCurrentMinimumSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        resSource = GetCurrentMaximumSource();
        if (resSource.successful)
          Model.ReferenceCurrentMaximumSource = resSource.data;
        else
        {
          Model.ReferenceCurrentMaximumSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        resFlag = IsCurrentControlModulationEnabled();
        if (resFlag.successful)
          Model.CurrentControlModulationEnabled = resFlag.data;
        else
        {
          Model.CurrentControlModulationEnabled = false;
          dataValid = false;
        }

        // As with voltage, the raw tuple is kept for FormatActualValues.
        var resPower = GetActualPower();
        if (resPower.successful)
          Model.ActualPower = resPower.data;
        else
        {
          Model.ActualPower = 0.0f;
          dataValid = false;
        }

        resValue = GetPowerLowerLimit();
        if (resValue.successful)
          Model.PowerLowerLimit = resValue.data;
        else
        {
          Model.PowerLowerLimit = 0;
          dataValid = false;
        }

        resValue = GetPowerUpperLimit();
        if (resValue.successful)
          Model.PowerUpperLimit = resValue.data;
        else
        {
          Model.PowerUpperLimit = 0;
          dataValid = false;
        }

        resValue = GetReferencePower();
        if (resValue.successful)
          Model.ReferencePower = resValue.data;
        else
        {
          Model.ReferencePower = 0;
          dataValid = false;
        }

        resSource = GetReferencePowerSource();
        if (resSource.successful)
          Model.ReferencePowerSource = resSource.data;
        else
        {
          Model.ReferencePowerSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        resSource = GetPowerMinimumSource();
        if (resSource.successful)
          Model.ReferencePowerMinimumSource = resSource.data;
        else
        {
          Model.ReferencePowerMinimumSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        var resSourcePowerMax = GetPowerMaximumSource();
        if (resSourcePowerMax.successful)
          Model.ReferencePowerMaximumSource = resSourcePowerMax.data;
        else
        {
          Model.ReferencePowerMaximumSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        (bool successful, float data) resSensePower = (false, 0.0f);
        // This uses the voltage sensing flag, not a separate power flag. Sense power is only read
        // while voltage sensing is active, and otherwise passes the (false, 0.0f) default on.
        if (Model.VoltageSensingActive)
        {
          resSensePower = GetActualSensePower();
          if (resSensePower.successful)
            Model.ActualSensePower = resSensePower.data;
          else
          {
            Model.ActualSensePower = 0;
            dataValid = false;
          }
        }
        else
          Model.ActualSensePower = 0;

        resFlag = IsPowerControlModulationEnabled();
        if (resFlag.successful)
          Model.PowerControlModulationEnabled = resFlag.data;
        else
        {
          Model.PowerControlModulationEnabled = false;
          dataValid = false;
        }

        // As with voltage, the raw tuple is kept for FormatActualValues.
        var resLoadResistance = GetActualLoadResistance();
        if (resLoadResistance.successful)
          Model.ActualLoadResistance = resLoadResistance.data;
        else
        {
          Model.ActualLoadResistance = 0.0f;
          dataValid = false;
        }

        resValue = GetLoadResistanceLowerLimit();
        if (resValue.successful)
          Model.LoadResistanceLowerLimit = resValue.data;
        else
        {
          Model.LoadResistanceLowerLimit = 0;
          dataValid = false;
        }

        resValue = GetLoadResistanceUpperLimit();
        if (resValue.successful)
          Model.LoadResistanceUpperLimit = resValue.data;
        else
        {
          Model.LoadResistanceUpperLimit = 0;
          dataValid = false;
        }

        resValue = GetReferenceLoadResistance();
        if (resValue.successful)
          Model.ReferenceLoadResistance = resValue.data;
        else
        {
          Model.ReferenceLoadResistance = 0;
          dataValid = false;
        }

        resSource = GetReferenceLoadResistanceSource();
        if (resSource.successful)
          Model.ReferenceLoadResistanceSource = resSource.data;
        else
        {
          Model.ReferenceLoadResistanceSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        resFlag = IsLoadResistanceControlModulationEnabled();
        if (resFlag.successful)
          Model.LoadResistanceControlModulationEnabled = resFlag.data;
        else
        {
          Model.LoadResistanceControlModulationEnabled = false;
          dataValid = false;
        }

        // As with voltage, the raw tuple is kept for FormatActualValues.
        var resInternalResistance = GetInternalResistance();
        if (resInternalResistance.successful)
          Model.InternalResistance = resInternalResistance.data;
        else
        {
          Model.InternalResistance = 0.0f;
          dataValid = false;
        }

        resSource = GetInternalResistanceSource();
        if (resSource.successful)
          Model.InternalResistanceSource = resSource.data;
        else
        {
          Model.InternalResistanceSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        // As with voltage, the raw tuple is kept for FormatActualValues.
        var resInternalConductance = GetInternalConductance();
        if (resInternalConductance.successful)
          Model.InternalConductance = resInternalConductance.data;
        else
        {
          Model.InternalConductance = 0.0f;
          dataValid = false;
        }

        resSource = GetInternalConductanceSource();
        if (resSource.successful)
          Model.InternalConductanceSource = resSource.data;
        else
        {
          Model.InternalConductanceSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        // This must run after every actual value read above, since it receives their tuples.
        // Subclasses get the success flags too, so they can tell a failed read from a genuine
        // zero.
        FormatActualValues(resVoltage, resCurrent, resPower, resInternalResistance, resLoadResistance, resInternalConductance);
        // When sensing is off, both tuples arrive as (false, 0.0f). The formatter therefore sees
        // the same input as for a failed read.
        FormatActualSenseValues(resSenseVoltage, resSensePower);

        // The control mode is read after formatting, so FormatActualValues sees the control mode
        // stored by the previous cycle, not this one.
        var resControlMode = GetActualControlMode();
        if (resControlMode.successful)
          Model.ActControlMode = resControlMode.data;
        else
        {
          // Undefined marks the mode as unknown rather than picking a real mode.
          Model.ActControlMode = ControlMode.Undefined;
          dataValid = false;
        }

        resSource = GetControlModeSource();
        if (resSource.successful)
          Model.ControlModeSource = resSource.data;
        else
        {
          Model.ControlModeSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        var resControllerStatus = GetActControllerStatus();
        if (resControllerStatus.successful)
          Model.ActControllerStatus = resControllerStatus.data;
        else
        {
          // Off is used as the fallback status when the read fails.
          Model.ActControllerStatus = ControllerStatus.Off;
          dataValid = false;
        }

        resFlag = IsSenseVoltageLimitActive();
        if (resFlag.successful)
          Model.SenseVoltageLimitActive = resFlag.data;
        else
        {
          Model.SenseVoltageLimitActive = false;
          dataValid = false;
        }

        resFlag = IsSensePowerLimitActive();
        if (resFlag.successful)
          Model.SensePowerLimitActive = resFlag.data;
        else
        {
          Model.SensePowerLimitActive = false;
          dataValid = false;
        }

        var resEutControlMode = GetActualEutControlMode();
        if (resEutControlMode.successful)
          Model.EquipmentUnderTestControlMode = resEutControlMode.data;
        else
        {
          // Undefined marks the mode as unknown rather than picking a real mode.
          Model.EquipmentUnderTestControlMode = EutControlMode.Undefined;
          dataValid = false;
        }

        var resEutControlModeSource = GetEquipmentUnderTestControlModeSource();
        if (resEutControlModeSource.successful)
          Model.EquipmentUnderTestControlModeSource = resEutControlModeSource.data;
        else
        {
          Model.EquipmentUnderTestControlModeSource = ReferenceValueOrigin.TalkInterface; // workaround to something defined
          dataValid = false;
        }

        // Function generator state comes from a separate broker. Its failure still counts against
        // this cycle's dataValid.
        (bool successful, FuncGenModel.FuncGenState data) resFuncGenState = FuncGenBroker.GetFuncGenState();
        if (resFuncGenState.successful)
          Model.ActualFuncGenState = resFuncGenState.data;
        else
        {
          Model.ActualFuncGenState = FuncGenModel.FuncGenState.Unknown;
          dataValid = false;
        }

        (bool successful, FuncGenModel.FuncGenControlModeType data) resFuncGenControlMode = FuncGenBroker.GetFuncGenControlMode();
        if (resFuncGenControlMode.successful)
          Model.FuncGenControlMode = resFuncGenControlMode.data;
        else
        {
          Model.FuncGenControlMode = FuncGenModel.FuncGenControlModeType.Unknown;
          dataValid = false;
        }
      }
      else
      {
        // The not-connected case also reports false, so callers treat it like a failed read.
        dataValid = false;
        // All fields are reset to the model's defaults, so values from the last connected cycle
        // are not streamed.
        Model.SetDefaultValues();

        // This is logged at debug level only, because it repeats on every cycle while
        // disconnected.
        Log.LogDebug($"{nameof(ControlValueBrokerBase)}: Reading skipped - not connected.");
      }

      // The warning is only raised when the connection is up when this check runs. The
      // disconnected path already logged at debug level, so it does not also warn.
      if (dataValid)
      {
        Log.LogDebug($"{nameof(ControlValueBrokerBase)}: Reading Values o.k.");
      }
      else if (ConnectionManager.IsConnectedToTopConDevice())
      {
        Log.LogWarning($"{nameof(ControlValueBrokerBase)}: At least one Value failed to read.");
      }

      // The model is published on every cycle, including failed or disconnected ones. Clients then
      // receive the fallback or default values, and the return value is the only marker of
      // validity.
      StreamObject = Model;
      return dataValid;
    }

    /// <summary>
    /// Formats the actual values read from the external device and copies them to the model
    /// </summary>
    protected abstract void FormatActualValues((bool successful, float data) voltageRes, (bool successful, float data) currentRes, (bool successful, float data) powerRes, (bool successful, float data) intResistanceRes, (bool successful, float data) loadResistanceRes, (bool successful, float data) intConductanceRes);

    /// <summary>
    /// Formats the sense values read from the external device and copies them to the model
    /// </summary>
    protected abstract void FormatActualSenseValues((bool successful, float data) voltageRes, (bool successful, float data) powerRes);
    #endregion // Base Overrides

    #region Common functions to read values from TopCon
    /// <summary>
    /// Return the control actual voltage
    /// </summary>
    /// <returns>The control actual voltage</returns>
    public abstract (bool successful, float data) GetActualVoltage();

    /// <summary>
    /// Returns the actual sense voltage
    /// </summary>
    /// <returns>The actual sense voltage</returns>
    public abstract (bool successful, float data) GetActualSenseVoltage();

    /// <summary>
    /// Returns the run-time voltage upper limit
    /// </summary>
    /// <returns>The run-time voltage upper limit</returns>
    public abstract (bool successful, float data) GetVoltageUpperLimit();

    /// <summary>
    /// Sets a voltage upper limit
    /// </summary>
    /// <param name="voltageUpperLimit">Voltage upper limit in Volt</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetVoltageUpperLimit(float voltageUpperLimit);

    /// <summary>
    /// Returns the run-time voltage lower limit
    /// </summary>
    /// <returns>The run-time voltage lower limit</returns>
    public abstract (bool successful, float data) GetVoltageLowerLimit();

    /// <summary>
    /// Sets a voltage lower limit
    /// </summary>
    /// <param name="voltageLowerLimit">Voltage lower limit in Volt</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetVoltageLowerLimit(float voltageLowerLimit);

    /// <summary>
    /// Returns the run-time voltage reference value which depends on the operation mode
    /// </summary>
    /// <returns>The run-time voltage reference value</returns>
    public abstract (bool successful, float data) GetActualReferenceVoltage();

    /// <summary>
    /// Sets a global voltage reference
    /// </summary>
    /// <param name="referenceVoltage">A voltage reference</param>
    /// <returns>True if successful, false otherwise.</returns>
    public abstract bool SetReferenceVoltage(float referenceVoltage);

    /// <summary>
    /// Returns the current run-time voltage source
    /// </summary>
    /// <returns>The voltage source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetReferenceVoltageSource();

    /// <summary>
    /// Returns the current run-time voltage minimum source
    /// </summary>
    /// <returns>The voltage minimum source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetVoltageMinimumSource();

    /// <summary>
    /// Returns the current run-time voltage maximum source
    /// </summary>
    /// <returns>The voltage maximum source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetVoltageMaximumSource();

    /// <summary>
    /// Indicates if the voltage control modulation is enabled
    /// </summary>
    /// <returns>True when the voltage control modulation is enabled, false otherwise</returns>
    public abstract (bool successful, bool data) IsVoltageControlModulationEnabled();

    /// <summary>
    /// Return the control actual current
    /// </summary>
    /// <returns>The control actual current</returns>
    public abstract (bool successful, float data) GetActualCurrent();

    /// <summary>
    /// Returns the run-time current lower limit
    /// </summary>
    /// <returns>The run-time current lower limit</returns>
    public abstract (bool successful, float data) GetCurrentLowerLimit();

    /// <summary>
    /// Sets a current lower limit
    /// </summary>
    /// <param name="currentLowerLimit">Current lower limit in Ampere</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetCurrentLowerLimit(float currentLowerLimit);

    /// <summary>
    /// Returns the run-time current upper limit
    /// </summary>
    /// <returns>The run-time current upper limit</returns>
    public abstract (bool successful, float data) GetCurrentUpperLimit();

    /// <summary>
    /// Sets a current upper limit
    /// </summary>
    /// <param name="currentUpperLimit">Current upper limit in Ampere</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetCurrentUpperLimit(float currentUpperLimit);

    /// <summary>
    /// Returns the run-time current reference value which depends on the operation mode
    /// </summary>
    /// <returns>The run-time current reference value</returns>
    public abstract (bool successful, float data) GetReferenceCurrent();

    /// <summary>
    /// Sets a global current reference
    /// </summary>
    /// <param name="referenceCurrent">A current reference</param>
    /// <returns>True if successful, false otherwise.</returns>
    public abstract bool SetReferenceCurrent(float referenceCurrent);

    /// <summary>
    /// Returns the current run-time current source
    /// </summary>
    /// <returns>The current source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetReferenceCurrentSource();

    /// <summary>
    /// Returns the current run-time current minimum source
    /// </summary>
    /// <returns>The current minimum source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetCurrentMinimumSource();

    /// <summary>
    /// Returns the current run-time current maximum source
    /// </summary>
    /// <returns>The current maximum source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetCurrentMaximumSource();

    /// <summary>
    /// Indicates if the current control modulation is enabled
    /// </summary>
    /// <returns>True when the current control modulation is enabled, false otherwise</returns>
    public abstract (bool successful, bool data) IsCurrentControlModulationEnabled();

    /// <summary>
    /// Return the control actual power
    /// </summary>
    /// <returns>The control actual power</returns>
    public abstract (bool successful, float data) GetActualPower();

    /// <summary>
    /// Returns the actual sense power
    /// </summary>
    /// <returns>The actual sense power</returns>
    public abstract (bool successful, float data) GetActualSensePower();

    /// <summary>
    /// Returns the run-time power lower limit
    /// </summary>
    /// <returns>The run-time power lower limit</returns>
    public abstract (bool successful, float data) GetPowerLowerLimit();

    /// <summary>
    /// Sets a power lower limit
    /// </summary>
    /// <param name="powerLowerLimit">power lower limit in W</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetPowerLowerLimit(float powerLowerLimit);

    /// <summary>
    /// Returns the run-time power upper limit
    /// </summary>
    /// <returns>The run-time power upper limit</returns>
    public abstract (bool successful, float data) GetPowerUpperLimit();

    /// <summary>
    /// Sets a power upper limit
    /// </summary>
    /// <param name="powerUpperLimit">Power upper limit in W</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetPowerUpperLimit(float powerUpperLimit);

    /// <summary>
    /// Returns the run-time power reference value which depends on the operation mode
    /// </summary>
    /// <returns>The run-time power reference value</returns>
    public abstract (bool successful, float data) GetReferencePower();

    /// <summary>
    /// Sets a global power reference
    /// </summary>
    /// <param name="referencePower">A power reference in W</param>
    /// <returns>True if successful, false otherwise.</returns>
    public abstract bool SetReferencePower(float referencePower);

    /// <summary>
    /// Returns the current run-time power source
    /// </summary>
    /// <returns>The power source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetReferencePowerSource();

    /// <summary>
    /// Returns the current run-time power minimum source
    /// </summary>
    /// <returns>The power minimum source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetPowerMinimumSource();

    /// <summary>
    /// Returns the current run-time power maximum source
    /// </summary>
    /// <returns>The power maximum source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetPowerMaximumSource();

    /// <summary>
    /// Indicates if the power control modulation is enabled
    /// </summary>
    /// <returns>True when the power control modulation is enabled, false otherwise</returns>
    public abstract (bool successful, bool data) IsPowerControlModulationEnabled();

    /// <summary>
    /// Return the control actual load resistance
    /// </summary>
    /// <returns>The control actual load resistance</returns>
    public abstract (bool successful, float data) GetActualLoadResistance();

    /// <summary>
    /// Returns the load resistance upper limit
    /// </summary>
    /// <returns>The load resistance upper limit</returns>
    public abstract (bool successful, float data) GetLoadResistanceUpperLimit();

    /// <summary>
    /// Sets a load resistance upper limit
    /// </summary>
    /// <param name="resistanceUpperLimit"> load resistance upper limit in ohm</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetLoadResistanceUpperLimit(float resistanceUpperLimit);

    /// <summary>
    /// Returns the load resistance lower limit
    /// </summary>
    /// <returns>The load resistance lower limit</returns>
    public abstract (bool successful, float data) GetLoadResistanceLowerLimit();

    /// <summary>
    /// Sets a load resistance lower limit
    /// </summary>
    /// <param name="resistanceLowerLimit">load resistance lower limit in ohm</param>
    /// <returns>True if successful, false otherwise</returns>
    public abstract bool SetLoadResistanceLowerLimit(float resistanceLowerLimit);

    /// <summary>
    /// Returns the run-time load resistance reference value which depends on the operation mode
    /// </summary>
    /// <returns>The run-time load resistance reference value</returns>
    public abstract (bool successful, float data) GetReferenceLoadResistance();

    /// <summary>
    /// Sets a global load resistance reference
    /// </summary>
    /// <param name="referenceResistance">A load resistance reference</param>
    /// <returns>True if successful, false otherwise.</returns>
    public abstract bool SetReferenceLoadResistance(float referenceResistance);

    /// <summary>
    /// Returns the current run-time load resistance source
    /// </summary>
    /// <returns>The load resistance source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetReferenceLoadResistanceSource();

    /// <summary>
    /// Indicates if the load resistance control modulation is enabled
    /// </summary>
    /// <returns>True when the load resistance control modulation is enabled, false otherwise</returns>
    public abstract (bool successful, bool data) IsLoadResistanceControlModulationEnabled();

    /// <summary>
    /// Return the actual internal resistance
    /// </summary>
    /// <returns>The actual internal resistance</returns>
    public abstract (bool successful, float data) GetInternalResistance();

    /// <summary>
    /// Set a new global internal resistance.
    /// </summary>
    /// <param name="internalResistance">Internal Resistance Value</param>
    /// <returns>True if successful, false otherwise.</returns>
    public abstract bool SetInternalResistance(float internalResistance);

    /// <summary>
    /// Returns the current run-time internal resistance source
    /// </summary>
    /// <returns>The internal resistance source</returns>
    public abstract (bool successful, ReferenceValueOrigin) GetInternalResistanceSource();

    /// <summary>
    /// Get the current Control Mode
    /// </summary>
    /// <returns>The control mode</returns>
    public abstract (bool successful, ControlMode data) GetActualControlMode();

    /// <summary>
    /// Set a new control mode
    /// </summary>
    /// <param name="newMode">New control mode</param>
    /// <returns>True when successful, false otherwise</returns>
    public abstract bool SetNewControlMode(ControlMode newMode);

    /// <summary>
    /// Get the current Control Mode Source
    /// </summary>
    /// <returns>The control mode source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetControlModeSource();

    /// <summary>
    /// Get the actual controller status (Off, Adjusting, On)
    /// </summary>
    /// <returns>The controller status</returns>
    public abstract (bool successful, ControllerStatus data) GetActControllerStatus();

    /// <summary>
    /// Indicates if the sense voltage limit is active
    /// </summary>
    /// <returns>True when the sense voltage limit controller is active, false otherwise</returns>
    public abstract (bool successful, bool data) IsSenseVoltageLimitActive();

    /// <summary>
    /// Indicates if the sense power limit is active
    /// </summary>
    /// <returns>True when the sense power limit controller is active, false otherwise</returns>
    public abstract (bool successful, bool data) IsSensePowerLimitActive();

    /// <summary>
    /// Get the current EUT Control Mode
    /// </summary>
    /// <returns>The current EUT control mode</returns>
    public abstract (bool successful, EutControlMode data) GetActualEutControlMode();

    /// <summary>
    /// Set a new EUT control mode
    /// </summary>
    /// <param name="newMode">New EUT control mode</param>
    /// <returns>True when successful, false otherwise</returns>
    public abstract bool SetNewEutControlMode(EutControlMode newMode);

    /// <summary>
    /// Get the current EUT Control Mode Source
    /// </summary>
    /// <returns>The current EUT control mode source</returns>
    public abstract (bool successful, ReferenceValueOrigin data) GetEquipmentUnderTestControlModeSource();

    /// <summary>
    /// Return the actual internal conductance
    /// </summary>
    /// <returns>The actual internal conductance</returns>
    public abstract (bool successful, float data) GetInternalConductance();

    /// <summary>
    /// Set a new global internal conductance.
    /// </summary>
    /// <param name="internalConductance">Internal conductance Value</param>
    /// <returns>True if successful, false otherwise.</returns>
    public abstract bool SetInternalConductance(float internalConductance);

    /// <summary>
    /// Returns the current run-time internal conductance source
    /// </summary>
    /// <returns>The internal conductance source</returns>
    public abstract (bool successful, ReferenceValueOrigin) GetInternalConductanceSource();

    /// <summary>
    /// Returns the internal conductance upper limit
    /// </summary>
    /// <returns>The internal conductance upper limit</returns>
    public abstract (bool successful, float data) GetInternalConductanceUpperLimit();

    /// <summary>
    /// Returns the internal conductance lower limit
    /// </summary>
    /// <returns>The internal conductance lower limit</returns>
    public abstract (bool successful, float data) GetInternalConductanceLowerLimit();
    #endregion // Common functions to read values from TopCon
  }
}
