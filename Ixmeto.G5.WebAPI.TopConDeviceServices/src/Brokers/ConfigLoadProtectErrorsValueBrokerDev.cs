/*
 * Exposes the device's voltage, current and power load-protection settings by overriding the
 * broker base's getters and setters with direct calls on protection objects obtained from the
 * factory system singleton. Three private properties resolve those objects again on every access,
 * so the broker caches nothing and each method sees whatever the singleton returns at that moment.
 * Getters return a (success, value) tuple and setters return a bool. Exceptions are caught, logged
 * through Log and turned into a false result. The three regions repeat one pattern per quantity:
 * upper and lower trip limits, their delays, and one switch for maximum and minimum observation
 * together.
 */
using System;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    /// <summary>
    /// TopCon device specific overrides for the ConfigLoadProtect broker (for development purpose)
    /// </summary>
    public class ConfigLoadProtectErrorsValueBrokerDev : ConfigLoadProtectErrorsValueBrokerBase
    {
        /// <summary>
        /// Walks the null-conditional chain from the singleton to the load protection to its
        /// voltage part on each read. It yields null if any link is null, and every method below
        /// treats that as failure rather than an exception.
        /// </summary>
        private VoltageLoadProtection TopConProtectVoltageValues { get => G5FactorySystem.Instance?.GetLoadProtection()?.GetVoltageLoadProtection(); }
        /// <summary>
        /// Same lookup as the voltage property but for the current part. Because nothing is stored,
        /// two reads within one method are two separate walks of the chain.
        /// </summary>
        private CurrentLoadProtection TopConProtectCurrentValues { get => G5FactorySystem.Instance?.GetLoadProtection()?.GetCurrentLoadProtection(); }
        /// <summary>
        /// Power counterpart of the two properties above. A protection object replaced in the
        /// singleton is seen by the very next call.
        /// </summary>
        private PowerLoadProtection TopConProtectPowerValues { get => G5FactorySystem.Instance?.GetLoadProtection()?.GetPowerLoadProtection(); }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ConfigLoadProtectErrorsValueBrokerDev"/> class.
        /// </summary>
        /// <param name="valPropagator">The value propagator.</param>
        /// <param name="connectionMgr">The connection manager.</param>
        /// <param name="settings">The settings.</param>
        public ConfigLoadProtectErrorsValueBrokerDev(IConfigLoadProtectErrorsValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings) : base(valPropagator, connectionMgr, settings)
        {
        }

        #region Get and set methods - voltage
        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetVoltageUpperTripLimit()
        {
            // Defaults returned when the protection object is missing or the call throws: success
            // false with value 0. Callers must check the flag before trusting the 0.
            var success = false;
            var value = 0.0f;
            
            try
            {
                // The null-conditional call turns the float result into a nullable one, which has
                // no value when the voltage protection object could not be resolved.
                var val = TopConProtectVoltageValues?.GetUpperErrorTripLimit();

                // Example: a resolved object reporting 250.5 gives (true, 250.5). A null object
                // leaves the defaults and gives (false, 0).
                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. Since success is set only after value, a
                // throw leaves both defaults and the method returns (false, 0).
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetVoltageUpperTripLimit failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetVoltageUpperTripLimit(float upperTripLimit)
        {
            // Setters report false when the protection object is absent or the protection call
            // throws. The value is passed through without any range check, so ordering between
            // upper and lower limits is left to the protection object.
            var success = false;

            try
            {
                // If the object is null this line does nothing, so success is decided by the null
                // check that follows rather than by this call.
                TopConProtectVoltageValues?.SetUpperErrorTripLimit(upperTripLimit);
                // This reads the property again, walking the singleton chain a second time.
                // Success is true only when this lookup finds an object and the set call above did
                // not throw.
                success = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                // Voltage and power limit setters append the attempted value in parentheses, e.g.
                // "failed: <message> (12.5)". The current setters log the message only.
                Log.LogError($"ConfigLoadProtectErrorsValueBrokerDev:SetVoltageUpperTripLimit failed: {ex.Message} ({upperTripLimit})");
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetVoltageLowerTripLimit()
        {
            // Same default pair as the upper-limit getter: (false, 0) unless the lower limit is
            // actually read.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectVoltageValues?.GetLowerErrorTripLimit();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetVoltageLowerTripLimit failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetVoltageLowerTripLimit(float lowerTripLimit)
        {
            // Lower-limit counterpart of SetVoltageUpperTripLimit. The value goes straight to
            // SetLowerErrorTripLimit, so a lower limit above the stored upper limit is not
            // rejected here.
            var success = false;

            try
            {
                TopConProtectVoltageValues?.SetLowerErrorTripLimit(lowerTripLimit);
                success = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError($"ConfigLoadProtectErrorsValueBrokerDev:SetVoltageLowerTripLimit failed: {ex.Message} ({lowerTripLimit})");
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetVoltageUpperTripLimitErrorDelayMs()
        {
            // The delay is handled as a float like the limits. A missing object yields (false, 0),
            // which callers can tell apart from a stored delay of 0 only by the flag.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectVoltageValues?.GetUpperErrorTripLimitDelay();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetVoltageUpperTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetVoltageUpperTripLimitErrorDelayMs(float delayMs)
        {
            var success = false;

            try
            {
                // The delay is forwarded unchanged, with no rounding or unit conversion in this
                // method. Any rejection by the protection object shows up only as an exception
                // caught below.
                TopConProtectVoltageValues?.SetUpperErrorTripLimitDelay(delayMs);
                success = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError($"ConfigLoadProtectErrorsValueBrokerDev:SetVoltageUpperTripLimitErrorDelayMs failed: {ex.Message} ({delayMs})");
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetVoltageLowerTripLimitErrorDelayMs()
        {
            // Lower-delay getter with the same tuple defaults and null handling as the upper-delay
            // getter above.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectVoltageValues?.GetLowerErrorTripLimitDelay();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetVoltageLowerTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetVoltageLowerTripLimitErrorDelayMs(float delayMs)
        {
            // Returns true once SetLowerErrorTripLimitDelay completes on a resolved object. The
            // stored value is not read back to confirm it.
            var success = false;

            try
            {
                TopConProtectVoltageValues?.SetLowerErrorTripLimitDelay(delayMs);
                success = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError($"ConfigLoadProtectErrorsValueBrokerDev:SetVoltageLowerTripLimitErrorDelayMs failed: {ex.Message} ({delayMs})");
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, bool) GetVoltageLimitsActive()
        {
            // The failure value here is true, not false, so a failed read returns (false, true).
            // Callers must rely on the flag, not the value.
            var success = false;
            var value = true;

            try
            {
                // read off both max and min values at once (but only accept the success if both received)
                var valUpper = TopConProtectVoltageValues?.IsMaximumObservationEnabled();
                // Each call resolves the property again. If either result lacks a value, the pair
                // is not accepted and the defaults remain.
                var valLower = TopConProtectVoltageValues?.IsMinimumObservationEnabled();

                if (valUpper.HasValue && valLower.HasValue)
                {
                    // The reported state is true only when both observations are on. Example:
                    // maximum enabled and minimum disabled gives (true, false). Both enabled gives
                    // (true, true).
                    value = valUpper.Value && valLower.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetVoltageLimitsActive failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetVoltageLimitsActive(bool enable)
        {
            // One bool result covers both observation calls. It does not say which of the two
            // succeeded when an exception interrupts the pair.
            var success = false;
            
            try
            {
                // One flag drives both observations, so this broker cannot switch maximum and
                // minimum observation separately.
                if (enable)
                {
                    // Maximum is switched before minimum. If the maximum call throws, the minimum
                    // call is skipped and false is returned. That can leave the two observations
                    // in different states, which GetVoltageLimitsActive then reports as false.
                    TopConProtectVoltageValues?.EnableMaximumObservation();
                    TopConProtectVoltageValues?.EnableMinimumObservation();
                }
                else
                {
                    // Disabling follows the same order, maximum first and then minimum.
                    TopConProtectVoltageValues?.DisableMaximumObservation();
                    TopConProtectVoltageValues?.DisableMinimumObservation();
                }
                // As in the limit setters, success comes from a fresh lookup of the property after
                // both calls.
                success = TopConProtectVoltageValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetVoltageLimitsActive failed: " + ex.Message);
            }

            return success;
        }
        #endregion Get and set methods - voltage

        #region Get and set methods - current
        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetCurrentUpperTripLimit()
        {
            // The current region repeats the voltage pattern against TopConProtectCurrentValues. A
            // missing current object gives (false, 0).
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectCurrentValues?.GetUpperErrorTripLimit();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetCurrentUpperTripLimit failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetCurrentUpperTripLimit(float upperTripLimit)
        {
            // The current upper limit is forwarded without a range check, and failure is reported
            // only as false.
            var success = false;

            try
            {
                TopConProtectCurrentValues?.SetUpperErrorTripLimit(upperTripLimit);
                success = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                // Unlike the voltage and power limit setters, this log line omits the attempted
                // value.
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetCurrentUpperTripLimit failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetCurrentLowerTripLimit()
        {
            // Lower current limit read. The default pair (false, 0) stays when the object cannot
            // be resolved or the call throws.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectCurrentValues?.GetLowerErrorTripLimit();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetCurrentLowerTripLimit failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetCurrentLowerTripLimit(float lowerTripLimit)
        {
            // Success is the outcome of a second lookup after the set call, as in the voltage
            // setters.
            var success = false;

            try
            {
                TopConProtectCurrentValues?.SetLowerErrorTripLimit(lowerTripLimit);
                success = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetCurrentLowerTripLimit failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetCurrentUpperTripLimitErrorDelayMs()
        {
            // Upper current delay read, using the same nullable handling as the limit getters.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectCurrentValues?.GetUpperErrorTripLimitDelay();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetCurrentUpperTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetCurrentUpperTripLimitErrorDelayMs(float delayMs)
        {
            // The delay is forwarded as given. The log entry on failure carries only the exception
            // message.
            var success = false;

            try
            {
                TopConProtectCurrentValues?.SetUpperErrorTripLimitDelay(delayMs);
                success = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetCurrentUpperTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetCurrentLowerTripLimitErrorDelayMs()
        {
            // Lower current delay read, returning (false, 0) on a missing object or an exception.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectCurrentValues?.GetLowerErrorTripLimitDelay();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetCurrentLowerTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetCurrentLowerTripLimitErrorDelayMs(float delayMs)
        {
            // Lower current delay setter. It returns true only when the object is found after the
            // call and nothing threw.
            var success = false;

            try
            {
                TopConProtectCurrentValues?.SetLowerErrorTripLimitDelay(delayMs);
                success = TopConProtectCurrentValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetCurrentLowerTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, bool) GetCurrentLimitsActive()
        {
            // As for voltage, the failure default is (false, true).
            var success = false;
            var value = true;

            try
            {
                // read off both max and min values at once (but only accept the success if both received)
                var valUpper = TopConProtectCurrentValues?.IsMaximumObservationEnabled();
                var valLower = TopConProtectCurrentValues?.IsMinimumObservationEnabled();

                // Both current observation flags must be present, and the combined value is their
                // logical AND.
                if (valUpper.HasValue && valLower.HasValue)
                {
                    value = valUpper.Value && valLower.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetCurrentLimitsActive failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetCurrentLimitsActive(bool enable)
        {
            // Switches current maximum observation, then minimum. A throw between the two is
            // logged and returns false.
            var success = false;

            try
            {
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
                // Success mirrors the voltage switch: a fresh lookup after both calls.
                success = TopConProtectCurrentValues != null;

            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetCurrentLimitsActive failed: " + ex.Message);
            }

            return success;
        }
        #endregion Get and set methods - current

        #region Get and set methods - power
        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetPowerUpperTripLimit()
        {
            // The power region follows the same pattern against TopConProtectPowerValues, with
            // (false, 0) when the power object is missing.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectPowerValues?.GetUpperErrorTripLimit();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetPowerUpperTripLimit failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetPowerUpperTripLimit(float upperTripLimit)
        {
            // Power upper limit set with no comparison against the stored lower limit.
            var success = false;

            try
            {
                TopConProtectPowerValues?.SetUpperErrorTripLimit(upperTripLimit);
                success = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                // Includes the attempted value in the log, as the voltage setters do.
                Log.LogError($"ConfigLoadProtectErrorsValueBrokerDev:SetPowerUpperTripLimit failed: {ex.Message} ({upperTripLimit})");
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetPowerLowerTripLimit()
        {
            // Lower power limit read, returning (false, 0) when the object is unresolved or the
            // call throws.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectPowerValues?.GetLowerErrorTripLimit();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetPowerLowerTripLimit failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetPowerLowerTripLimit(float lowerTripLimit)
        {
            // Lower power limit forwarded unchanged. It returns false only on a missing object or
            // an exception.
            var success = false;

            try
            {
                TopConProtectPowerValues?.SetLowerErrorTripLimit(lowerTripLimit);
                success = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError($"ConfigLoadProtectErrorsValueBrokerDev:SetPowerLowerTripLimit failed: {ex.Message} ({lowerTripLimit})");
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetPowerUpperTripLimitErrorDelayMs()
        {
            // Upper power delay read. The value is returned only when the nullable result has one.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectPowerValues?.GetUpperErrorTripLimitDelay();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetPowerUpperTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetPowerUpperTripLimitErrorDelayMs(float delayMs)
        {
            // The upper power delay is forwarded unchanged. Success depends on the lookup after
            // the call.
            var success = false;

            try
            {
                TopConProtectPowerValues?.SetUpperErrorTripLimitDelay(delayMs);
                success = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                // This power delay setter logs only the message, without the value, unlike the
                // power limit setters.
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetPowerUpperTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, float) GetPowerLowerTripLimitErrorDelayMs()
        {
            // Lower power delay read, using the same (false, 0) defaults.
            var success = false;
            var value = 0.0f;

            try
            {
                var val = TopConProtectPowerValues?.GetLowerErrorTripLimitDelay();

                if (val.HasValue)
                {
                    value = val.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetPowerLowerTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetPowerLowerTripLimitErrorDelayMs(float delayMs)
        {
            // Lower power delay setter, following the same pattern as the other delay setters.
            var success = false;

            try
            {
                TopConProtectPowerValues?.SetLowerErrorTripLimitDelay(delayMs);
                success = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetPowerLowerTripLimitErrorDelayMs failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override (bool, bool) GetPowerLimitsActive()
        {
            // Default (false, true) on failure, the same as the voltage and current switches.
            var success = false;
            var value = true;

            try
            {
                // read off both max and min values at once (but only accept the success if both received)
                var valUpper = TopConProtectPowerValues?.IsMaximumObservationEnabled();
                var valLower = TopConProtectPowerValues?.IsMinimumObservationEnabled();

                // Example: both power observations enabled gives (true, true). A missing power
                // object gives (false, true).
                if (valUpper.HasValue && valLower.HasValue)
                {
                    value = valUpper.Value && valLower.Value;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:GetPowerLimitsActive failed: " + ex.Message);
            }

            return (success, value);
        }

        /// <summary>
        /// {inheritDoc}
        /// </summary>
        public override bool SetPowerLimitsActive(bool enable)
        {
            // Power maximum and minimum observation are switched together. The result is true only
            // if the object is still found after both calls.
            var success = false;
            try
            {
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
                success = TopConProtectPowerValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigLoadProtectErrorsValueBrokerDev:SetPowerLimitsActive failed: " + ex.Message);
            }

            return success;
        }
        #endregion Get and set methods - power
    }
}
