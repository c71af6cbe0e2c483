/*
 * Reads the voltage-sensing configuration of a connected device into a ConfigSensingModel and
 * exposes it as StreamObject. ReadValues makes five getter calls in order: sensing active, maximum
 * compensation, drop observation active, drop level and drop delay. Each success is copied into
 * the model. A failure stores false or 0.0, clears the overall result and does not stop later
 * reads. The setters are left to subclasses and are not called by the read cycle.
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

    public abstract class ConfigSensingValueBrokerBase : ValueProviderBase, IConfigSensingValueBroker
    {
        /// <summary>
        /// Created once in the constructor and updated in place on each read.
        /// </summary>
        protected ConfigSensingModel SensingModel { get; }

        protected readonly ILogging Log = new LoggingProvider().GetLogger("Config");

        /// <summary>Creates the value broker base.</summary>
        /// <param name="valPropagator">Initializes the propagator.</param>
        /// <param name="connectionMgr">Initializes the connection manager.</param>
        /// <param name="settings">Settings for task.</param>
        protected ConfigSensingValueBrokerBase(IConfigSensingValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            ProviderName = "ConfigSensingValueBrokerBase";
            // Exists before the first read so StreamObject never receives null.
            SensingModel = new ConfigSensingModel();
        }

        /// <summary>Reads all values from the target using the AccessLayer.</summary>
        /// <returns>True if reading was successful.</returns>
        protected override bool ReadValues()
        {
            // Becomes false on the first failed getter or when there is no connection, and stays
            // false.
            bool readSuccessAll = true;

            // Flag and float reads alternate here, each with its own tuple; tuple conversion is
            // positional, so the getters' element names do not matter.
            if (IsConnectedToTopConDevice())
            {
                (bool ok, bool enable) boolValFromTarget = GetVoltageSenseActive();
                if (boolValFromTarget.ok)
                {
                    SensingModel.VoltageSensingActive = boolValFromTarget.enable;
                }
                else
                {
                    SensingModel.VoltageSensingActive = false;
                    readSuccessAll = false;
                }

                (bool ok, float maxvalue) valFromTarget = GetMaximumVoltageCompensation();
                // Example: if GetMaximumVoltageCompensation fails, MaxVoltageCompensation is 0.0,
                // the other four fields hold device values and the call returns false. A real
                // device value of 0.0 would look the same in the model.
                if (valFromTarget.ok)
                {
                    SensingModel.MaxVoltageCompensation = valFromTarget.maxvalue;
                }
                else
                {
                    SensingModel.MaxVoltageCompensation = 0.0F;
                    readSuccessAll = false;
                }

                boolValFromTarget = GetSensingObservationActive();
                if (boolValFromTarget.ok)
                {
                    SensingModel.SensingDropObservationActive = boolValFromTarget.enable;
                }
                else
                {
                    SensingModel.SensingDropObservationActive = false;
                    readSuccessAll = false;
                }

                valFromTarget = GetDropVoltageMaxLevel();
                if (valFromTarget.ok)
                {
                    SensingModel.MaxVoltageDropLevel = valFromTarget.maxvalue;
                }
                else
                {
                    SensingModel.MaxVoltageDropLevel = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetDropVoltageMaxDelayMs();
                if (valFromTarget.ok)
                {
                    SensingModel.MaxVoltageDropDelayMs = valFromTarget.maxvalue;
                }
                else
                {
                    SensingModel.MaxVoltageDropDelayMs = 0.0F;
                    readSuccessAll = false;
                }
            }
            else
            {
                // When disconnected, the getters are skipped and SetDefaultValues resets the
                // model.
                SensingModel.SetDefaultValues();
                Log.LogDebug("ConfigSensingValueBrokerBase: Reading skipped - not connected.");
                readSuccessAll = false;
            }

            if (readSuccessAll)
            {
                Log.LogDebug("ConfigSensingValueBrokerBase: Reading Values o.k.");
            }
            else
            {
                // A warning is logged only when the connection manager reports a connection, so a
                // skipped read normally logs only at debug level.
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    Log.LogWarning("ConfigSensingValueBrokerBase: At least one Value failed to read.");
                }
            }
            // The model is published whether the read succeeded, partly failed or was skipped.
            StreamObject = SensingModel;
            return readSuccessAll;
        }

        public abstract (bool ok, bool enable) GetVoltageSenseActive();
        public abstract bool SetVoltageSenseActive(bool enable);

        public abstract (bool ok, float maxvalue) GetMaximumVoltageCompensation();
        public abstract bool SetMaximumVoltageCompensation(float adjustValue);

        public abstract (bool ok, bool enable) GetSensingObservationActive();
        public abstract bool SetSensingObservationActive(bool enable);

        public abstract (bool ok, float maxvalue) GetDropVoltageMaxLevel();
        public abstract bool SetDropVoltageMaxLevel(float level);

        public abstract (bool ok, float maxvalue) GetDropVoltageMaxDelayMs();
        public abstract bool SetDropVoltageMaxDelayMs(float delayMs);
    }
}
