/*
 * Connects the Web API's control-value broker contract to a device system reached through the
 * G5FactorySystem.Instance singleton. It reads measured values, adjustable reference values and
 * limits, reference-value origins, controller status and sense-limit flags, and it writes
 * reference values, limits and control modes back. Each getter fetches a fresh device object
 * through one of four properties, takes a nullable reading, scales or converts it, and pairs it
 * with a success flag. Each setter writes through the same properties and reports whether the
 * device object existed. Private converters translate enums in both directions, and two format
 * methods turn (ok, value) tuples into precision-aware display strings on the shared Model.
 */
using Ixmeto.Common.Functions;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.Common.SignificantFigures;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using static Ixmeto.G5.WebAPI.Core.Models.ControlModel;
using System;
using ControllerStatus = Ixmeto.G5.WebAPI.Core.Models.ControlModel.ControllerStatus;
using ReferenceValueOrigin = Ixmeto.G5.WebAPI.Core.Models.ControlModel.ReferenceValueOrigin;


namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    /// <summary>
    /// Broker for one device family: every getter returns an (ok, value) pair and every setter a
    /// bool, and none of them lets an exception escape. A failure is logged and reported as ok ==
    /// false together with a fixed fallback value, so callers must check the flag before using the
    /// value.
    /// </summary>
    public class ControlValueBrokerDev : ControlValueBrokerBase
    {

        #region Constants
        /// <summary>
        /// The device reports internal conductance in siemens while the service model uses
        /// millisiemens. Multiplying by 1000 on read turns 0.0025 S into 2.5 mS.
        /// </summary>
        private const int MilliToSiemensFactor = 1000;
        /// <summary>
        /// This is the inverse of MilliToSiemensFactor and is applied on write. 2.5 mS * 1e-3 gives
        /// 0.0025 S. Keep both factors reciprocal, or a value written and read back will not
        /// round-trip.
        /// </summary>
        private const float SiemensToMilliFactor = 1e-3f;

        /// <summary>
        /// The device reports internal resistance in ohms while the service model uses milliohms.
        /// On read, 0.05 Ω * 1000 gives 50 mΩ.
        /// </summary>
        private const int MilliToOhmFactor = 1000;
        /// <summary>
        /// This is the inverse of MilliToOhmFactor and is applied on write. 50 mΩ * 1e-3 gives 0.05
        /// Ω.
        /// </summary>
        private const float OhmToMilliFactor = 1e-3f;

        #endregion Constants

        #region CTor
        /// <summary>
        /// All five dependencies go straight to the base constructor and are not stored here.
        /// Device access in this class goes through G5FactorySystem.Instance, not through these
        /// injected services.
        /// </summary>
        public ControlValueBrokerDev(IControlValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IConfigSensingValueBroker sensingBroker, IFuncGenValueBroker funcGenBroker, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, sensingBroker, funcGenBroker, settings) 
        {
            // The model starts from the enum default until the first read replaces it. Any value
            // set by the base constructor is overwritten here.
            Model.EquipmentUnderTestControlMode = default(EutControlMode);

            // This function is handed to PowerSignificantDigits so that the power digit count is
            // based on the same unit scaling as the displayed value.
            PowerFunction = new FloatPowerFunction(EPowerUnit.Watt, EPowerUnit.Milliwatt);
        }


        /// <summary>
        /// Each of these properties asks the factory singleton again on every access, so no device
        /// object is cached across calls. When Instance is null the property yields null, and the
        /// ?. calls that use it then skip the device call.
        /// </summary>
        private ActualSystemValues TopConActualControlValues => Ixmeto.G5.Api.System.G5FactorySystem.Instance?.GetActualValues();

        /// <summary>
        /// This object serves the reference-value getters and setters, the adjustable limits,
        /// internal resistance and conductance, and both control modes. The setters read this
        /// property once into a local. That way the object that receives the write is the same one
        /// whose null check decides the returned flag.
        /// </summary>
        private ReferenceValues TopConReferenceValues => Ixmeto.G5.Api.System.G5FactorySystem.Instance?.GetReferenceValues();

        /// <summary>
        /// This object serves every *Source getter and the three Is*ControlModulationEnabled
        /// queries. Each getter converts the device origin enum to the service enum through
        /// ConvertReferenceValueOrigin.
        /// </summary>
        private ReferenceValueSource TopConReferenceValueSource => Ixmeto.G5.Api.System.G5FactorySystem.Instance?.GetReferenceValueSource();

        /// <summary>
        /// This object is used only by the controller-status query and the two sense-limit flags,
        /// which report live output state rather than reference values.
        /// </summary>
        private OutputControl TopConOutputControl => Ixmeto.G5.Api.System.G5FactorySystem.Instance?.GetOutputControl();

        /// <summary>
        /// This get-only property is assigned once in the constructor and never replaced
        /// afterwards. Both FormatActualValues and FormatActualSenseValues pass it to
        /// PowerSignificantDigits, so output power and sense power get their digit counts from the
        /// same function.
        /// </summary>
        private IFloatFunction PowerFunction { get; }

        #endregion CTor


        #region Format Actual Values

        /// <summary>
        /// Turns raw readings into display strings whose precision is derived from the device's
        /// rated maxima. A reading whose ok flag is false is shown as "0.0" and is not formatted.
        /// </summary>
        protected override void FormatActualValues((bool successful, float data) voltageRes, (bool successful, float data) currentRes, (bool successful, float data) powerRes,
            (bool successful, float data) intResistanceRes, (bool successful, float data) loadResistanceRes, (bool successful, float data) intConductanceRes)
        {
            // Unlike the properties above, this call dereferences Instance without ?., so a
            // missing system instance throws here. Nothing in this method catches that exception.
            var sysChars = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetCharacteristics();

            // The characteristics are read once per call, and every quantity below derives its
            // precision from that single snapshot of limits rather than querying again per value.
            if (sysChars != null)
            {
                // Current can be bidirectional, so the larger magnitude of the two limits sets the
                // digit count. With a maximum of 50 A and a minimum of -60 A, maxAmp is 60.
                var maxAmp = System.Math.Max(Math.Abs(sysChars.GetMaximumCurrent()), Math.Abs(sysChars.GetMinimumCurrent()));
                // Voltage takes the maximum limit as it is. Unlike current, it does not compare
                // magnitudes with a minimum limit.
                var maxVolt = sysChars.GetMaximumVoltage();

                if (voltageRes.successful)
                {
                    // No format provider is passed to ToString below, so the decimal separator
                    // follows the current thread culture.
                    var sigDig = new VoltageSignificantDigits(maxVolt);
                    // EliminateNegativeZero is applied so that a small negative reading rounded to
                    // zero is not displayed with a minus sign.
                    Model.ActualVoltageSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(voltageRes.data.ToString(sigDig.FormatString));
                }
                else
                {
                    // The failure string is the fixed "0.0" whatever digit count a successful
                    // reading would have received.
                    Model.ActualVoltageSignificantDigits = "0.0";
                }

                if (currentRes.successful)
                {
                    // The current digit count uses maxAmp, the larger magnitude of the two current
                    // limits, so a device with asymmetric limits still shows enough digits for its
                    // wider side.
                    var sigDig = new CurrentSignificantDigits(maxAmp);
                    Model.ActualCurrentSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(currentRes.data.ToString(sigDig.FormatString));
                }
                else
                {
                    Model.ActualCurrentSignificantDigits = "0.0";
                }

                if (powerRes.successful)
                {
                    // Power precision depends on both limits and on PowerFunction. Changing either
                    // limit query changes how many digits the power string shows.
                    var sigDig = new PowerSignificantDigits(maxAmp, maxVolt, PowerFunction);
                    // The raw power is divided by 1000 before formatting, so 2500 becomes 2.5. The
                    // digit count comes from PowerFunction, which must match this scaling.
                    var value = powerRes.data / 1000f;

                    Model.ActualPowerSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(value.ToString(sigDig.FormatString));
                }
                else
                {
                    Model.ActualPowerSignificantDigits = "0.0";
                }
                if (intResistanceRes.successful)
                {
                    // The digit count is computed in milliohms, matching the value that
                    // GetInternalResistance has already scaled.
                    var resFunction = new FloatElectricResistanceFunction(EElectricResistanceUnit.Ohm, EElectricResistanceUnit.Milliohm);
                    // The resistance digit count is derived from the current and voltage maxima.
                    // The existing comment above says resFunction matches the milliohm value
                    // produced by GetInternalResistance.
                    var sigDig = new ResistanceSignificantDigits(maxAmp, maxVolt, resFunction);
                    Model.InternalResistanceSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(intResistanceRes.data.ToString(sigDig.FormatString));
                }
                else
                {
                    Model.InternalResistanceSignificantDigits = "0.0";
                }

                if (loadResistanceRes.successful)
                {
                    // Load resistance always uses a fixed four decimals. Unlike the other
                    // quantities, its precision is not derived from the device limits.
                    string sigDig = "F4";
                    // With F4, a reading of 12.345678 is shown as "12.3457" and 3 as "3.0000". The
                    // digit count does not adapt to the magnitude.
                    Model.ActualLoadResistanceSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(loadResistanceRes.data.ToString(sigDig));
                }
                else
                {
                    Model.ActualLoadResistanceSignificantDigits = "0.0";
                }

                if (intConductanceRes.successful)
                {
                    // The scalar of 1000 is the same factor used on read, so the digit count
                    // matches the millisiemens value being shown.
                    var resFunction = new FloatScalarFunction(MilliToSiemensFactor);
                    // Conductance precision, like resistance precision, comes from the current and
                    // voltage maxima plus a unit function. The existing comment above explains how
                    // its scalar matches the read factor.
                    var sigDig = new InternalConductanceSignificantDigits(maxAmp, maxVolt, resFunction);
                    Model.InternalConductanceSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(intConductanceRes.data.ToString(sigDig.FormatString));
                }
                else
                {
                    Model.InternalConductanceSignificantDigits = "0.0";
                }


            }
            else
            {
                // This branch resets only voltage, current and power. The three resistance and
                // conductance strings keep whatever they held before.
                Log.LogError("FormatActualValues: could not query system limits");
                // These three fallbacks run only when GetCharacteristics returned null. An
                // exception from that call leaves the method before any Model field is touched.
                Model.ActualVoltageSignificantDigits = "0.0";
                Model.ActualCurrentSignificantDigits = "0.0";
                Model.ActualPowerSignificantDigits = "0.0";
            }
        }
        #endregion Format Actual Values


        #region Format Actual Bleeder Values
        /// <summary>
        /// Same scheme as FormatActualValues, applied to the sense voltage and sense power
        /// readings.
        /// </summary>
        protected override void FormatActualSenseValues((bool successful, float data) voltageRes, (bool successful, float data) powerRes)
        {
            // GetCharacteristics is called on Instance without ?. here as well, so a missing
            // system instance throws from this method.
            var sysChars = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetCharacteristics();

            // This branch has the same structure as FormatActualValues but writes only the two
            // sense fields on Model.
            if (sysChars != null)
            {
                // This computes maxAmp exactly as FormatActualValues does. Keep the two in step,
                // or sense power and output power would get different digit counts for the same
                // device.
                var maxAmp = System.Math.Max(Math.Abs(sysChars.GetMaximumCurrent()), Math.Abs(sysChars.GetMinimumCurrent()));
                var maxVolt = sysChars.GetMaximumVoltage();

                if (voltageRes.successful)
                {
                    // Sense voltage uses the same maximum voltage as output voltage, so both
                    // voltage strings carry the same number of decimals.
                    var sigDig = new VoltageSignificantDigits(maxVolt);
                    Model.ActualSenseVoltageSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(voltageRes.data.ToString(sigDig.FormatString));
                }
                else
                {
                    Model.ActualSenseVoltageSignificantDigits = "0.0";
                }

                if (powerRes.successful)
                {
                    var sigDig = new PowerSignificantDigits(maxAmp, maxVolt, PowerFunction);
                    // The same 1000 scaling as the output power, so both power strings share one
                    // format.
                    var value = powerRes.data / 1000f;
                    Model.ActualSensePowerSignificantDigits = SignificantDigitsBase.EliminateNegativeZero(value.ToString(sigDig.FormatString));
                }
                else
                {
                    Model.ActualSensePowerSignificantDigits = "0.0";
                }

            }
            else
            {
                Model.ActualSenseVoltageSignificantDigits = "0.0";
                Model.ActualSensePowerSignificantDigits = "0.0";
                // Here the fields are reset before the log call, while FormatActualValues logs
                // first. The order has no effect on the result.
                Log.LogError("FormatActualSenseValues: could not query system limits");
            }
        }

        #endregion Format Actual Bleeder Values

        #region Actual Voltage

        /// <summary>
        /// The output voltage is passed through unscaled, in whatever unit the device reports. The
        /// caller sees (false, 0.0f) both for a null reading and for an exception and cannot tell
        /// them apart.
        /// </summary>
        public override (bool, float) GetActualVoltage()
        {
            // This try/catch pattern repeats in every getter below. A null device object and a
            // null value from the device both leave worked false, and the return is always (false,
            // 0.0f) on failure.
            bool worked = false;
            float actVoltage = 0.0f;
            try
            {
                // The null-conditional call yields a nullable result. It is null when
                // TopConActualControlValues is null and also when the device returns no reading.
                var val = TopConActualControlValues?.GetOutputVoltage();
                if (val != null)
                {
                    actVoltage = val.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged. The stack trace is dropped, and the
                // exception is not rethrown.
                Log.LogError("ControlValueBrokerDev:GetActualVoltage failed: " + e.Message);
            }

            return (worked, actVoltage);
        }

        /// <summary>
        /// This returns the sense-side voltage rather than the output voltage. Its tuple has the
        /// shape FormatActualSenseValues expects as its voltage argument.
        /// </summary>
        public override (bool, float) GetActualSenseVoltage()
        {
            bool worked = false;
            float actVoltage = 0.0f;
            try
            {
                var val = TopConActualControlValues?.GetSenseVoltage();
                if (val != null)
                {
                    actVoltage = val.Value;

                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualSenseVoltage failed: " + e.Message);
            }

            return (worked, actVoltage);
        }

        /// <summary>
        /// This reads the adjustable reference maximum from ReferenceValues. The maximum voltage
        /// used for display precision comes from the fixed characteristics instead, so the two can
        /// differ.
        /// </summary>
        public override (bool, float) GetVoltageUpperLimit()
        {
            bool worked = false;
            float maxVoltage = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetMaximumVoltage();
                if (refVal != null)
                {
                    maxVoltage = refVal.Value;
                    worked = true;
                }

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetVoltageUpperLimit failed: " + e.Message);
            }

            return (worked, maxVoltage);
        }

        /// <summary>
        /// A true result means only that the reference-values object existed and SetMaximumVoltage
        /// did not throw. The value is not range-checked or read back here, so a device that clamps
        /// or ignores it still produces true.
        /// </summary>
        public override bool SetVoltageUpperLimit(float voltageUpperLimit)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetMaximumVoltage(voltageUpperLimit);
                // The flag is assigned after the write. If SetMaximumVoltage throws, control jumps
                // to the catch block with worked still false.
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetVoltageUpperLimit failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This is the counterpart of GetVoltageUpperLimit and reads the adjustable minimum from
        /// the reference values, unscaled.
        /// </summary>
        public override (bool, float) GetVoltageLowerLimit()
        {
            bool worked = false;
            float minVolt = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetMinimumVoltage();
                if (refVal != null)
                {
                    minVolt = refVal.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetVoltageLowerLimit failed: " + e.Message);
            }

            return (worked, minVolt);
        }

        /// <summary>
        /// This follows the same success rule as SetVoltageUpperLimit. It does not compare the new
        /// lower limit with the current upper limit.
        /// </summary>
        public override bool SetVoltageLowerLimit(float voltageLowerLimit)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetMinimumVoltage(voltageLowerLimit);
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetVoltageLowerLimit failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This reads the voltage reference value, meaning the setpoint rather than the measured
        /// output that GetActualVoltage returns.
        /// </summary>
        public override (bool, float) GetActualReferenceVoltage()
        {
            bool worked = false;
            float refVolt = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetVoltage();
                if (refVal != null)
                {
                    refVolt = refVal.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualReferenceVoltage failed: " + e.Message);
            }

            return (worked, refVolt);
        }

        /// <summary>
        /// This writes the voltage setpoint unchanged. Whether it takes effect can depend on the
        /// reference source reported by GetReferenceVoltageSource, which this method does not
        /// check.
        /// </summary>
        public override bool SetReferenceVoltage(float referenceVoltage)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetVoltage(referenceVoltage);
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetReferenceVoltage failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// There are three distinct failure paths, each with its own log text. A null reading logs
        /// "could not query", an unmapped device origin logs "could not convert", and an exception
        /// logs "failed". All three return (false, ConstantZero).
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetReferenceVoltageSource()
        {
            bool ok = false;
            // ConstantZero is only a placeholder for the failure path. Check ok, because a genuine
            // ConstantZero origin and a failed read both return ConstantZero.
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetVoltageSource();

                if (val != null)
                {
                    (bool success, ReferenceValueOrigin  origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetReferenceVoltageSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetReferenceVoltageSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetReferenceVoltageSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This has the same structure as GetReferenceVoltageSource and queries the origin of the
        /// minimum voltage limit instead of the setpoint.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetVoltageMinimumSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetVoltageMinimumSource();

                if (val != null)
                {
                    (bool success, ReferenceValueOrigin  origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetVoltageMinimumSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetVoltageMinimumSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetVoltageMinimumSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This queries the origin of the maximum voltage limit. Failure handling and the fallback
        /// value match the other source getters.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetVoltageMaximumSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetVoltageMaximumSource();

                if (val != null)
                {
                    (bool success, ReferenceValueOrigin  origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetVoltageMaximumSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetVoltageMaximumSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetVoltageMaximumSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// The second tuple element is false both when modulation is disabled and when the query
        /// failed, so callers must check the first element before using it.
        /// </summary>
        public override (bool, bool) IsVoltageControlModulationEnabled()
        {
            bool ok = false;
            bool state = false;

            try
            {
                // When the device object is missing, a null here is logged with the same "could
                // not query" message as a null returned by the device.
                var val = TopConReferenceValueSource?.IsVoltageControlModulationEnabled();

                if (val != null)
                {
                    state = val.Value;
                    ok = true;
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:IsVoltageControlModulationEnabled : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:IsVoltageControlModulationEnabled failed: " + e.Message);
            }

            return (ok, state);
        }
        #endregion Actual Voltage


        #region Actual Current

        /// <summary>
        /// This returns the measured output current unscaled. Its tuple shape matches the
        /// currentRes argument of FormatActualValues.
        /// </summary>
        public override (bool, float) GetActualCurrent()
        {
            bool worked = false;
            float actCurrent = 0.0f;
            try
            {
                var val = TopConActualControlValues?.GetOutputCurrent();
                if (val != null)
                {
                    actCurrent = val.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualCurrent failed: " + e.Message);
            }

            return (worked, actCurrent);
        }

        /// <summary>
        /// This reads the adjustable minimum current. The log text names GetMinimumCurrent rather
        /// than this method, so search the log for that name.
        /// </summary>
        public override (bool, float) GetCurrentLowerLimit()
        {
            bool worked = false;
            float minCurrent = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetMinimumCurrent();
                if (refVal != null)
                {
                    minCurrent = refVal.Value;
                    worked = true;
                }

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetMinimumCurrent failed: " + e.Message);
            }

            return (worked, minCurrent);
        }

        /// <summary>
        /// The value is written unchanged. True means only that the reference-values object existed
        /// and the call did not throw.
        /// </summary>
        public override bool SetCurrentLowerLimit(float currentLowerLimit)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetMinimumCurrent(currentLowerLimit);
                worked = refValues != null;

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetCurrentLowerLimit failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This reads the adjustable maximum current. The display precision uses the characteristic
        /// current limits instead.
        /// </summary>
        public override (bool, float) GetCurrentUpperLimit()
        {
            bool worked = false;
            float maxCurrent = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetMaximumCurrent();
                if (refVal != null)
                {
                    maxCurrent = refVal.Value;
                    worked = true;
                }

            }
            catch (Exception e)
            {
                // The log text names GetMaximumCurrent rather than this method's name.
                Log.LogError("ControlValueBrokerDev:GetMaximumCurrent failed: " + e.Message);
            }

            return (worked, maxCurrent);
        }

        public override bool SetCurrentUpperLimit(float currentUpperLimit)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetMaximumCurrent(currentUpperLimit);
                worked = refValues != null;

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetCurrentUpperLimit failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This returns the current setpoint, as opposed to the measured current from
        /// GetActualCurrent.
        /// </summary>
        public override (bool, float) GetReferenceCurrent()
        {
            bool worked = false;
            float refCurrent = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetCurrent();

                if (refVal != null)
                {
                    refCurrent = refVal.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetReferenceCurrent failed: " + e.Message);
            }

            return (worked, refCurrent);
        }

        /// <summary>
        /// This writes the current setpoint unchanged, using the same success rule as the other
        /// reference setters.
        /// </summary>
        public override bool SetReferenceCurrent(float referenceCurrent)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetCurrent(referenceCurrent);
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetReferenceCurrent failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This maps the device origin of the current setpoint through ConvertReferenceValueOrigin.
        /// An origin not listed there becomes (false, ConstantZero).
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetReferenceCurrentSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetCurrentSource();

                if (val != null)
                {
                    (bool success, ReferenceValueOrigin  origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetReferenceCurrentSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetReferenceCurrentSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetReferenceCurrentSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This returns the origin of the minimum current limit, with the same three logged failure
        /// paths as the voltage source getters.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetCurrentMinimumSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetCurrentMinimumSource();

                if (val != null)
                {
                    (bool success, ReferenceValueOrigin  origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetCurrentMinimumSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetCurrentMinimumSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetCurrentMinimumSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This returns the origin of the maximum current limit. Check ok, because ConstantZero is
        /// both a real origin and the failure fallback.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetCurrentMaximumSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetCurrentMaximumSource();

                if (val != null)
                {
                    (bool success, ReferenceValueOrigin  origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetCurrentMaximumSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetCurrentMaximumSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetCurrentMaximumSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This reports the current-control modulation flag. A missing device object and a null
        /// device reply share the "could not query" log text.
        /// </summary>
        public override (bool, bool) IsCurrentControlModulationEnabled()
        {
            bool ok = false;
            bool state = false;

            try
            {
                var val = TopConReferenceValueSource?.IsCurrentControlModulationEnabled();

                if (val != null)
                {
                    state = val.Value;
                    ok = true;
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:IsCurrentControlModulationEnabled : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:IsCurrentControlModulationEnabled failed: " + e.Message);
            }

            return (ok, state);
        }

        #endregion Actual Current


        #region Actual Power

        /// <summary>
        /// The raw power is returned here without the division by 1000 that FormatActualValues
        /// applies. A reading of 2500 is therefore returned as 2500 but displayed as 2.5.
        /// </summary>
        public override (bool, float) GetActualPower()
        {
            bool worked = false;
            float actPower = 0.0f;
            try
            {
                var val = TopConActualControlValues?.GetOutputPower();
                if (val != null)
                {
                    actPower = val.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualPower failed: " + e.Message);
            }

            return (worked, actPower);
        }

        /// <summary>
        /// This returns the sense power unscaled. FormatActualSenseValues divides it by 1000 for
        /// display, just as it does for output power.
        /// </summary>
        public override (bool, float) GetActualSensePower()
        {
            bool worked = false;
            float actPower = 0.0f;
            try
            {
                var val = TopConActualControlValues?.GetSensePower();
                if (val != null)
                {
                    actPower = val.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualSensePower failed: " + e.Message);
            }

            return (worked, actPower);
        }

        /// <summary>
        /// This reads the adjustable minimum power from the reference values and passes it through
        /// without the display scaling.
        /// </summary>
        public override (bool, float) GetPowerLowerLimit()
        {
            bool worked = false;
            float minPower = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetMinimumPower();
                if (refVal != null)
                {
                    minPower = refVal.Value;
                    worked = true;
                }

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetPowerLowerLimit failed: " + e.Message);
            }

            return (worked, minPower);
        }

        /// <summary>
        /// This writes the minimum power unchanged. It does not compare the value with the maximum
        /// power.
        /// </summary>
        public override bool SetPowerLowerLimit(float powerLowerLimit)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetMinimumPower(powerLowerLimit);
                worked = refValues != null;

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetPowerLowerLimit failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This reads the adjustable maximum power. PowerSignificantDigits works from the current
        /// and voltage characteristics, not from this limit.
        /// </summary>
        public override (bool, float) GetPowerUpperLimit()
        {
            bool worked = false;
            float maxPower = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetMaximumPower();
                if (refVal != null)
                {
                    maxPower = refVal.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetPowerUpperLimit failed: " + e.Message);
            }

            return (worked, maxPower);
        }

        /// <summary>
        /// This uses the same success rule as the other limit setters: true once the
        /// reference-values object existed and the write did not throw.
        /// </summary>
        public override bool SetPowerUpperLimit(float powerUpperLimit)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetMaximumPower(powerUpperLimit);
                worked = refValues != null;

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetPowerUpperLimit failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This returns the power setpoint, unscaled, from the reference values.
        /// </summary>
        public override (bool, float) GetReferencePower()
        {
            bool worked = false;
            float refPower = 0.0f;

            try
            {
                var refVal = TopConReferenceValues?.GetPower();

                if (refVal != null)
                {
                    refPower = refVal.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetReferencePower failed: " + e.Message);
            }

            return (worked, refPower);
        }

        /// <summary>
        /// The setpoint is forwarded as given. No scaling by 1000 is applied on write, even though
        /// the display divides power by 1000.
        /// </summary>
        public override bool SetReferencePower(float referencePower)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetPower(referencePower);
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetReferencePower failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// Here var infers ReferenceValueOrigin from the converter's named tuple, so this is
        /// equivalent to the explicitly typed deconstruction in the voltage getters.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetReferencePowerSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetPowerSource();

                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetReferencePowerSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetReferencePowerSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetReferencePowerSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This returns the origin of the minimum power limit and follows the shared three-way
        /// failure logging.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetPowerMinimumSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetPowerMinimumSource();

                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetPowerMinimumSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetPowerMinimumSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetPowerMinimumSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This returns the origin of the maximum power limit, with (false, ConstantZero) on every
        /// failure path.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetPowerMaximumSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetPowerMaximumSource();

                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetPowerMaximumSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetPowerMaximumSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetPowerMaximumSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This reports the power-control modulation flag. The state stays false unless the device
        /// returns a value.
        /// </summary>
        public override (bool, bool) IsPowerControlModulationEnabled()
        {
            bool ok = false;
            bool state = false;

            try
            {
                var val = TopConReferenceValueSource?.IsPowerControlModulationEnabled();

                if (val != null)
                {
                    state = val.Value;
                    ok = true;
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:IsPowerControlModulationEnabled : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:IsPowerControlModulationEnabled failed: " + e.Message);
            }

            return (ok, state);
        }

        #endregion Actual Power

        #region Actual Load Resistance

        /// <summary>
        /// The measured load resistance is passed through unscaled. Unlike internal resistance,
        /// there is no milli conversion on this quantity, and its display uses fixed F4.
        /// </summary>
        public override (bool, float) GetActualLoadResistance()
        {
            bool worked = false;
            float actEutRes = 0.0f;
            try
            {
                var val = TopConActualControlValues?.GetLoadResistance();
                if (val != null)
                {
                    actEutRes = val.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualLoadResistance failed: " + e.Message);
            }

            return (worked, actEutRes);
        }

        /// <summary>
        /// Instance is dereferenced without ?. but inside the try block. A missing system instance
        /// therefore surfaces as a caught exception and a logged (false, 0.0f) rather than
        /// escaping.
        /// </summary>
        public override (bool, float) GetLoadResistanceUpperLimit()
        {
            bool ok = false;
            float limit = 0.0f;

            try
            {
                // The limits come from the fixed device characteristics, not from the adjustable
                // reference values, which is why the matching setters refuse.
                var sysChars = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetCharacteristics();
                if (sysChars != null)
                {
                    // The limit is assigned directly to a float, so the characteristics return a
                    // plain number here. A non-null sysChars is the only condition for ok.
                    var val = sysChars.GetMaximumLoadResistance();
                    limit = val;
                    ok = true;
                }

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetLoadResistanceUpperLimit failed: " + e.Message);
            }

            return (ok, limit);
        }

        /// <summary>
        /// Always returns false because the load-resistance limits are characteristics of the
        /// device and cannot be written.
        /// </summary>
        public override bool SetLoadResistanceUpperLimit(float resistanceUpperLimit)
        {
            // No device call and no log entry are made. The result is false for any input,
            // including values inside the characteristic range.
            bool worked = false;

            // not allowed
            return worked;
        }

        /// <summary>
        /// This is the lower counterpart of GetLoadResistanceUpperLimit, with the same unguarded
        /// Instance access inside try and no unit scaling.
        /// </summary>
        public override (bool, float) GetLoadResistanceLowerLimit()
        {
            bool ok = false;
            float limit = 0.0f;

            try
            {
                var sysChars = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetCharacteristics();
                if (sysChars != null)
                {
                    var val = sysChars.GetMinimumLoadResistance();
                    limit = val;
                    ok = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetLoadResistanceLowerLimit failed: " + e.Message);
            }

            return (ok, limit);
        }

        /// <summary>
        /// Always returns false for the same reason as SetLoadResistanceUpperLimit.
        /// </summary>
        public override bool SetLoadResistanceLowerLimit(float resistanceLowerLimit)
        {
            // This returns false unconditionally and leaves the device untouched, matching the
            // upper-limit setter.
            bool worked = false;

            // not allowed
            return worked;
        }

        /// <summary>
        /// The load-resistance setpoint is returned in the device unit. Unlike
        /// GetInternalResistance, it is not multiplied by any factor.
        /// </summary>
        public override (bool, float) GetReferenceLoadResistance()
        {
            bool worked = false;
            // On failure this getter returns -1 instead of the 0 used elsewhere. Callers should
            // still check ok and not test for the sentinel.
            float initVal = -1.0f;
            float refResistance = initVal;

            try
            {
                var val = TopConReferenceValues?.GetLoadResistance();
                if (val != null)
                {
                    refResistance = val.Value;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetReferenceLoadResistance failed: " + e.Message);
            }

            return (worked, refResistance);
        }

        /// <summary>
        /// This writes the load-resistance setpoint unscaled, so the caller must supply the same
        /// unit that GetReferenceLoadResistance returns.
        /// </summary>
        public override bool SetReferenceLoadResistance(float referenceResistance)
        {
            bool worked = false;

            try
            {
                var refValues = TopConReferenceValues;
                refValues?.SetLoadResistance(referenceResistance);
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetReferenceLoadResistance failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This returns the origin of the load-resistance setpoint. Unmapped origins and null
        /// replies both produce (false, ConstantZero).
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetReferenceLoadResistanceSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetLoadResistanceSource();

                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetReferenceLoadResistanceSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetReferenceLoadResistanceSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetReferenceLoadResistanceSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// This reports the load-resistance-control modulation flag. A missing ReferenceValueSource
        /// is logged as "could not query".
        /// </summary>
        public override (bool, bool) IsLoadResistanceControlModulationEnabled()
        {
            bool ok = false;
            bool state = false;

            try
            {
                var val = TopConReferenceValueSource?.IsLoadResistanceControlModulationEnabled();

                if (val != null)
                {
                    state = val.Value;
                    ok = true;
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:IsLoadResistanceControlModulationEnabled : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:IsLoadResistanceControlModulationEnabled failed: " + e.Message);
            }

            return (ok, state);
        }

        #endregion Actual Load Resistance

        #region Internal Resistance

        /// <summary>
        /// The read value is scaled into milliohms before being returned. FormatActualValues
        /// formats the intResistanceRes value with a digit count computed for that milliohm scale.
        /// </summary>
        public override (bool, float) GetInternalResistance()
        {
            bool worked = false;
            // The -1 fallback matches GetReferenceLoadResistance rather than the 0 used by most
            // getters. It is not multiplied, so a failure returns -1 and not -1000.
            float initVal = -1.0f;
            float refResistance = initVal;

            try
            {
                var val = TopConReferenceValues?.GetInternalResistance();
                if (val != null)
                {
                    // Ohms are converted to milliohms here. SetInternalResistance applies the
                    // inverse factor.
                    refResistance = val.Value * MilliToOhmFactor;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetInternalResistance failed: " + e.Message);
            }

            return (worked, refResistance);
        }

        public override bool SetInternalResistance(float internalResistance)
        {
            bool worked = false;

            try
            {
                //milli ohm -> ohm
                var refValues = TopConReferenceValues;
                // With ?., the argument, including the multiplication, is evaluated only when
                // refValues is not null. For example, 50 is sent as 50 * 1e-3 = 0.05.
                refValues?.SetInternalResistance(internalResistance * OhmToMilliFactor);
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetInternalResistance failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// This returns the origin of the internal-resistance setpoint, with the same conversion
        /// and logging as the other source getters.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetInternalResistanceSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetInternalResistanceSource();

                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetInternalResistanceSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetInternalResistanceSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetInternalResistanceSource failed: " + e.Message);
            }

            return (ok, source);
        }

        #endregion Internal Resistance

        #region Internal Conductance

        /// <summary>
        /// The -1 fallback is kept unscaled on failure, the same as in GetInternalResistance.
        /// </summary>
        public override (bool, float) GetInternalConductance()
        {
            bool worked = false;
            float initVal = -1.0f;
            float refConductance = initVal;

            try
            {
                var val = TopConReferenceValues?.GetInternalConductance();
                if (val != null)
                {
                    // Siemens are converted to millisiemens here, so 0.004 S is returned as 4 mS.
                    refConductance = val.Value * MilliToSiemensFactor;
                    worked = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetInternalConductance failed: " + e.Message);
            }

            return (worked, refConductance);
        }

        public override bool SetInternalConductance(float internalConductance)
        {
            bool worked = false;

            try
            {
                //milli sim -> sim
                var refValues = TopConReferenceValues;
                // For example, an input of 4 is sent as 4 * 1e-3 = 0.004, the inverse of the read
                // in GetInternalConductance.
                refValues?.SetInternalConductance(internalConductance * SiemensToMilliFactor);
                worked = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetInternalConductance failed: " + e.Message);
            }

            return worked;
        }

        /// <summary>
        /// The maximum comes from the fixed characteristics, not the reference values. Instance is
        /// dereferenced without ?. inside try, so a missing instance becomes a logged (false,
        /// 0.0f).
        /// </summary>
        public override (bool, float) GetInternalConductanceUpperLimit()
        {
            bool ok = false;
            float limit = 0.0f;

            try
            {
                var sysChars = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetCharacteristics();
                if (sysChars != null)
                {
                    var val = sysChars.GetMaximumInternalConductance();
                    // The limits are scaled with the same factor, so they can be compared
                    // directly with the value from GetInternalConductance.
                    limit = val * MilliToSiemensFactor;
                    ok = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetInternalConductanceUpperLimit failed: " + e.Message);
            }

            return (ok, limit);
        }

        /// <summary>
        /// The lower limit is scaled by the same factor as the upper limit and the read value. For
        /// example, 0.001 becomes 1.
        /// </summary>
        public override (bool, float) GetInternalConductanceLowerLimit()
        {
            bool ok = false;
            float limit = 0.0f;

            try
            {
                var sysChars = Ixmeto.G5.Api.System.G5FactorySystem.Instance.GetCharacteristics();
                if (sysChars != null)
                {
                    var val = sysChars.GetMinimumInternalConductance();
                    limit = val * MilliToSiemensFactor;
                    ok = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetInternalConductanceLowerLimit failed: " + e.Message);
            }

            return (ok, limit);
        }

        /// <summary>
        /// This returns the origin of the internal-conductance setpoint. Check ok, because
        /// ConstantZero doubles as the failure fallback.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetInternalConductanceSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetInternalConductanceSource();

                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetInternalConductanceSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetInternalConductanceSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetInternalConductanceSource failed: " + e.Message);
            }

            return (ok, source);
        }

        #endregion Internal Conductance

        #region Control Mode

        /// <summary>
        /// This method does not update Model. It only returns the converted mode with its flag.
        /// </summary>
        public override (bool, ControlMode) GetActualControlMode()
        {
            bool ok = false;
            ControlMode result = default(ControlMode);

            try
            {
                // This calls the overload that always yields a value, so an unknown device mode
                // becomes default(ControlMode) while ok is still true.
                ControllerMode? val = TopConReferenceValues?.GetControllerMode();
                if (val != null)
                {
                    Ixmeto.G5.Common.ControllerMode topConVal = val.Value;
                    // Because the argument is the device enum, overload resolution picks the
                    // converter that returns a bare ControlMode. Passing the service enum would
                    // pick the tuple-returning overload instead.
                    result = ConvertControlMode(topConVal);
                    ok = true;
                }

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualControlMode failed: " + e.Message);
            }

            return (ok, result);
        }

        /// <summary>
        /// The conversion runs before the device object is fetched. An unmapped service mode is
        /// logged and returns false without any device call.
        /// </summary>
        public override bool SetNewControlMode(ControlMode newMode)
        {
            bool ok = false;

            try
            {
                (bool success, ControllerMode topConVal) = ConvertControlMode(newMode);
                if (success)
                {
                    var refValues = TopConReferenceValues;
                    // The device mode is written only after a successful conversion, so the
                    // PowerControlled placeholder from a failed conversion never reaches the
                    // device.
                    refValues?.SetControllerMode(topConVal);
                    ok = refValues != null;
                }
                else
                {
                    Log.LogError($"ControlValueBrokerDev:SetNewControlMode conversion failed of mode {newMode}"); ;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetNewControlMode failed: " + e.Message);
            }

            return ok;
        }

        /// <summary>
        /// This returns the origin of the controller mode. It shares the three failure paths and
        /// the ConstantZero fallback with the other source getters.
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetControlModeSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetControllerModeSource();

                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);
                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetControlModeSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetControlModeSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetControlModeSource failed: " + e.Message);
            }

            return (ok, source);
        }

        /// <summary>
        /// The status is read from OutputControl, not from the reference values. An unmapped device
        /// status is logged as "could not convert" and returned as (false, Off).
        /// </summary>
        public override (bool, ControllerStatus) GetActControllerStatus()
        {
            bool ok = false;
            // Off is only a placeholder for the failure path. Check ok to tell it apart from
            // a real Off status.
            ControllerStatus result = ControllerStatus.Off;

            try
            {
                var val = TopConOutputControl?.GetControllerStatus();

                if (val != null)
                {
                    (bool success, ControllerStatus status) = ConvertControllerStatus(val.Value);
                    if (success)
                    {
                        result = status;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetActControllerStatus : could not convert status ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetActControllerStatus : could not query status ");
                }

            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActControllerStatus failed: " + e.Message);
            }

            return (ok, result);
        }

        /// <summary>
        /// The flag is read from OutputControl. Its second element is false both when the limit is
        /// inactive and when the query failed.
        /// </summary>
        public override (bool, bool) IsSenseVoltageLimitActive()
        {
            bool ok = false;
            bool state = false;

            try
            {
                var val = TopConOutputControl?.IsSenseVoltageLimitActive();
                if (val != null)
                {
                    state = val.Value;
                    ok = true;
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:IsSenseVoltageLimitActive : could not query status ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:IsSenseVoltageLimitActive failed: " + e.Message);
            }

            return (ok, state);
        }

        /// <summary>
        /// This is the sense-power counterpart of IsSenseVoltageLimitActive, with identical null
        /// and exception handling.
        /// </summary>
        public override (bool, bool) IsSensePowerLimitActive()
        {
            bool ok = false;
            bool state = false;

            try
            {
                var val = TopConOutputControl?.IsSensePowerLimitActive();
                if (val != null)
                {
                    state = val.Value;
                    ok = true;
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:IsSensePowerLimitActive : could not query status ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:IsSensePowerLimitActive failed: " + e.Message);
            }

            return (ok, state);
        }
        #endregion Control Mode

        #region EUT Control Mode

        /// <summary>
        /// Unlike GetActualControlMode, this reads the EUT mode, which has only two mapped values.
        /// The constructor seeds Model.EquipmentUnderTestControlMode with default(EutControlMode),
        /// but this getter does not write Model.
        /// </summary>
        public override (bool, EutControlMode) GetActualEutControlMode()
        {
            bool ok = false;
            EutControlMode result = default(EutControlMode);

            try
            {
                var val = TopConReferenceValues?.GetEquipmentUnderTestControlMode();
                if (val != null)
                {
                    Ixmeto.G5.Common.EquipmentUnderTestControlMode topConVal = val.Value;
                    // An unknown device EUT mode maps silently to default(EutControlMode) and is
                    // reported with ok set to true.
                    result = ConvertLoadResistanceControlMode(topConVal);
                    ok = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetActualEutControlMode failed: " + e.Message);
            }

            return (ok, result);
        }

        /// <summary>
        /// Unlike SetNewControlMode, there is no conversion-failure branch. Any input reaches the
        /// device, and the result depends only on whether the reference-values object existed.
        /// </summary>
        public override bool SetNewEutControlMode(EutControlMode newMode)
        {
            bool ok = false;

            try
            {
                // This overload never signals failure, so an unknown service value is sent to the
                // device as Undefined.
                Ixmeto.G5.Common.EquipmentUnderTestControlMode topConVal = ConvertLoadResistanceControlMode(newMode);
                var refValues = TopConReferenceValues;
                refValues?.SetEquipmentUnderTestControlMode(topConVal);
                ok = refValues != null;
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:SetNewEutControlMode failed: " + e.Message);
            }

            return ok;
        }

        /// <summary>
        /// This returns the origin of the EUT control mode. Unmapped origins are logged and
        /// reported as (false, ConstantZero).
        /// </summary>
        public override (bool, ReferenceValueOrigin) GetEquipmentUnderTestControlModeSource()
        {
            bool ok = false;
            ReferenceValueOrigin source = ReferenceValueOrigin.ConstantZero;

            try
            {
                var val = TopConReferenceValueSource?.GetEquipmentUnderTestControlModeSource();
                if (val != null)
                {
                    (bool success, var origin) = ConvertReferenceValueOrigin(val.Value);

                    if (success)
                    {
                        source = origin;
                        ok = true;
                    }
                    else
                    {
                        Log.LogError("ControlValueBrokerDev:GetEquipmentUnderTestControlModeSource : could not convert origin ");
                    }
                }
                else
                {
                    Log.LogError("ControlValueBrokerDev:GetEquipmentUnderTestControlModeSource : could not query origin ");
                }
            }
            catch (Exception e)
            {
                Log.LogError("ControlValueBrokerDev:GetEquipmentUnderTestControlModeSource failed: " + e.Message);
            }

            return (ok, source);
        }


        #endregion EUT Control Mode


        #region Helpers

        /// <summary>
        ///  Converts ControlMode of Top Con to ControlMode of WebAPI
        /// </summary>
        private ControlMode ConvertControlMode(Ixmeto.G5.Common.ControllerMode mode)
        {
            // Any device mode not listed below yields default(ControlMode), and the caller cannot
            // tell this apart from a real mapping.
            ControlMode result = default(ControlMode);

            // There are four mapped cases, each copying the same-named member across enums. Adding
            // a device mode requires a new case here, or it falls into default.
            switch (mode)
            {
                case Ixmeto.G5.Common.ControllerMode.VoltageControlled:
                    result = ControlMode.VoltageControlled;
                    break;
                case Ixmeto.G5.Common.ControllerMode.CurrentControlled:
                    result = ControlMode.CurrentControlled;
                    break;
                case Ixmeto.G5.Common.ControllerMode.PowerControlled:
                    result = ControlMode.PowerControlled;
                    break;
                case Ixmeto.G5.Common.ControllerMode.ResistanceControlled:
                    result = ControlMode.ResistanceControlled;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        ///  Converts ControlMode from WebAPI to ControlMode of Top Con
        /// </summary>
        private (bool ok, ControllerMode mode) ConvertControlMode(ControlMode mode)
        {
            // PowerControlled here is only the placeholder returned alongside success == false. It
            // must not be applied to the device.
            ControllerMode result = Ixmeto.G5.Common.ControllerMode.PowerControlled;
            // The flag starts false and only a listed case sets it. The default branch therefore
            // returns (false, PowerControlled).
            bool success = false;

            // There is one case per mapped service mode. Any other value, including
            // default(ControlMode) if it is not one of these four, yields failure.
            switch (mode)
            {
                case ControlMode.VoltageControlled:
                    result = Ixmeto.G5.Common.ControllerMode.VoltageControlled;
                    success = true;
                    break;
                case ControlMode.CurrentControlled:
                    result = Ixmeto.G5.Common.ControllerMode.CurrentControlled;
                    success = true;
                    break;
                case ControlMode.PowerControlled:
                    result = Ixmeto.G5.Common.ControllerMode.PowerControlled;
                    success = true;
                    break;
                case ControlMode.ResistanceControlled:
                    result = Ixmeto.G5.Common.ControllerMode.ResistanceControlled;
                    success = true;
                    break;
                default:
                    break;
            }

            return (success, result);
        }

        /// <summary>
        /// Converts LoadResistanceControlMode of Top Con to ControlMode of WebAPI
        /// </summary>
        private EutControlMode ConvertLoadResistanceControlMode(Ixmeto.G5.Common.EquipmentUnderTestControlMode mode)
        {
            // Any device value other than VoltageControlled or CurrentControlled yields
            // default(EutControlMode).
            EutControlMode result = default(EutControlMode);

            // Only VoltageControlled and CurrentControlled are mapped. Undefined and any other
            // device value fall through to the default result.
            switch (mode)
            {
                case Ixmeto.G5.Common.EquipmentUnderTestControlMode.VoltageControlled:
                    result = EutControlMode.VoltageControlled;
                    break;
                case Ixmeto.G5.Common.EquipmentUnderTestControlMode.CurrentControlled:
                    result = EutControlMode.CurrentControlled;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        ///  Converts ControlMode of WebAPI to LoadResistanceControlMode from Top Con
        /// </summary>
        private Ixmeto.G5.Common.EquipmentUnderTestControlMode ConvertLoadResistanceControlMode(EutControlMode mode)
        {
            // Undefined is the fallback, so any unlisted service value sets the EUT control mode
            // to Undefined.
            Ixmeto.G5.Common.EquipmentUnderTestControlMode result = Ixmeto.G5.Common.EquipmentUnderTestControlMode.Undefined;

            // A round trip is not guaranteed. A device value of Undefined reads as
            // default(EutControlMode), and writing that back sends Undefined only if the default
            // is not one of the two listed service values.
            switch (mode)
            {
                case EutControlMode.VoltageControlled:
                    result = Ixmeto.G5.Common.EquipmentUnderTestControlMode.VoltageControlled;
                    break;
                case EutControlMode.CurrentControlled:
                    result = Ixmeto.G5.Common.EquipmentUnderTestControlMode.CurrentControlled;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// This translates a device reference-value origin into the service enum. Five origins are
        /// mapped, and the flag lets callers tell a real ConstantZero from an unmapped value.
        /// </summary>
        private (bool ok, ReferenceValueOrigin origin) ConvertReferenceValueOrigin(Ixmeto.G5.Common.ReferenceValueOrigin topConOrigin)
        {
            ReferenceValueOrigin convertedValue = ReferenceValueOrigin.ConstantZero;

            // The default branch is the only path that clears success. Every listed origin maps
            // one-to-one onto a service origin.
            var success = true;

            // Each listed case copies the same-named member across enums. A new device origin must
            // be added here, or every source getter will report it as a conversion failure.
            switch (topConOrigin)
            {
                case Ixmeto.G5.Common.ReferenceValueOrigin.ConstantZero:
                    convertedValue = ReferenceValueOrigin.ConstantZero;
                    break;
                case Ixmeto.G5.Common.ReferenceValueOrigin.AnalogDigitalInterface:
                    // The analog or digital interface of the device.
                    convertedValue = ReferenceValueOrigin.AnalogDigitalInterface;
                    break;
                case Ixmeto.G5.Common.ReferenceValueOrigin.TalkInterface:
                    // The Talk interface: the host software, the HMI or this Web API.
                    convertedValue = ReferenceValueOrigin.TalkInterface;
                    break;
                case Ixmeto.G5.Common.ReferenceValueOrigin.FunctionGenerator:
                    convertedValue = ReferenceValueOrigin.FunctionGenerator;
                    break;
                case Ixmeto.G5.Common.ReferenceValueOrigin.Hil:
                    convertedValue = ReferenceValueOrigin.Hil;
                    break;
                default:
                    success = false;
                    break;
            }

            // This builds the same tuple that (success, convertedValue) would. The element names
            // ok and origin come from the method's return type.
            var result = new ValueTuple<bool, ReferenceValueOrigin>(success, convertedValue);

            return result;
        }

        /// <summary>
        /// This translates the device controller status into the service enum. It maps eleven
        /// statuses, and any other value sets the flag to false.
        /// </summary>
        private (bool ok, ControllerStatus status) ConvertControllerStatus(Ixmeto.G5.Common.ControllerStatus topConControllerStatus)
        {
            // Off is the fallback for unknown statuses and is reported together with success
            // == false. Every listed status maps one-to-one.
            ControllerStatus convertedStatus = ControllerStatus.Off;
            var success = true;

            // There are minimum, set and maximum cases for voltage, current and power, but only a
            // set case for resistance. A device resistance minimum or maximum status would fall
            // into default.
            switch (topConControllerStatus)
            {
                case Ixmeto.G5.Common.ControllerStatus.Off:
                    convertedStatus = ControllerStatus.Off;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.VoltageControlMinimum:
                    convertedStatus = ControllerStatus.VoltageControlMinimum;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.VoltageControlSet:
                    convertedStatus = ControllerStatus.VoltageControlSet;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.VoltageControlMaximum:
                    convertedStatus = ControllerStatus.VoltageControlMaximum;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.CurrentControlMinimum:
                    convertedStatus = ControllerStatus.CurrentControlMinimum;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.CurrentControlSet:
                    convertedStatus = ControllerStatus.CurrentControlSet;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.CurrentControlMaximum:
                    convertedStatus = ControllerStatus.CurrentControlMaximum;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.PowerControlMinimum:
                    convertedStatus = ControllerStatus.PowerControlMinimum;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.PowerControlSet:
                    convertedStatus = ControllerStatus.PowerControlSet;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.PowerControlMaximum:
                    convertedStatus = ControllerStatus.PowerControlMaximum;
                    break;
                case Ixmeto.G5.Common.ControllerStatus.ResistanceControlSet:
                    convertedStatus = ControllerStatus.ResistanceControlSet;
                    break;
                default:
                    success = false;
                    break;
            }

            // On failure the tuple is (false, Off), which GetActControllerStatus logs and returns
            // unchanged.
            var result = new ValueTuple<bool, ControllerStatus>(success, convertedStatus);

            return result;
        }
        #endregion Helpers
    }
}
