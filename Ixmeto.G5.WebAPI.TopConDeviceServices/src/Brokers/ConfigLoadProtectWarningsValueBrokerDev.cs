/*
 * Reads and writes the device's load-protection warning settings for voltage, current and power,
 * overriding the broker base's accessors. Each accessor reaches the matching protection object
 * from the G5FactorySystem singleton through one of three private properties. Those properties
 * repeat the whole lookup on every access and cache nothing. Getters return a (success, value)
 * tuple and setters return a bool. A null anywhere in the chain, or any exception, counts as
 * failure, and exceptions are logged, not rethrown. The "warnings active" pair treats maximum and
 * minimum observation as a single switch.
 */
using Ixmeto.G5.Api.System;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    /// <summary>
    /// Implementation class to directly (no simulation) call the api of the G5 device
    /// to read and write the data handled by ConfigLoadProtectWarningsValueBrokerBase.
    /// More documentation see ConfigLoadProtectWarningsValueBrokerBase
    /// </summary>
    public class ConfigLoadProtectWarningsValueBrokerDev : ConfigLoadProtectLWarningsValueBrokerBase
    {
        /// <summary>
        /// Provide the global system voltage protection values
        /// </summary>
        private VoltageLoadProtection? TopConProtectVoltageValues
        {
            // Every read evaluates the full chain again, so two touches of this property within
            // one method can land on different objects, or on null, if the singleton or its load
            // protection changes in between. Null at any step yields null.
            get
            {
                return G5FactorySystem.Instance?.GetLoadProtection()?.GetVoltageLoadProtection();
            }
        }

        /// <summary>
        /// Provide the global system current protection values
        /// </summary>
        private CurrentLoadProtection? TopConProtectCurrentValues
        {
            // Same per-access lookup as the voltage property, ending at the current protection
            // object. It yields null if the singleton or its load protection is absent.
            get
            {
                return G5FactorySystem.Instance?.GetLoadProtection()?.GetCurrentLoadProtection();
            }
        }

        /// <summary>
        /// Provide the global system power protection values
        /// </summary>
        private PowerLoadProtection? TopConProtectPowerValues
        {
            // Same per-access lookup, ending at the power protection object. No value is kept
            // between calls.
            get
            {
                return G5FactorySystem.Instance?.GetLoadProtection()?.GetPowerLoadProtection();
            }
        }


        /// <summary>
        /// Constructor. Calles th base class for object initialization
        /// </summary>
        /// <param name="valPropagator">The ConfigLoadProtectWarningsValue propagator instance</param>
        /// <param name="connectionMgr">the current comm connection to the deviece or webApi instance respectively</param>
        /// <param name="settings">Strongly typed application settings</param>
        public ConfigLoadProtectWarningsValueBrokerDev(IConfigLoadProtectWarningsValuePropagator valPropagator,
                                                      ITargetConnectionManager connectionMgr,
                                                      IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
        }

        #region Interface Functions....

        // ----------------------------------------
        // Load protection Voltage:
        // ----------------------------------------

        public override (bool, float) GetVoltageUpperLimit()
        {
            // On failure the value stays 0, so callers must test the first tuple item rather than
            // read 0 as a configured limit.
            bool isSuccess = false;
            float upperLimit = 0;

            try
            {
                // The null-conditional lifts the device result to float?, so a missing protection
                // object skips the device call and shows up as null instead of an exception.
                float? val = TopConProtectVoltageValues?.GetUpperWarningTripLimit();
                if (val != null)
                {
                    // The cast cannot fail because the null test just passed.
                    upperLimit = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. isSuccess stays false and the default 0 is
                // returned.
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetVoltageUpperLimit failed: " + ex.Message);
            }

            return (isSuccess, upperLimit);
        }

        public override bool SetVoltageUpperLimit(float upperLimit)
        {

            bool isSuccess = false;
            try
            {
                // If the property yields null, the write is skipped without error, and the next
                // line turns that case into false.
                TopConProtectVoltageValues?.SetUpperWarningTripLimit(upperLimit);
                // The property is looked up a second time here. True therefore means the write did
                // not throw and the protection object was reachable on this second lookup. The
                // value is not read back to confirm it.
                isSuccess = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                // Any exception from the device call ends here, leaving isSuccess false.
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetVoltageUpperLimit failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetVoltageLowerLimit()
        {
            // Same pattern as GetVoltageUpperLimit: the result is (false, 0) when the protection
            // object is missing or the call throws.
            bool isSuccess = false;
            float lowerLimit = 0;

            try
            {
                float? val = TopConProtectVoltageValues?.GetLowerWarningTripLimit();
                if (val != null)
                {
                    lowerLimit = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetVoltageLowerLimit failed: " + ex.Message);
            }

            return (isSuccess, lowerLimit);
        }

        public override bool SetVoltageLowerLimit(float lowerLimit)
        {
            bool isSuccess = false;
            try
            {
                // Write then re-check, as in SetVoltageUpperLimit. A null chain skips the write
                // and returns false.
                TopConProtectVoltageValues?.SetLowerWarningTripLimit(lowerLimit);
                isSuccess = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetVoltageLowerLimit failed: " + ex.Message);
            }

            return isSuccess;
        }


        public override (bool, float) GetVoltageUpperLimitWarningDelayMs()
        {
            bool isSuccess = false;
            // The delay is passed through as the device returns it, with no unit conversion in
            // this method.
            float delayInMs = 0f;

            try
            {
                float? val = TopConProtectVoltageValues?.GetUpperWarningTripLimitDelay();
                if (val != null)
                {
                    delayInMs = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetVoltageUpperLimitWarningDelayMs failed: " + ex.Message);
            }

            return (isSuccess, delayInMs);
        }
        public override bool SetVoltageUpperLimitWarningDelayMs(float delayMs)
        {
            bool isSuccess = false;
            try
            {
                // The delay is forwarded unchanged. This method does no range check, so any float
                // the caller supplies reaches the device call.
                TopConProtectVoltageValues?.SetUpperWarningTripLimitDelay(delayMs);
                isSuccess = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetVoltageUpperLimitWarningDelayMs failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetVoltageLowerLimitWarningDelayMs()
        {
            bool isSuccess = false;
            float delayInMs = 0f;

            try
            {
                // Same null gating as the other getters. A missing protection object yields
                // (false, 0).
                float? val = TopConProtectVoltageValues?.GetLowerWarningTripLimitDelay();
                if (val != null)
                {
                    delayInMs = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetVoltageLowerLimitWarningDelayMs failed: " + ex.Message);
            }

            return (isSuccess, delayInMs);
        }

        public override bool SetVoltageLowerLimitWarningDelayMs(float delayMs)
        {
            bool isSuccess = false;
            try
            {
                // Write then fresh lookup for success, as in the other setters.
                TopConProtectVoltageValues?.SetLowerWarningTripLimitDelay(delayMs);
                isSuccess = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetVoltageLowerLimitWarningDelayMs failed: " + ex.Message);
            }

            return isSuccess;
        }
        public override (bool, bool) GetVoltageWarningsActive()
        {
            bool isSuccess = false;
            // Defaults to true, so a failed read returns (false, true). Only the success flag
            // separates that from a real "both enabled" answer.
            bool enable = true;

            try
            {
                // The two flags are read separately, and each read performs its own lookup of the
                // protection object.
                bool? maxObservationEnabled = TopConProtectVoltageValues?.IsMaximumObservationEnabled();
                bool? minObservationEnabled = TopConProtectVoltageValues?.IsMinimumObservationEnabled();
                // If either read is null, neither flag is used and the result stays (false, true).
                if (maxObservationEnabled != null && minObservationEnabled != null)
                {
                    // The two flags collapse into one. For example, maximum enabled and minimum
                    // disabled gives false, so a mixed device state reads as inactive.
                    enable = maxObservationEnabled.Value && minObservationEnabled.Value;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetVoltageWarningsActive failed: " + ex.Message);
            }

            return (isSuccess, enable);
        }
        public override bool SetVoltageWarningsActive(bool enable)
        {
            bool isSuccess = false;
            try
            {
                // Maximum and minimum observation are always switched together. This method cannot
                // change only one side.
                if (enable)
                {
                    // If the first call throws, the second is never attempted, so the device may
                    // be left with only the maximum side changed while the method returns false.
                    TopConProtectVoltageValues?.EnableMaximumObservation();
                    TopConProtectVoltageValues?.EnableMinimumObservation();
                }
                else
                {
                    TopConProtectVoltageValues?.DisableMaximumObservation();
                    TopConProtectVoltageValues?.DisableMinimumObservation();
                }
                // True only says the protection object was reachable after the calls and none of
                // them threw. The flags are not read back.
                isSuccess = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetVoltageLimitsActive failed: " + ex.Message);
            }

            return isSuccess;
        }

        // ------------------------------
        // Load protection Current:
        // ------------------------------

        public override (bool, float) GetCurrentUpperLimit()
        {
            // Same shape as the voltage getters, reading through the current protection object.
            // Failure gives (false, 0).
            bool isSuccess = false;
            float upperLimit = 0;

            try
            {
                float? val = TopConProtectCurrentValues?.GetUpperWarningTripLimit();
                if (val != null)
                {
                    upperLimit = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetCurrentUpperLimit failed: " + ex.Message);
            }

            return (isSuccess, upperLimit);
        }

        public override bool SetCurrentUpperLimit(float upperLimit)
        {
            bool isSuccess = false;
            try
            {
                // Write then fresh lookup. A null chain skips the write and yields false.
                TopConProtectCurrentValues?.SetUpperWarningTripLimit(upperLimit);
                isSuccess = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetCurrentUpperLimit failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetCurrentLowerLimit()
        {
            bool isSuccess = false;
            float lowerLimit = 0;

            try
            {
                float? val = TopConProtectCurrentValues?.GetLowerWarningTripLimit();
                if (val != null)
                {
                    lowerLimit = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetCurrentLowerLimit failed: " + ex.Message);
            }

            return (isSuccess, lowerLimit);
        }

        public override bool SetCurrentLowerLimit(float lowerLimit)
        {
            bool isSuccess = false;
            try
            {
                TopConProtectCurrentValues?.SetLowerWarningTripLimit(lowerLimit);
                isSuccess = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetCurrentLowerLimit failed: " + ex.Message);
            }

            return isSuccess;
        }


        public override (bool, float) GetCurrentUpperLimitWarningDelayMs()
        {
            bool isSuccess = false;
            // Failure returns (false, 0). The delay is not converted.
            float delayInMs = 0f;

            try
            {
                float? val = TopConProtectCurrentValues?.GetUpperWarningTripLimitDelay();
                if (val != null)
                {
                    delayInMs = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetCurrentUpperLimitWarningDelayMs failed: " + ex.Message);
            }

            return (isSuccess, delayInMs);
        }
        public override bool SetCurrentUpperLimitWarningDelayMs(float delayMs)
        {
            bool isSuccess = false;
            try
            {
                // Forwarded unchanged with no range check, as for the voltage delays.
                TopConProtectCurrentValues?.SetUpperWarningTripLimitDelay(delayMs);
                isSuccess = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetCurrentUpperLimitWarningDelayMs failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetCurrentLowerLimitWarningDelayMs()
        {
            bool isSuccess = false;
            float delayInMs = 0f;

            try
            {
                float? val = TopConProtectCurrentValues?.GetLowerWarningTripLimitDelay();
                if (val != null)
                {
                    delayInMs = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetCurrentLowerLimitWarningDelayMs failed: " + ex.Message);
            }

            return (isSuccess, delayInMs);
        }

        public override bool SetCurrentLowerLimitWarningDelayMs(float delayMs)
        {
            bool isSuccess = false;
            try
            {
                TopConProtectCurrentValues?.SetLowerWarningTripLimitDelay(delayMs);
                isSuccess = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetCurrentLowerLimitWarningDelayMs failed: " + ex.Message);
            }

            return isSuccess;
        }
        public override (bool, bool) GetCurrentWarningsActive()
        {
            bool isSuccess = false;
            // As for voltage, a failed read returns (false, true), so the success flag must be
            // checked first.
            bool enable = true;

            try
            {
                bool? maxObservationEnabled = TopConProtectCurrentValues?.IsMaximumObservationEnabled();
                bool? minObservationEnabled = TopConProtectCurrentValues?.IsMinimumObservationEnabled();
                // Both flags must be non-null, and the reported state is their AND. Maximum on and
                // minimum off reads as false.
                if (maxObservationEnabled != null && minObservationEnabled != null)
                {
                    enable = maxObservationEnabled.Value && minObservationEnabled.Value;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetCurrentLimitsActive failed: " + ex.Message);
            }

            return (isSuccess, enable);
        }
        public override bool SetCurrentWarningsActive(bool enable)
        {
            bool isSuccess = false;
            try
            {
                // Both current observation sides are switched together. An exception after the
                // first call leaves the two sides out of step.
                if (enable)
                {
                    TopConProtectCurrentValues?.EnableMaximumObservation();
                    TopConProtectCurrentValues?.EnableMinimumObservation();
                }
                else
                {
                    TopConProtectCurrentValues?.DisableMaximumObservation();
                    TopConProtectCurrentValues?.DisableMinimumObservation();
                }
                isSuccess = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetCurrentLimitsActive failed: " + ex.Message);
            }

            return isSuccess;
        }


        // ----------------------------------------
        // Load protection Power:
        // ----------------------------------------

        public override (bool, float) GetPowerUpperLimit()
        {
            // Failure returns (false, 0), read through the power protection object.
            bool isSuccess = false;
            float upperLimit = 0;

            try
            {
                float? val = TopConProtectPowerValues?.GetUpperWarningTripLimit();
                if (val != null)
                {
                    upperLimit = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetPowerUpperLimit failed: " + ex.Message);
            }

            return (isSuccess, upperLimit);
        }

        public override bool SetPowerUpperLimit(float upperLimit)
        {

            bool isSuccess = false;
            try
            {
                // A null chain skips the write, and the following lookup turns that into false.
                TopConProtectPowerValues?.SetUpperWarningTripLimit(upperLimit);
                isSuccess = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetPowerUpperLimit failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetPowerLowerLimit()
        {
            bool isSuccess = false;
            float lowerLimit = 0;

            try
            {
                float? val = TopConProtectPowerValues?.GetLowerWarningTripLimit();
                if (val != null)
                {
                    lowerLimit = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetPowerLowerLimit failed: " + ex.Message);
            }

            return (isSuccess, lowerLimit);
        }

        public override bool SetPowerLowerLimit(float lowerLimit)
        {
            bool isSuccess = false;
            try
            {
                TopConProtectPowerValues?.SetLowerWarningTripLimit(lowerLimit);
                isSuccess = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetPowerLowerLimit failed: " + ex.Message);
            }

            return isSuccess;
        }


        public override (bool, float) GetPowerUpperLimitWarningDelayMs()
        {
            bool isSuccess = false;
            // Delay passes through unconverted, and failure gives (false, 0).
            float delayInMs = 0f;

            try
            {
                float? val = TopConProtectPowerValues?.GetUpperWarningTripLimitDelay();
                if (val != null)
                {
                    delayInMs = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetPowerUpperLimitWarningDelayMs failed: " + ex.Message);
            }

            return (isSuccess, delayInMs);
        }
        public override bool SetPowerUpperLimitWarningDelayMs(float delayMs)
        {
            bool isSuccess = false;
            try
            {
                // No range check in this method. The delay reaches the device call unchanged.
                TopConProtectPowerValues?.SetUpperWarningTripLimitDelay(delayMs);
                isSuccess = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetPowerUpperLimitWarningDelayMs failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetPowerLowerLimitWarningDelayMs()
        {
            bool isSuccess = false;
            float delayInMs = 0f;

            try
            {
                float? val = TopConProtectPowerValues?.GetLowerWarningTripLimitDelay();
                if (val != null)
                {
                    delayInMs = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetPowerLowerLimitWarningDelayMs failed: " + ex.Message);
            }

            return (isSuccess, delayInMs);
        }

        public override bool SetPowerLowerLimitWarningDelayMs(float delayMs)
        {
            bool isSuccess = false;
            try
            {
                TopConProtectPowerValues?.SetLowerWarningTripLimitDelay(delayMs);
                isSuccess = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetPowerLowerLimitWarningDelayMs failed: " + ex.Message);
            }

            return isSuccess;
        }
        public override (bool, bool) GetPowerWarningsActive()
        {
            bool isSuccess = false;
            // A failed read returns (false, true), as in the voltage and current versions.
            bool enable = true;

            try
            {
                bool? maxObservationEnabled = TopConProtectPowerValues?.IsMaximumObservationEnabled();
                bool? minObservationEnabled = TopConProtectPowerValues?.IsMinimumObservationEnabled();
                if (maxObservationEnabled != null && minObservationEnabled != null)
                {
                    // Combined with AND. Only both sides enabled gives true.
                    enable = maxObservationEnabled.Value && minObservationEnabled.Value;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:GetPowerLimitsActive failed: " + ex.Message);
            }

            return (isSuccess, enable);
        }
        public override bool SetPowerWarningsActive(bool enable)
        {
            bool isSuccess = false;
            try
            {
                // Maximum and minimum power observation are switched as one unit, in that order.
                if (enable)
                {
                    TopConProtectPowerValues?.EnableMaximumObservation();
                    TopConProtectPowerValues?.EnableMinimumObservation();
                }
                else
                {
                    TopConProtectPowerValues?.DisableMaximumObservation();
                    TopConProtectPowerValues?.DisableMinimumObservation();
                }
                // Success reflects a reachable power protection object after calls that did not
                // throw, not a read-back of the flags.
                isSuccess = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectWarningValueBrokerDev:SetPowerLimitsActive failed: " + ex.Message);
            }

            // False means the power protection object was missing or one of the observation calls
            // threw.
            return isSuccess;
        }
        #endregion
    }
}
