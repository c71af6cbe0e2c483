/*
 * Reads and writes the device's reference-value settings: the voltage, current and power slope
 * limits, their on/off switches, and the quadrant mode. Each override fetches the ReferenceValues
 * object from the G5FactorySystem singleton through a private property that repeats the lookup on
 * every access. Setters keep that result in a local, so the write and the success check use the
 * same instance. Getters return a (success, value) tuple and setters a bool, and a null lookup or
 * any logged exception is reported as failure. Quadrant values cross between the web model enum
 * and the device-side enum through two converters, each of which maps three members and signals
 * anything else as failure.
 */
using Ixmeto.G5.Api.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    /// <summary>
    /// Implementation class to directly (no simulation) call the api of the G5 device
    /// to read and write the data handled by ConfigRefValueSettingsBrokerBase.
    /// More documentation see ConfigRefValueSettingsBrokerBase
    /// </summary>
    public class ConfigRefValueSettingsBrokerDev : ConfigRefValueSettingsBrokerBase
    {
        /// <summary>
        /// Provide the necessary data instance for the reference values from device
        /// </summary>
        private ReferenceValues? TopConRefValues
        {
            // Nothing is cached. A null singleton and a null reference-values object both yield
            // null.
            get
            {
                return G5FactorySystem.Instance?.GetReferenceValues();
            }
        }

        /// <summary>
        /// Constructor. Calles th base class for object initialization
        /// </summary>
        /// <param name="valPropagator">The propagator class for reflecting this values to any subscribing client</param>
        /// <param name="connectionMgr">The single instance class handling just this specific valuetype</param>
        /// <param name="settings">Strongly typed application settings</param>
        public ConfigRefValueSettingsBrokerDev(IConfigRefValueSettingsPropagator valPropagator,
                                               ITargetConnectionManager connectionMgr,
                                               IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
        }

        #region Interface Functions....

        // ----------------------------------------
        // Reference value settings:
        // ----------------------------------------

        public override (bool, float) GetVoltageSlopeLimit()
        {
            bool isSuccess = false;
            // Failure returns (false, 0), so 0 alone does not mean a configured slope limit.
            float maxVoltageSlope = 0;

            try
            {
                // The null-conditional turns the device result into float?, so an unavailable
                // object shows up as null and skips the call.
                float? val = TopConRefValues?.GetVoltageSlopeLimit();
                if (val != null)
                {
                    maxVoltageSlope = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:GetVoltageSlopeLimit failed: " + ex.Message);
            }

            return (isSuccess, maxVoltageSlope);
        }

        public override bool SetVoltageSlopeLimit(float maxVoltageSlope)
        {
            bool isSuccess = false;
            try
            {
                // The instance is read once into a local, so the success check below refers to the
                // same object that received the write.
                var refValues = TopConRefValues;
                refValues?.SetVoltageSlopeLimit(maxVoltageSlope);
                // True means the object existed and the call did not throw. The value is not read
                // back.
                isSuccess = refValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetVoltageSlopeLimit failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, bool) GetVoltageSlopeLimitActive()
        {
            bool isSuccess = false;
            // Defaults to false here, unlike the load-protection broker. A failed read returns
            // (false, false), so only the flag tells failure apart from a disabled limit.
            bool enable = false;

            try
            {
                bool? val = TopConRefValues?.IsVoltageSlopeLimitEnabled();
                if (val != null)
                {
                    enable = (bool)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:GetVoltageSlopeLimitActive failed: " + ex.Message);
            }

            return (isSuccess, enable);
        }

        public override bool SetVoltageSlopeLimitActive(bool enable)
        {
            bool isSuccess = false;
            try
            {

                var refValues = TopConRefValues;
                // Enable and disable are separate device calls. A null local skips both, and the
                // method returns false.
                if (enable)
                {
                    refValues?.EnableVoltageSlopeLimit();
                }
                else
                {
                    refValues?.DisableVoltageSlopeLimit();
                }
                isSuccess = refValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetVoltageSlopeLimitActive failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetCurrentSlopeLimit()
        {
            bool isSuccess = false;
            // Same as the voltage getter: (false, 0) when the object is unavailable or the call
            // throws.
            float maxCurrentSlope = 0;

            try
            {
                float? val = TopConRefValues?.GetCurrentSlopeLimit();
                if (val != null)
                {
                    maxCurrentSlope = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:GetCurrentSlopeLimit failed: " + ex.Message);
            }

            return (isSuccess, maxCurrentSlope);
        }

        public override bool SetCurrentSlopeLimit(float maxCurrentSlope)
        {
            bool isSuccess = false;
            try
            {
                // Single lookup held in a local, so write and success check agree.
                var refValues = TopConRefValues;
                refValues?.SetCurrentSlopeLimit(maxCurrentSlope);
                isSuccess = refValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetCurrentSlopeLimit failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, bool) GetCurrentSlopeLimitActive()
        {
            bool isSuccess = false;
            // A failed read returns (false, false). Check the flag before treating false as
            // "disabled".
            bool enable = false;

            try
            {
                bool? val = TopConRefValues?.IsCurrentSlopeLimitEnabled();
                if (val != null)
                {
                    enable = (bool)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:GetCurrentSlopeLimitActive failed: " + ex.Message);
            }

            return (isSuccess, enable);
        }

        public override bool SetCurrentSlopeLimitActive(bool enable)
        {
            bool isSuccess = false;
            try
            {

                // Same single-lookup toggle as SetVoltageSlopeLimitActive.
                var refValues = TopConRefValues;
                if (enable)
                {
                    refValues?.EnableCurrentSlopeLimit();
                }
                else
                {
                    refValues?.DisableCurrentSlopeLimit();
                }
                isSuccess = refValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetCurrentSlopeLimitActive failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, float) GetPowerSlopeLimit()
        {
            bool isSuccess = false;
            // Failure yields (false, 0) for the power slope limit.
            float maxPowerSlope = 0;

            try
            {
                float? val = TopConRefValues?.GetPowerSlopeLimit();
                if (val != null)
                {
                    maxPowerSlope = (float)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:GetPowerSlopeLimit failed: " + ex.Message);
            }

            return (isSuccess, maxPowerSlope);
        }

        public override bool SetPowerSlopeLimit(float maxPowerSlope)
        {
            bool isSuccess = false;
            try
            {
                // Single lookup. A null local skips the write and leaves isSuccess false.
                var refValues = TopConRefValues;
                refValues?.SetPowerSlopeLimit(maxPowerSlope);
                isSuccess = refValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetPowerSlopeLimit failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, bool) GetPowerSlopeLimitActive()
        {
            bool isSuccess = false;
            // Returns (false, false) on failure, which is indistinguishable from "disabled"
            // without the flag.
            bool enable = false;

            try
            {
                bool? val = TopConRefValues?.IsPowerSlopeLimitEnabled();
                if (val != null)
                {
                    enable = (bool)val;
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:GetPowerSlopeLimitActive failed: " + ex.Message);
            }

            return (isSuccess, enable);
        }

        public override bool SetPowerSlopeLimitActive(bool enable)
        {
            bool isSuccess = false;
            try
            {

                // The local keeps the enable or disable call and the null check on one instance.
                var refValues = TopConRefValues;
                if (enable)
                {
                    refValues?.EnablePowerSlopeLimit();
                }
                else
                {
                    refValues?.DisablePowerSlopeLimit();
                }
                isSuccess = refValues != null;
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetPowerSlopeLimitActive failed: " + ex.Message);
            }

            return isSuccess;
        }

        public override (bool, ConfigRefValueSettingsModel.QuadrantMode) GetQuadrantMode()
        {
            bool isSuccess = false;
            // Starts at -1, the same value the converter returns for an unmapped mode, so it
            // serves as this method's not-found marker.
            ConfigRefValueSettingsModel.QuadrantMode mode = (ConfigRefValueSettingsModel.QuadrantMode)(-1);

            try
            {
                // Null here means the reference-values object was unavailable, and the method
                // returns (false, -1).
                QuadrantMode? val = TopConRefValues?.GetQuadrantMode();
                if (val != null)
                {
                    QuadrantMode netMode = (QuadrantMode)val;
                    // Example: a device value of Q4 becomes Q4Only, and success is true. Any
                    // device value other than Q1, Bidirectional or Q4 comes back as -1, and
                    // success is false, yet that -1 is still returned as the mode.
                    mode = NetToWebQuadrantModeConverter(netMode);
                    // This test and the default in NetToWebQuadrantModeConverter must use the same
                    // sentinel. If one changes without the other, an unmapped mode is reported as
                    // success.
                    isSuccess = mode != (ConfigRefValueSettingsModel.QuadrantMode)(-1);
                }
            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:GetQuadrantMode failed: " + ex.Message);
            }

            return (isSuccess, mode);
        }

        public override bool SetQuadrantMode(ConfigRefValueSettingsModel.QuadrantMode newMode)
        {
            bool isSuccess = false;
            try
            {
                // Conversion runs before the device is touched, so an unmappable web value never
                // reaches the device and the method returns false.
                var (success, topconMode) = WebToNetQuadrantModeConverter(newMode);

                if (success)
                {
                    // The lookup happens only after a successful conversion. A null result skips
                    // the write and leaves isSuccess false.
                    var refValues = TopConRefValues;
                    refValues?.SetQuadrantMode(topconMode);
                    isSuccess = refValues != null;
                }

            }
            catch (Exception ex)
            {
                Log.LogError("ConfigRefValueSettingsBrokerDev:SetQuadrantMode failed: " + ex.Message);
            }

            return isSuccess;
        }






        #region Helper functions:

        /// <summary>
        /// WebPI and Net-API have defined their own model classes and enumertion for QuadrantMode.
        /// This function converts the web api quadrant to the topcon net api quadrant enumeration
        /// </summary>
        /// <param name="webMode">quadrant enumeration from the web API</param>
        /// <returns>success flag and quadrant enumeration from the net api</returns>
        public (bool, QuadrantMode) WebToNetQuadrantModeConverter(ConfigRefValueSettingsModel.QuadrantMode webMode)
        {
            // On failure this zero value of the device enum is returned with success false.
            // Callers must check the flag rather than use the mode.
            QuadrantMode retMode = default(QuadrantMode);
            // Starts true, and only the default branch clears it.
            bool success = true;
            // Maps by member name, not by numeric value, so the two enums may number their members
            // differently. Only Q1, Bidirectional and Q4 map. Any other value, including an out-of-range
            // cast, falls to default.
            switch (webMode)
            {
                case ConfigRefValueSettingsModel.QuadrantMode.Q1Only:
                    retMode = QuadrantMode.Q1;
                    break;
                case ConfigRefValueSettingsModel.QuadrantMode.Bidirectional:
                    retMode = QuadrantMode.Bidirectional;
                    break;
                case ConfigRefValueSettingsModel.QuadrantMode.Q4Only:
                    retMode = QuadrantMode.Q4;
                    break;
                default:
                    success = false;
                    // The failure is logged here, so SetQuadrantMode returns false for an
                    // unconvertible value without logging anything itself.
                    Log.LogError($"ConfigRefValueSettingsBrokerDev:WebToNetQuadrantModeConverter could not convert WebApi Quadrantmode {webMode} to NetApi mode");
                    break;
            }
            return (success, retMode);
        }

        /// <summary>
        /// WebPI and Net-API have defined their own model classes and enumertion for QuadrantMode.
        /// This function converts the net api quadrant to ther web api quadrant enumeration
        /// </summary>
        /// <param name="netMode">quadrant enumeration from the net API</param>
        /// <returns>quadrant enumeration from the web api</returns>
        public ConfigRefValueSettingsModel.QuadrantMode NetToWebQuadrantModeConverter(QuadrantMode netMode)
        {
            // -1 is the unmapped marker that GetQuadrantMode tests for, and it is returned
            // unchanged when no case matches.
            ConfigRefValueSettingsModel.QuadrantMode retMode = (ConfigRefValueSettingsModel.QuadrantMode)(-1);
            // Matches by member name, so differing numeric values between the two enums do not
            // matter here.
            switch (netMode)
            {
                case QuadrantMode.Q1:
                    retMode = ConfigRefValueSettingsModel.QuadrantMode.Q1Only;
                    break;
                case QuadrantMode.Bidirectional:
                    retMode = ConfigRefValueSettingsModel.QuadrantMode.Bidirectional;
                    break;
                case QuadrantMode.Q4:
                    retMode = ConfigRefValueSettingsModel.QuadrantMode.Q4Only;
                    break;
                default:
                    // Only logs and raises no exception. The -1 result carries the failure back to
                    // the caller.
                    Log.LogError($"ConfigRefValueSettingsBrokerDev:WebToNetQuadrantModeConverter could not convert NetApi Quadrantmode {netMode} to webAPI mode");
                    break;
            }
            // Either one of the three mapped web members or -1. No other value can leave this
            // method.
            return retMode;
        }



        #endregion



        #endregion
    }
}
