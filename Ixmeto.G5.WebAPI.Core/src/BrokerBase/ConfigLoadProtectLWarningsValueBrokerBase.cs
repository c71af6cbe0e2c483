/*
 * Reads the load-protection warning configuration from a connected device into a single
 * ConfigLoadProtectWarningsModel and exposes it through StreamObject, while subclasses implement
 * the device access. ReadValues walks voltage, current and power in turn. For each it fetches the
 * upper limit, lower limit, upper delay, lower delay and warnings-active flag, which makes fifteen
 * getter calls. A successful read is copied into the model. A failed one stores 0.0 or false,
 * marks the overall result false and lets the later reads continue. The setters declared at the
 * end are not used by ReadValues and serve callers of the broker interface.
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

    public abstract class ConfigLoadProtectLWarningsValueBrokerBase : ValueProviderBase, IConfigLoadProtectWarningsValueBroker
    {
        /// <summary>
        /// Assigned once in the constructor and overwritten field by field on each read, so
        /// StreamObject always refers to this same instance.
        /// </summary>
        protected ConfigLoadProtectWarningsModel WarningsModel { get; }

        /// <summary>
        /// Logs under the "Config" category, shared with the other configuration brokers shown
        /// here.
        /// </summary>
        protected readonly ILogging Log = new LoggingProvider().GetLogger("Config");

        /// <summary>Creates the value broker base.</summary>
        /// <param name="valPropagator">Initializes the propagator.</param>
        /// <param name="connectionMgr">Initializes the connection manager.</param>
        /// <param name="settings">Settings for task.</param>
        protected ConfigLoadProtectLWarningsValueBrokerBase(IConfigLoadProtectWarningsValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            ProviderName = "ConfigLoadProtectLWarningsValueBrokerBase";
            // Created before any read so ReadValues can write fields and publish the model without
            // a null check.
            WarningsModel = new ConfigLoadProtectWarningsModel();
        }

        /// <summary>Reads all values from the target using the AccessLayer.</summary>
        /// <returns>True if reading was successful.</returns>
        protected override bool ReadValues()
        {
            // Only ever set to false after this point. Any failed getter, or a skipped read,
            // yields false.
            bool readSuccessAll = true;

            // When connected, the values are read one by one. The float tuple is reused for every
            // limit and delay, and because tuple conversion is positional, the getters' own
            // element names are irrelevant.
            if (IsConnectedToTopConDevice())
            {
                (bool ok, float value) valFromTarget = GetVoltageUpperLimit();
                // Example: if GetCurrentUpperLimitWarningDelayMs alone fails,
                // CurrentUpperWarningLimitDelay is 0.0, the other fourteen fields hold device
                // values, and the call returns false with a warning while connected.
                if (valFromTarget.ok)
                {
                    WarningsModel.VoltageUpperWarningLimit = valFromTarget.value;
                }
                else
                {
                    // Placeholder 0.0 replaces rather than keeps the last value, so nothing stale
                    // remains. A real 0.0 limit is indistinguishable in the model, and only the
                    // return value shows the failure.
                    WarningsModel.VoltageUpperWarningLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetVoltageLowerLimit();
                if (valFromTarget.ok)
                {
                    WarningsModel.VoltageLowerWarningLimit = valFromTarget.value;
                }
                else
                {
                    WarningsModel.VoltageLowerWarningLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetVoltageUpperLimitWarningDelayMs();
                if (valFromTarget.ok)
                {
                    WarningsModel.VoltageUpperWarningLimitDelay = valFromTarget.value;
                }
                else
                {
                    WarningsModel.VoltageUpperWarningLimitDelay = 0.0F;
                    readSuccessAll = false;
                }
                valFromTarget = GetVoltageLowerLimitWarningDelayMs();
                if (valFromTarget.ok)
                {
                    WarningsModel.VoltageLowerWarningLimitDelay = valFromTarget.value;
                }
                else
                {
                    WarningsModel.VoltageLowerWarningLimitDelay = 0.0F;
                    readSuccessAll = false;
                }

                (bool ok, bool limitsActive) boolValFromTarget = GetVoltageWarningsActive();
                // The warnings-active flag reads into a bool tuple, and a failed read reports
                // false, so the voltage warnings appear switched off.
                if (boolValFromTarget.ok)
                {
                    WarningsModel.VoltageWarningsActive = boolValFromTarget.limitsActive;
                }
                else
                {
                    WarningsModel.VoltageWarningsActive = false;
                    readSuccessAll = false;
                }

                // Current
                valFromTarget = GetCurrentUpperLimit();
                // The current group mirrors the voltage group in order and fallbacks.
                if (valFromTarget.ok)
                {
                    WarningsModel.CurrentUpperWarningLimit = valFromTarget.value;
                }
                else
                {
                    WarningsModel.CurrentUpperWarningLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetCurrentLowerLimit();
                if (valFromTarget.ok)
                {
                    WarningsModel.CurrentLowerWarningLimit = valFromTarget.value;
                }
                else
                {
                    WarningsModel.CurrentLowerWarningLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetCurrentUpperLimitWarningDelayMs();
                if (valFromTarget.ok)
                {
                    WarningsModel.CurrentUpperWarningLimitDelay = valFromTarget.value;
                }
                else
                {
                    WarningsModel.CurrentUpperWarningLimitDelay = 0.0F;
                    readSuccessAll = false;
                }
                valFromTarget = GetCurrentLowerLimitWarningDelayMs();
                if (valFromTarget.ok)
                {
                    WarningsModel.CurrentLowerWarningLimitDelay = valFromTarget.value;
                }
                else
                {
                    WarningsModel.CurrentLowerWarningLimitDelay = 0.0F;
                    readSuccessAll = false;
                }

                boolValFromTarget = GetCurrentWarningsActive();
                if (boolValFromTarget.ok)
                {
                    WarningsModel.CurrentWarningsActive = boolValFromTarget.limitsActive;
                }
                else
                {
                    WarningsModel.CurrentWarningsActive = false;
                    readSuccessAll = false;
                }

                // Power
                valFromTarget = GetPowerUpperLimit();
                // The power group is read last, with the same order and the same 0.0 and false
                // placeholders.
                if (valFromTarget.ok)
                {
                    WarningsModel.PowerUpperWarningLimit = valFromTarget.value;
                }
                else
                {
                    WarningsModel.PowerUpperWarningLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetPowerLowerLimit();
                if (valFromTarget.ok)
                {
                    WarningsModel.PowerLowerWarningLimit = valFromTarget.value;
                }
                else
                {
                    WarningsModel.PowerLowerWarningLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetPowerUpperLimitWarningDelayMs();
                if (valFromTarget.ok)
                {
                    WarningsModel.PowerUpperWarningLimitDelay = valFromTarget.value;
                }
                else
                {
                    WarningsModel.PowerUpperWarningLimitDelay = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetPowerLowerLimitWarningDelayMs();
                if (valFromTarget.ok)
                {
                    WarningsModel.PowerLowerWarningLimitDelay = valFromTarget.value;
                }
                else
                {
                    WarningsModel.PowerLowerWarningLimitDelay = 0.0F;
                    readSuccessAll = false;
                }

                boolValFromTarget = GetPowerWarningsActive();
                if (boolValFromTarget.ok)
                {
                    WarningsModel.PowerWarningsActive = boolValFromTarget.limitsActive;
                }
                else
                {
                    WarningsModel.PowerWarningsActive = false;
                    readSuccessAll = false;
                }
            }
            else
            {
                // When disconnected, every getter is skipped and SetDefaultValues resets the
                // model, so no values from an earlier connection linger.
                WarningsModel.SetDefaultValues();
                Log.LogDebug("ConfigLoadProtectLWarningsValueBrokerBase: Reading skipped - not connected.");
                readSuccessAll = false;
            }

            // Success is recorded at debug level only.
            if (readSuccessAll)
            {
                Log.LogDebug("ConfigLoadProtectLWarningsValueBrokerBase: Reading Values o.k.");
            }
            else
            {
                // On failure, the warning needs the connection manager to report a connection, so
                // a read skipped for lack of connection normally leaves only the debug message.
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    Log.LogWarning("ConfigLoadProtectLWarningsValueBrokerBase: At least one Value failed to read.");
                }
            }
            // Published on every path, whether with fresh values, placeholders or defaults.
            StreamObject = WarningsModel;
            return readSuccessAll;
        }

        /// <summary>
        /// Getters return an ok flag with the value and setters return write success; subclasses
        /// provide the actual device access.
        /// </summary>
        public abstract (bool ok, float upperLimit) GetVoltageUpperLimit();
        public abstract bool SetVoltageUpperLimit(float upperLimit);

        public abstract (bool ok, float voltageLowerLimit) GetVoltageLowerLimit();
        public abstract bool SetVoltageLowerLimit(float voltageLowerLimit);

        public abstract (bool ok, float upperLimitDelayMs) GetVoltageUpperLimitWarningDelayMs();
        public abstract bool SetVoltageUpperLimitWarningDelayMs(float delayMs);

        public abstract (bool ok, float voltageLowerLimitDelayMs) GetVoltageLowerLimitWarningDelayMs();
        public abstract bool SetVoltageLowerLimitWarningDelayMs(float delayMs);

        public abstract (bool ok, bool enable) GetVoltageWarningsActive();
        public abstract bool SetVoltageWarningsActive(bool enable);


        public abstract (bool ok, float upperLimit) GetCurrentUpperLimit();
        public abstract bool SetCurrentUpperLimit(float upperLimit);

        public abstract (bool ok, float lowerLimit) GetCurrentLowerLimit();
        public abstract bool SetCurrentLowerLimit(float lowerLimit);

        public abstract (bool ok, float upperLimitDelayMs) GetCurrentUpperLimitWarningDelayMs();
        public abstract bool SetCurrentUpperLimitWarningDelayMs(float delayMs);

        public abstract (bool ok, float lowerLimitDelayMs) GetCurrentLowerLimitWarningDelayMs();
        public abstract bool SetCurrentLowerLimitWarningDelayMs(float delayMs);

        public abstract (bool ok, bool enable) GetCurrentWarningsActive();
        public abstract bool SetCurrentWarningsActive(bool enable);


        public abstract (bool ok, float upperLimit) GetPowerUpperLimit();
        public abstract bool SetPowerUpperLimit(float upperLimit);

        public abstract (bool ok, float lowerLimit) GetPowerLowerLimit();
        public abstract bool SetPowerLowerLimit(float lowerLimit);

        public abstract (bool ok, float upperLimitDelayMs) GetPowerUpperLimitWarningDelayMs();
        public abstract bool SetPowerUpperLimitWarningDelayMs(float delayMs);

        public abstract (bool ok, float lowerLimitDelayMs) GetPowerLowerLimitWarningDelayMs();
        public abstract bool SetPowerLowerLimitWarningDelayMs(float delayMs);

        public abstract (bool ok, bool enable) GetPowerWarningsActive();
        public abstract bool SetPowerWarningsActive(bool enable);
    }
}
