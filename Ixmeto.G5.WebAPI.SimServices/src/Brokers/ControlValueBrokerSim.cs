/*
 * Simulates a control-value broker. Every setpoint, limit, mode and source lives in the inherited
 * Model, and reads and writes are answered from it. The constructor seeds the model with defaults.
 * When exhibition mode is configured and its value provider loads at least one entry, it also
 * widens the limits for replayed data. Each ReadValues pass runs the base read, refreshes internal
 * resistance and the equipment-under-test mode and source through this class's own getters, then
 * writes new voltage and current. That data comes either from the exhibition sequence or from
 * random noise. Most getters and every setter share one rule: success follows the connection
 * manager, and setters leave the model untouched while disconnected.
 */
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using static Ixmeto.G5.WebAPI.Core.Models.ControlModel;
using Ixmeto.G5.WebAPI.SimServices.Exhibition;
using System;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    /// <summary>
    /// ReadValues, both formatting hooks and every public accessor here are overrides. Callers that
    /// hold the base type therefore receive the simulated values.
    /// </summary>
    public class ControlValueBrokerSim : ControlValueBrokerBase
    {
        /// <summary>
        /// Shared by ReadValues and GetActualSenseVoltage. It is created once in the constructor,
        /// so successive calls continue one pseudo-random sequence.
        /// </summary>
        private readonly Random _rand;
        /// <summary>
        /// Used here only for the exhibition check in the constructor; the same settings object is
        /// also handed to the base.
        /// </summary>
        private IWebApiSettings? _settings;
        /// <summary>
        /// True only when exhibition mode is configured, Init succeeded and the provider holds at
        /// least one value. Both the constructor's limit overrides and ReadValues branch on it, so
        /// after a failed load the class falls back to random values once the error is logged.
        /// </summary>
        private bool _exhibitionModeValid;
        /// <summary>
        /// The field initializer creates this before the constructor body runs, so the object
        /// exists even with exhibition mode off. Init is only called when the setting is on.
        /// </summary>
        private ExhibitionValueProvider _exhibitionValueProvider = new ExhibitionValueProvider();

        /// <summary>
        /// The base constructor runs first, then exhibition mode is decided, then defaults are
        /// written. The exhibition block comes last so its limits replace the defaults instead of
        /// being overwritten by them.
        /// </summary>
        public ControlValueBrokerSim(
            IControlValuePropagator valPropagator,
            ITargetConnectionManager connectionMgr, 
            IConfigSensingValueBroker sensingBroker, 
            IFuncGenValueBroker funcGenBroker, 
            IWebApiSettings settings) 
                : base (valPropagator, connectionMgr, sensingBroker, funcGenBroker, settings) 
        {
            _settings = settings;
            if (_settings.ExhibitionMode)
            {
                // GetExhibitionValuesCount is only asked after Init returns true. A provider that
                // initializes but holds no values is treated the same as a failed Init.
                if (_exhibitionValueProvider.Init() && _exhibitionValueProvider.GetExhibitionValuesCount() > 0)
                {
                    _exhibitionModeValid = true;
                }
                else
                {
                    Log.LogError("ControlValueBrokerSim: Failed to initialize ExhibitionValueProvider.");
                }
            }

            // Seeded by time through the parameterless constructor, so each run produces a
            // different noise sequence.
            _rand = new Random();

            // These defaults apply in both modes. ReadValues replaces actual voltage and current
            // on its first connected pass, and in exhibition mode the reference voltage and
            // current too; limits and sources stay until a setter changes them.
            Model.ActualVoltage = 222.0f;
            Model.VoltageUpperLimit = 250.0f;
            Model.VoltageLowerLimit = 100.0f;
            Model.ReferenceVoltage = 200.0f;
            Model.ReferenceVoltageSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.ReferenceVoltageMinimumSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.ReferenceVoltageMaximumSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.VoltageControlModulationEnabled = false;

            Model.ActualCurrent = 111.0f;
            Model.CurrentLowerLimit = 5.0f;
            Model.CurrentUpperLimit = 150.0f;
            Model.ReferenceCurrent = 111.0f;
            Model.ReferenceCurrentSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.ReferenceCurrentMinimumSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.ReferenceCurrentMaximumSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.CurrentControlModulationEnabled = false;

            Model.ActualPower = 50.0f;
            Model.PowerLowerLimit = -1.0f;
            Model.PowerUpperLimit = 300.0f;
            Model.ReferencePower = 1.0f;
            Model.ReferencePowerSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.ReferencePowerMinimumSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.ReferencePowerMaximumSource = ReferenceValueOrigin.AnalogDigitalInterface;
            Model.PowerControlModulationEnabled = false;

            Model.ActualLoadResistance = 0.5f;
            Model.LoadResistanceUpperLimit = 250.0f;
            Model.LoadResistanceLowerLimit = 0.5f;
            Model.ReferenceLoadResistance = 1.0f;
            Model.InternalResistance = 0.3f;
            Model.LoadResistanceControlModulationEnabled = false;

            Model.InternalConductance = 0.11f;
            Model.InternalConductanceSource = ReferenceValueOrigin.AnalogDigitalInterface;

            // The initial control mode; SetNewControlMode is the only place in this class that
            // changes it afterwards.
            Model.ActControlMode = ControlMode.PowerControlled;
            Model.ControlModeSource = ReferenceValueOrigin.AnalogDigitalInterface;

            // Starts as Undefined. ReadValues copies GetActualEutControlMode back into this field
            // each pass, so the field only changes through SetNewEutControlMode or through a
            // failed read that resets it to Undefined.
            Model.EquipmentUnderTestControlMode = EutControlMode.Undefined;
            Model.EquipmentUnderTestControlModeSource = ReferenceValueOrigin.AnalogDigitalInterface;

            // Exhibition data gets wider limits, including negative current and power bounds, and
            // internal resistance moves from 0.3 to 15.
            if (_exhibitionModeValid)
            {
                Model.VoltageUpperLimit = 840.0f;
                Model.VoltageLowerLimit = 660.0f;
                Model.CurrentUpperLimit = 300.0f;
                Model.CurrentLowerLimit = -300.0f;
                Model.PowerUpperLimit = 250.0f;
                Model.PowerLowerLimit = -250.0f;
                Model.InternalResistance = 15.0f;
            }
        }

        /// <summary>
        /// Returns false without touching the model when not connected. Otherwise the result is the
        /// base read's success combined with the three extra reads below. Any failure leaves
        /// StreamObject as it was, although the model fields are still updated.
        /// </summary>
        protected override bool ReadValues()
        {
            if (IsConnectedToTopConDevice())
            {
                // The base read runs first, so any value it stores in the fields written below is
                // overwritten in this pass.
                bool isAllAcquired = base.ReadValues();

                // Each extra read follows one pattern. On success the value is copied. On failure
                // a fallback is stored (0, Undefined or the analog/digital interface source) and
                // isAllAcquired is cleared. These getters return the model's own field plus
                // ConnectionManager's connection flag, so a success leaves the field unchanged.
                var intResistanceRes = GetInternalResistance();
                if (intResistanceRes.Item1)
                {
                    Model.InternalResistance = intResistanceRes.Item2;
                }
                else
                {
                    // Zero marks an unread resistance; it also feeds into the model streamed on a
                    // later successful pass if no setter restores it.
                    Model.InternalResistance = 0.0f;
                    isAllAcquired = false;
                }

                var eutModeRes = GetActualEutControlMode();
                if (eutModeRes.Item1)
                {
                    Model.EquipmentUnderTestControlMode = eutModeRes.Item2;
                }
                else
                {
                    Model.EquipmentUnderTestControlMode = EutControlMode.Undefined;
                    isAllAcquired = false;
                }

                var eutModeSourceRes = GetEquipmentUnderTestControlModeSource();
                if (eutModeSourceRes.Item1)
                {
                    Model.EquipmentUnderTestControlModeSource = eutModeSourceRes.Item2;
                }
                else
                {
                    Model.EquipmentUnderTestControlModeSource = ReferenceValueOrigin.AnalogDigitalInterface;
                    isAllAcquired = false;
                }

                if (_exhibitionModeValid)
                {
                    // Each call consumes the next voltage/current pair. The same number goes into
                    // both actual and reference, so a reference set by a client is replaced on
                    // every connected pass.
                    var nextPair = _exhibitionValueProvider.GetNextValue();
                    Model.ActualVoltage = nextPair.Item1;
                    Model.ReferenceVoltage = nextPair.Item1;

                    Model.ActualCurrent = nextPair.Item2;
                    Model.ReferenceCurrent = nextPair.Item2;

                    // Power is the product divided by 1000. For example, 750 and 200 give 750 *
                    // 200 / 1000 = 150.
                    Model.ActualPower = (Model.ActualVoltage) * (Model.ActualCurrent) / 1000.0f;
                } 
                else
                {
                    // Next(-5, 5) yields -5 to 4 and NextDouble adds a value in [0, 1), so the
                    // voltage lands in [195, 205). For example, -2 and 0.3 give 198.3. ActualPower
                    // is not recomputed in this branch.
                    Model.ActualVoltage = 200 + (float)(_rand.Next(-5, 5) + _rand.NextDouble());
                    // Next(-1, 1) yields only -1 or 0, so the current lands in [4.25, 6.25). For
                    // example, -1 plus 0.5 gives 4.75.
                    Model.ActualCurrent = 5.25f + (float)(_rand.Next(-1, 1) + _rand.NextDouble());
                }

                // StreamObject only receives the model after a pass in which every read succeeded.
                if (isAllAcquired)
                {
                    StreamObject = Model;
                    Log.LogDebug("ControlValueBrokerSim: Reading Values o.k. Updated Streaming Model.");
                }
                else
                {
                    Log.LogError("ControlValueBrokerSim: At least one Value failed to read.");
                }

                return isAllAcquired;
            }

            // Reached only when disconnected; the model keeps its previous values.
            Log.LogDebug("ControlValueBrokerBase: Reading skipped - not connected.");
            return false;
        }

        /// <summary>
        /// The successful flags are ignored. Failed reads are still formatted from whatever value
        /// they carry, with a fixed number of decimals per quantity (for example, 0.5 becomes
        /// "0.5000" for load resistance).
        /// </summary>
        protected override void FormatActualValues(
            (bool successful, float data) voltageRes,
            (bool successful, float data) currentRes,
            (bool successful, float data) powerRes,
            (bool successful, float data) intResistanceRes,
            (bool successful, float data) loadResistanceRes,
            (bool successful, float data) intConductanceRes)
        {
            // The format strings use the current culture, so the decimal separator depends on the
            // process culture setting.
            Model.ActualVoltageSignificantDigits = voltageRes.data.ToString("F2");
            Model.ActualCurrentSignificantDigits = currentRes.data.ToString("F2");
            Model.ActualPowerSignificantDigits = powerRes.data.ToString("F3");
            Model.ActualLoadResistanceSignificantDigits = loadResistanceRes.data.ToString("F4");
            Model.InternalResistanceSignificantDigits = intResistanceRes.data.ToString("F2");
            Model.InternalConductanceSignificantDigits = intConductanceRes.data.ToString("F2");
        }

        /// <summary>
        /// As in FormatActualValues, the success flags are ignored. Voltage keeps two decimals and
        /// power three, so 199.456 becomes "199.46" and 1046.5 becomes "1046.500".
        /// </summary>
        protected override void FormatActualSenseValues(
            (bool successful, float data) voltageRes,
            (bool successful, float data) powerRes)
        {
            Model.ActualSenseVoltageSignificantDigits = voltageRes.data.ToString("F2");
            Model.ActualSensePowerSignificantDigits = powerRes.data.ToString("F3");
        }

        /// <summary>
        /// Like most getters below, this pairs ConnectionManager's connection state with the stored
        /// model value. The value is returned even when the flag is false, so callers must check
        /// the flag before relying on it.
        /// </summary>
        public override (bool, float) GetActualVoltage()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActualVoltage);
        }

        /// <summary>
        /// Produces fresh noise on each call instead of reading the model. Next(-4, 4) gives -4 to
        /// 3, so the result lies in [196, 204). The value is computed even while disconnected and
        /// is never stored.
        /// </summary>
        public override (bool, float) GetActualSenseVoltage()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), 200 + (float)(_rand.Next(-4, 4) + _rand.NextDouble()));
        }

        public override (bool, float) GetVoltageUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.VoltageUpperLimit);
        }

        /// <summary>
        /// Like every setter in this class, it returns false while disconnected. Otherwise it
        /// stores the value exactly as given; it is not compared with the other limits or the
        /// reference.
        /// </summary>
        public override bool SetVoltageUpperLimit(float voltageUpperLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.VoltageUpperLimit = voltageUpperLimit;
            return true;
        }

        public override (bool, float) GetVoltageLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.VoltageLowerLimit);
        }

        public override bool SetVoltageLowerLimit(float voltageLowerLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.VoltageLowerLimit = voltageLowerLimit;
            return true;
        }

        public override (bool, float) GetActualReferenceVoltage()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceVoltage);
        }

        /// <summary>
        /// In exhibition mode the next ReadValues pass replaces this with the replayed voltage.
        /// </summary>
        public override bool SetReferenceVoltage(float referenceVoltage)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.ReferenceVoltage = referenceVoltage;
            return true;
        }

        public override (bool, ReferenceValueOrigin) GetReferenceVoltageSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceVoltageSource);
        }

        public override (bool, ReferenceValueOrigin) GetVoltageMinimumSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceVoltageMinimumSource);
        }

        public override (bool, ReferenceValueOrigin) GetVoltageMaximumSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceVoltageMaximumSource);
        }

        public override (bool, bool) IsVoltageControlModulationEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.VoltageControlModulationEnabled);
        }

        public override (bool, float) GetActualCurrent()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActualCurrent);
        }

        public override (bool, float) GetCurrentLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.CurrentLowerLimit);
        }

        public override bool SetCurrentLowerLimit(float currentLowerLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.CurrentLowerLimit = currentLowerLimit;
            return true;
        }

        public override (bool, float) GetCurrentUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.CurrentUpperLimit);
        }

        public override bool SetCurrentUpperLimit(float currentUpperLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.CurrentUpperLimit = currentUpperLimit;
            return true;
        }

        public override (bool, float) GetReferenceCurrent()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceCurrent);
        }

        /// <summary>
        /// In exhibition mode the next ReadValues pass replaces this with the replayed current.
        /// </summary>
        public override bool SetReferenceCurrent(float referenceCurrent)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.ReferenceCurrent = referenceCurrent;
            return true;
        }

        public override (bool, ReferenceValueOrigin) GetReferenceCurrentSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceCurrentSource);
        }

        public override (bool, ReferenceValueOrigin) GetCurrentMinimumSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceCurrentMinimumSource);
        }

        public override (bool, ReferenceValueOrigin) GetCurrentMaximumSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceCurrentMaximumSource);
        }

        public override (bool, bool) IsCurrentControlModulationEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.CurrentControlModulationEnabled);
        }

        /// <summary>
        /// In exhibition mode this holds the product computed in ReadValues.
        /// </summary>
        public override (bool, float) GetActualPower()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActualPower);
        }

        /// <summary>
        /// Multiplies the model's sense voltage by the actual current, without the division by 1000
        /// used for ActualPower in exhibition mode; 200 and 5 give 1000. This class never writes
        /// ActualSenseVoltage, and the random value from GetActualSenseVoltage is not stored there.
        /// </summary>
        public override (bool, float) GetActualSensePower()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActualSenseVoltage * Model.ActualCurrent);
        }

        public override (bool, float) GetPowerLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.PowerLowerLimit);
        }

        public override bool SetPowerLowerLimit(float powerLowerLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.PowerLowerLimit = powerLowerLimit;
            return true;
        }

        public override (bool, float) GetPowerUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.PowerUpperLimit);
        }

        public override bool SetPowerUpperLimit(float powerUpperLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.PowerUpperLimit = powerUpperLimit;
            return true;
        }

        public override (bool, float) GetReferencePower()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferencePower);
        }

        public override bool SetReferencePower(float referencePower)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.ReferencePower = referencePower;
            return true;
        }

        public override (bool, ReferenceValueOrigin) GetReferencePowerSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferencePowerSource);
        }

        public override (bool, ReferenceValueOrigin) GetPowerMinimumSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferencePowerMinimumSource);
        }

        public override (bool, ReferenceValueOrigin) GetPowerMaximumSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferencePowerMaximumSource);
        }

        public override (bool, bool) IsPowerControlModulationEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.PowerControlModulationEnabled);
        }

        public override (bool, float) GetActualLoadResistance()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActualLoadResistance);
        }

        public override (bool, float) GetLoadResistanceUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.LoadResistanceUpperLimit);
        }

        public override bool SetLoadResistanceUpperLimit(float resistanceUpperLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.LoadResistanceUpperLimit = resistanceUpperLimit;
            return true;
        }

        public override (bool, float) GetLoadResistanceLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.LoadResistanceLowerLimit);
        }

        public override bool SetLoadResistanceLowerLimit(float resistanceLowerLimit)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.LoadResistanceLowerLimit = resistanceLowerLimit;
            return true;
        }

        public override (bool, float) GetReferenceLoadResistance()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceLoadResistance);
        }

        public override bool SetReferenceLoadResistance(float referenceResistance)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.ReferenceLoadResistance = referenceResistance;
            return true;
        }

        /// <summary>
        /// The constructor does not set this source, so it reports whatever the Model starts with.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetReferenceLoadResistanceSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ReferenceLoadResistanceSource);
        }

        public override (bool, bool) IsLoadResistanceControlModulationEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.LoadResistanceControlModulationEnabled);
        }

        /// <summary>
        /// ReadValues also calls this each pass: success keeps the stored value, and failure resets
        /// it to 0.
        /// </summary>
        public override (bool, float) GetInternalResistance()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.InternalResistance);
        }

        public override bool SetInternalResistance(float internalResistance)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.InternalResistance = internalResistance;
            return true;
        }

        /// <summary>
        /// Not set by the constructor, unlike the conductance source.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetInternalResistanceSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.InternalResistanceSource);
        }

        public override (bool, float) GetInternalConductance()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.InternalConductance);
        }

        public override bool SetInternalConductance(float internalConductance)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.InternalConductance = internalConductance;
            return true;
        }

        /// <summary>
        /// Fixed bounds, independent of the model and of SetInternalConductance; only the success
        /// flag varies.
        /// </summary>
        public override (bool, float) GetInternalConductanceUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), 13999);
        }

        public override (bool, float) GetInternalConductanceLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), 5);
        }

        public override (bool, ReferenceValueOrigin) GetInternalConductanceSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.InternalConductanceSource);
        }

        public override (bool, ControlMode) GetActualControlMode()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActControlMode);
        }

        /// <summary>
        /// Stores any mode as given; ReadValues never overwrites the control mode.
        /// </summary>
        public override bool SetNewControlMode(ControlMode newMode)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.ActControlMode = newMode;
            return true;
        }

        public override (bool, ReferenceValueOrigin) GetControlModeSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ControlModeSource);
        }

        /// <summary>
        /// This class never writes the controller status or the two sense-limit flags, so these
        /// getters report whatever the Model holds.
        /// </summary>
        public override (bool, ControllerStatus) GetActControllerStatus()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActControllerStatus);
        }

        public override (bool, bool) IsSenseVoltageLimitActive()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.SenseVoltageLimitActive);
        }

        public override (bool, bool) IsSensePowerLimitActive()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.SensePowerLimitActive);
        }

        /// <summary>
        /// ReadValues calls this each pass and copies the result back into the same field; a failed
        /// read there turns it into Undefined.
        /// </summary>
        public override (bool, EutControlMode) GetActualEutControlMode()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.EquipmentUnderTestControlMode);
        }

        /// <summary>
        /// A mode set here survives later ReadValues passes as long as the connection holds.
        /// </summary>
        public override bool SetNewEutControlMode(EutControlMode newMode)
        {
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                return false;
            }

            Model.EquipmentUnderTestControlMode = newMode;
            return true;
        }

        public override (bool, ReferenceValueOrigin) GetEquipmentUnderTestControlModeSource()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.EquipmentUnderTestControlModeSource);
        }
    }
}
