/*
 * Reads the reference-value limits of a connected device into a ConfigRefValueSettingsModel and
 * publishes it as StreamObject. ReadValues fetches the maximum slope and its active flag for
 * voltage, then current, then power, and finally the quadrant mode, which makes seven getter
 * calls. Each failure stores a neutral placeholder, clears the overall result and lets the
 * following reads continue. The abstract setters are not called here; subclasses implement both
 * directions.
 */
namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
    using System.Linq;
    using Ixmeto.Common.Logging;
    using Ixmeto.G5.WebAPI.Core.Helper;
    using Ixmeto.G5.WebAPI.Core.Interfaces;
    using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
    using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
    using Ixmeto.G5.WebAPI.Core.Models;

    public abstract class ConfigRefValueSettingsBrokerBase : ValueProviderBase, IConfigRefValueSettingsBroker
    {
        /// <summary>
        /// Single model instance created in the constructor and refilled on every read.
        /// </summary>
        protected ConfigRefValueSettingsModel Model { get; }

        protected readonly ILogging Log = new LoggingProvider().GetLogger("Config");

        /// <summary>Creates the value broker base.</summary>
        /// <param name="valPropagator">Initializes the propagator.</param>
        /// <param name="connectionMgr">Initializes the connection manager.</param>
        /// <param name="settings">Settings for task.</param>
        protected ConfigRefValueSettingsBrokerBase(IConfigRefValueSettingsPropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            ProviderName = "ConfigRefValueSettingsBrokerBase";
            // Allocated up front so ReadValues can always assign it to StreamObject.
            Model = new ConfigRefValueSettingsModel();
        }

        /// <summary>Reads all values from the target using the AccessLayer.</summary>
        /// <returns>True if reading was successful.</returns>
        protected override bool ReadValues()
        {
            // Cleared by any failed getter or a missing connection, and never set back to true.
            bool readSuccessAll = true;

            // Each slope value is paired with its active flag. A failed slope stores 0.0 and a
            // failed flag stores false, which makes that limit appear inactive.
            if (IsConnectedToTopConDevice())
            {
                (bool ok, float slopeValues) valFromTarget = GetVoltageSlopeLimit();
                // Example: if only GetCurrentSlopeLimit fails, MaxCurrentSlope is 0.0, the other
                // six fields hold device values and the method returns false.
                if (valFromTarget.ok)
                {
                    Model.MaxVoltageSlope = valFromTarget.slopeValues;
                }
                else
                {
                    Model.MaxVoltageSlope = 0.0F;
                    readSuccessAll = false;
                }
                (bool ok, bool enable) boolValFromTarget = GetVoltageSlopeLimitActive();
                if (boolValFromTarget.ok)
                {
                    Model.VoltageSlopeLimitActive = boolValFromTarget.enable;
                }
                else
                {
                    Model.VoltageSlopeLimitActive = false;
                    readSuccessAll = false;
                }

                valFromTarget = GetCurrentSlopeLimit();
                if (valFromTarget.ok)
                {
                    Model.MaxCurrentSlope = valFromTarget.slopeValues;
                }
                else
                {
                    Model.MaxCurrentSlope = 0.0F;
                    readSuccessAll = false;
                }
                boolValFromTarget = GetCurrentSlopeLimitActive();
                if (boolValFromTarget.ok)
                {
                    Model.CurrentSlopeLimitActive = boolValFromTarget.enable;
                }
                else
                {
                    Model.CurrentSlopeLimitActive = false;
                    readSuccessAll = false;
                }

                valFromTarget = GetPowerSlopeLimit();
                if (valFromTarget.ok)
                {
                    Model.MaxPowerSlope = valFromTarget.slopeValues;
                }
                else
                {
                    Model.MaxPowerSlope = 0.0F;
                    readSuccessAll = false;
                }
                boolValFromTarget = GetPowerSlopeLimitActive();
                if (boolValFromTarget.ok)
                {
                    Model.PowerSlopeLimitActive = boolValFromTarget.enable;
                }
                else
                {
                    Model.PowerSlopeLimitActive = false;
                    readSuccessAll = false;
                }

                (bool ok, ConfigRefValueSettingsModel.QuadrantMode quadrant) quadrantValFromTarget = GetQuadrantMode();
                // The quadrant mode has its own tuple type, and a failed read stores
                // QuadrantMode.Undefined rather than any real mode.
                if (quadrantValFromTarget.ok)
                {
                    Model.QuadrantModeSelection = quadrantValFromTarget.quadrant;
                }
                else
                {
                    Model.QuadrantModeSelection = ConfigRefValueSettingsModel.QuadrantMode.Undefined;
                    readSuccessAll = false;
                }
            }
            else
            {
                // When disconnected, no getter is called and SetDefaultValues resets the model, so
                // earlier values do not persist.
                Model.SetDefaultValues();
                Log.LogDebug("ConfigRefValueSettingsBrokerBase: Reading skipped - not connected.");
                readSuccessAll = false;
            }

            if (readSuccessAll)
            {
                Log.LogDebug("ConfigRefValueSettingsBrokerBase: Reading Values o.k.");
            }
            else
            {
                // The warning is logged only if the connection manager reports a connection, so a
                // skipped read normally leaves only the debug message.
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    Log.LogWarning("ConfigRefValueSettingsBrokerBase: At least one Value failed to read.");
                }
            }
            // Published on every path, including the disconnected case with defaults.
            StreamObject = Model;
            return readSuccessAll;
        }

        public abstract (bool ok, float slopeValues) GetVoltageSlopeLimit();
        public abstract bool SetVoltageSlopeLimit(float maxVoltageSlope);
        public abstract (bool ok, bool enable) GetVoltageSlopeLimitActive();
        public abstract bool SetVoltageSlopeLimitActive(bool enable);

        public abstract (bool ok, float slopeValues) GetCurrentSlopeLimit();
        public abstract bool SetCurrentSlopeLimit(float maxCurrentSlope);
        public abstract (bool ok, bool enable) GetCurrentSlopeLimitActive();
        public abstract bool SetCurrentSlopeLimitActive(bool enable);

        public abstract (bool ok, float slopeValues) GetPowerSlopeLimit();
        public abstract bool SetPowerSlopeLimit(float maxPowerSlope);
        public abstract (bool ok, bool enable) GetPowerSlopeLimitActive();
        public abstract bool SetPowerSlopeLimitActive(bool enable);

        /// <summary>
        /// The getter returns an ok flag with the mode; the setter returns whether the new mode was
        /// written.
        /// </summary>
        public abstract (bool ok, ConfigRefValueSettingsModel.QuadrantMode quadrant) GetQuadrantMode();
        public abstract bool SetQuadrantMode(ConfigRefValueSettingsModel.QuadrantMode newMode);
    }
}
