/*
 * Exposes the voltage-sensing configuration of a device through the base broker's overridable
 * get/set methods, using the sensing object returned by the factory system singleton. Every getter
 * returns a (success, value) pair: success is true only when the device call yields a non-null
 * result, and the value falls back to false or 0 otherwise. Every setter reports success when a
 * sensing object existed and the call did not throw. Exceptions are caught, logged and reported as
 * failure instead of being passed to the caller.
 */
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using System;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    /// <summary>
    /// Relies on the base class for the propagator, connection manager, settings and the Log member
    /// used in the catch blocks.
    /// </summary>
    public class ConfigSensingValueBrokerDev : ConfigSensingValueBrokerBase
    {
        /// <summary>
        /// Evaluated again on each access, so it reflects the factory state at call time; it is
        /// null when the factory instance is null or GetSensing returns null.
        /// </summary>
        private Ixmeto.G5.Api.System.Sensing TopConSenseValues => Ixmeto.G5.Api.System.G5FactorySystem.Instance?.GetSensing();

        public ConfigSensingValueBrokerDev(IConfigSensingValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings) 
            : base(valPropagator, connectionMgr, settings)
        {

        }

        /// <summary>
        /// Get indication if the sense voltage function is enabled/disabled
        /// </summary>
        public override (bool, bool) GetVoltageSenseActive()
        {
            // Both flags default to false, so any failure path returns (false, false) and callers
            // cannot tell "disabled" from "unknown" without checking the first item.
            bool success = false;
            bool enable = false;

            try
            {
                // The null-conditional call gives null when no sensing object is available, which
                // leaves success false.
                var senseEnable = TopConSenseValues?.IsVoltageSensingEnabled();
                if (senseEnable != null)
                {
                    enable = (bool)senseEnable;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed here, so callers see only the false success flag.
                Log.LogError("ConfigSensingValueBrokerDev:GetVoltageSenseActive failed: " + ex.Message);
            }

            return (success, enable);
        }

        /// <summary>
        /// Enable voltage sensing on terminals
        /// </summary>
        public override bool SetVoltageSenseActive(bool enable)
        {
            bool success = false;

            try
            {
                // Held in a local so the success check below tests the same object that received
                // the call, not a fresh lookup.
                var sensing = TopConSenseValues;
                if (enable)
                {
                    sensing?.EnableVoltageSensing();
                }
                else
                {
                    sensing?.DisableVoltageSensing();
                }
                // Success means only that a sensing object existed and no exception was thrown;
                // the device state is not read back to confirm the change.
                success = sensing != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetVoltageSenseActive failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// Get the maximum voltage value
        /// </summary>
        public override (bool, float) GetMaximumVoltageCompensation()
        {
            bool success = false;
            // On failure the returned value is 0, which is a possible real setting, so callers
            // must check the success flag first.
            float maximumValue = 0;

            try
            {
                var max = TopConSenseValues?.GetMaximumVoltageCompensation();
                if (max != null)
                {
                    // The cast is reached only after the null check, so it cannot fail on a
                    // missing value.
                    maximumValue = (float)max;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigSensingValueBrokerDev:GetMaximumVoltageCompensation failed: " + ex.Message);
            }

            return (success, maximumValue);
        }

        /// <summary>
        /// Set the maximum voltage compensation value
        /// </summary>
        public override bool SetMaximumVoltageCompensation(float adjustValue)
        {
            bool success = false;

            try
            {
                var sensing = TopConSenseValues;
                // The value is passed through unchanged; no range check is done here.
                sensing?.SetMaximumVoltageCompensation(adjustValue);
                // If sensing is null the call above is skipped and false is returned.
                success = sensing != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetMaximumVoltageCompensation failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// Gets the activity status of detecting sudden load drops
        /// </summary>
        public override (bool, bool) GetSensingObservationActive()
        {
            bool success = false;
            bool active = false;

            try
            {
                // Same pattern as the voltage-sense getter: a null result leaves active false and
                // success false.
                var senseObservation = TopConSenseValues?.IsVoltageDropObservationEnabled();
                if (senseObservation != null)
                {
                    active = (bool)senseObservation;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigSensingValueBrokerDev:GetSensingObservationActive failed: " + ex.Message);
            }

            return (success, active);
        }

        /// <summary>
        /// Enable/disable voltage dropp observation for sense voltage
        /// </summary>
        public override bool SetSensingObservationActive(bool enable)
        {
            bool success = false;

            try
            {
                // Captured once so the enable/disable call and the success check use one object.
                var sensing = TopConSenseValues;
                if (enable)
                {
                    sensing?.EnableVoltageDropObservation();
                }
                else
                {
                    sensing?.DisableVoltageDropObservation();
                }
                // As with voltage sensing, success is not confirmed by reading the observation
                // state back.
                success = sensing != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetSensingObservationActive failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// Gets the maximum tolerated voltage drop
        /// </summary>
        public override (bool, float) GetDropVoltageMaxLevel()
        {
            bool success = false;
            // level stays 0 when the device gives no value or the call throws.
            float level = 0;

            try
            {
                var maxLevel = TopConSenseValues?.GetVoltageDropObservationMaximumLevel();
                if (maxLevel != null)
                {
                    level = (float)maxLevel;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigSensingValueBrokerDev:GetDropVoltageMaxLevel failed: " + ex.Message);
            }

            return (success, level);
        }

        /// <summary>
        /// Sets the max voltage drop level
        /// </summary>
        public override bool SetDropVoltageMaxLevel(float level)
        {
            bool success = false;

            try
            {
                var sensing = TopConSenseValues;
                // The level is forwarded as is; any limit checking is left to the device API.
                sensing?.SetVoltageDropObservationMaximumLevel(level);
                success = sensing != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetDropVoltageMaxLevel failed: " + ex.Message);
            }

            return success;
        }

        /// <summary>
        /// Gets the dropp voltage maximum delay
        /// </summary>
        public override (bool, float) GetDropVoltageMaxDelayMs()
        {
            bool success = false;
            // The Ms suffix marks milliseconds, but the value is returned as read, without unit
            // conversion.
            float delayMs = 0;

            try
            {
                var maxDelay = TopConSenseValues?.GetVoltageDropObservationMaximumDelay();
                // Success requires a non-null delay; a missing sensing object yields (false, 0).
                if(maxDelay != null)
                {
                    delayMs = (float)maxDelay;
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigSensingValueBrokerDev:GetDropVoltageMaxDelayMs failed: " + ex.Message);
            }

            return (success, delayMs);
        }

        /// <summary>
        /// Sets the voltage drop maximum delay
        /// </summary>
        public override bool SetDropVoltageMaxDelayMs(float delayMs)
        {
            bool success = false;

            try
            {
                var sensing = TopConSenseValues;
                // Forwards the delay unchanged; with no sensing object nothing is called and false
                // is returned.
                sensing?.SetVoltageDropObservationMaximumDelay(delayMs);
                success = sensing != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetDropVoltageMaxDelayMs failed: " + ex.Message);
            }

            return success;
        }
    }
}
