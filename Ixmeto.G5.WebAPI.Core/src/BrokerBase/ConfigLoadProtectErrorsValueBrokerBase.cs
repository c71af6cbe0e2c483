/*
 * Reads the load-protection error configuration from a connected device into one
 * ConfigLoadProtectErrorsModel and publishes that model as StreamObject, while subclasses
 * implement every device getter and setter. ReadValues calls fifteen getters in a fixed order:
 * voltage, then current, then power. Within each group it reads the upper limit, lower limit,
 * upper delay, lower delay and active flag. Each successful value is copied into the model. A
 * failed getter puts zero or false into its field and clears the overall result, but the remaining
 * reads still run. ReadValues never calls the setters; they are the write path for callers of the
 * broker interface.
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

    public abstract class ConfigLoadProtectErrorsValueBrokerBase : ValueProviderBase, IConfigLoadProtectErrorsValueBroker
    {
        /// <summary>Gets the error values model.</summary>
        protected ConfigLoadProtectErrorsModel ErrorsModel { get; }

        /// <summary>
        /// Logger in the "Config" category, the same category the other configuration brokers in
        /// this folder use.
        /// </summary>
        protected readonly ILogging Log = new LoggingProvider().GetLogger("Config");

        /// <summary>Creates the value broker base.</summary>
        /// <param name="valPropagator">Initializes the propagator.</param>
        /// <param name="connectionMgr">Initializes the connection manager.</param>
        /// <param name="settings">Settings for task.</param>
        protected ConfigLoadProtectErrorsValueBrokerBase(IConfigLoadProtectErrorsValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            ProviderName = "ConfigLoadProtectErrorsValueBrokerBase";
            // Allocated here so the model exists before the first ReadValues and is never null
            // when assigned to StreamObject.
            ErrorsModel = new ConfigLoadProtectErrorsModel();
        }

        /// <summary>Reads all values from the target using the AccessLayer.</summary>
        /// <returns>True if reading was successful.</returns>
        protected override bool ReadValues()
        {
            // Starts true and is only ever cleared. A single failed getter, or a missing
            // connection, makes the whole call return false.
            bool readSuccessAll = true;

            // When connected, each parameter is read on its own so one failing value does not hide
            // the others. The float tuple is reused for every limit and delay getter, and tuple
            // assignment is positional, so the getters' differing element names do not matter.
            if (IsConnectedToTopConDevice())
            {
                (bool ok, float value) valFromTarget = GetVoltageUpperTripLimit();
                // Example: if only GetVoltageLowerTripLimit fails, VoltageLowerErrorLimit becomes
                // 0.0, every other field receives its device value, the method returns false and
                // the warning below is logged while connected.
                if (valFromTarget.ok)
                {
                    ErrorsModel.VoltageUpperErrorLimit = valFromTarget.value;
                }
                else
                {
                    // A failure writes 0.0 rather than keeping the previous cycle's value, so no
                    // stale limit survives. A genuine device value of 0.0 looks the same in the
                    // model, and only the false return tells the two apart.
                    ErrorsModel.VoltageUpperErrorLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetVoltageLowerTripLimit();
                if (valFromTarget.ok)
                {
                    ErrorsModel.VoltageLowerErrorLimit = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.VoltageLowerErrorLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetVoltageUpperTripLimitErrorDelayMs();
                if (valFromTarget.ok)
                {
                    ErrorsModel.VoltageUpperErrorLimitDelay = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.VoltageUpperErrorLimitDelay = 0.0F;
                    readSuccessAll = false;
                }
                valFromTarget = GetVoltageLowerTripLimitErrorDelayMs();
                if (valFromTarget.ok)
                {
                    ErrorsModel.VoltageLowerErrorLimitDelay = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.VoltageLowerErrorLimitDelay = 0.0F;
                    readSuccessAll = false;
                }

                (bool ok, bool limitsActive) boolValFromTarget = GetVoltageLimitsActive();
                // The active flag uses a separate bool tuple, and on failure it falls back to
                // false, so the voltage limits appear inactive.
                if (boolValFromTarget.ok)
                {
                    ErrorsModel.VoltageLimitsActive = boolValFromTarget.limitsActive;
                }
                else
                {
                    ErrorsModel.VoltageLimitsActive = false;
                    readSuccessAll = false;
                }

                // Current
                valFromTarget = GetCurrentUpperTripLimit();
                // The current group repeats the voltage pattern field for field, with the same 0.0
                // or false placeholders on failure.
                if (valFromTarget.ok)
                {
                    ErrorsModel.CurrentUpperErrorLimit = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.CurrentUpperErrorLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetCurrentLowerTripLimit();
                if (valFromTarget.ok)
                {
                    ErrorsModel.CurrentLowerErrorLimit = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.CurrentLowerErrorLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetCurrentUpperTripLimitErrorDelayMs();
                if (valFromTarget.ok)
                {
                    ErrorsModel.CurrentUpperErrorLimitDelay = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.CurrentUpperErrorLimitDelay = 0.0F;
                    readSuccessAll = false;
                }
                valFromTarget = GetCurrentLowerTripLimitErrorDelayMs();
                if (valFromTarget.ok)
                {
                    ErrorsModel.CurrentLowerErrorLimitDelay = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.CurrentLowerErrorLimitDelay = 0.0F;
                    readSuccessAll = false;
                }

                boolValFromTarget = GetCurrentLimitsActive();
                if (boolValFromTarget.ok)
                {
                    ErrorsModel.CurrentLimitsActive = boolValFromTarget.limitsActive;
                }
                else
                {
                    ErrorsModel.CurrentLimitsActive = false;
                    readSuccessAll = false;
                }

                // Power
                valFromTarget = GetPowerUpperTripLimit();
                // The power group follows the same order and fallbacks. It is the last group read
                // before the outcome is logged.
                if (valFromTarget.ok)
                {
                    ErrorsModel.PowerUpperErrorLimit = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.PowerUpperErrorLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetPowerLowerTripLimit();
                if (valFromTarget.ok)
                {
                    ErrorsModel.PowerLowerErrorLimit = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.PowerLowerErrorLimit = 0.0F;
                    readSuccessAll = false;
                }

                valFromTarget = GetPowerUpperTripLimitErrorDelayMs();
                if (valFromTarget.ok)
                {
                    ErrorsModel.PowerUpperErrorLimitDelay = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.PowerUpperErrorLimitDelay = 0.0F;
                    readSuccessAll = false;
                }
                valFromTarget = GetPowerLowerTripLimitErrorDelayMs();
                if (valFromTarget.ok)
                {
                    ErrorsModel.PowerLowerErrorLimitDelay = valFromTarget.value;
                }
                else
                {
                    ErrorsModel.PowerLowerErrorLimitDelay = 0.0F;
                    readSuccessAll = false;
                }

                boolValFromTarget = GetPowerLimitsActive();
                if (boolValFromTarget.ok)
                {
                    ErrorsModel.PowerLimitsActive = boolValFromTarget.limitsActive;
                }
                else
                {
                    ErrorsModel.PowerLimitsActive = false;
                    readSuccessAll = false;
                }

            }
            else
            {
                // Without a connection, no getter is called and SetDefaultValues resets the whole
                // model, so consumers never see values from an earlier connected cycle.
                ErrorsModel.SetDefaultValues();
                Log.LogDebug("ConfigLoadProtectErrorsValueBrokerBase: Reading skipped - not connected.");
                readSuccessAll = false;
            }

            // Full success is logged at debug level only.
            if (readSuccessAll)
            {
                Log.LogDebug("ConfigLoadProtectErrorsValueBrokerBase: Reading Values o.k.");
            }
            else
            {
                // On failure, the warning is logged only if the connection manager reports a
                // connection at this point. A skipped read therefore normally produces just the
                // debug entry above.
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    Log.LogWarning("ConfigLoadProtectErrorsValueBrokerBase: At least one Value failed to read.");
                }
            }
            // The model is published in both branches. Consumers receive fresh values,
            // placeholders for failed fields, or the model's defaults when disconnected.
            StreamObject = ErrorsModel;
            return readSuccessAll;
        }

        /// <summary>
        /// Each getter returns an ok flag with its value; when ok is false, ReadValues ignores the
        /// value and stores a placeholder. Each setter returns whether the write succeeded.
        /// </summary>
        public abstract (bool ok, float upperTripLimit) GetVoltageUpperTripLimit();
        public abstract bool SetVoltageUpperTripLimit(float upperTripLimit);

        public abstract (bool ok, float voltageLowerTripLimit) GetVoltageLowerTripLimit();
        public abstract bool SetVoltageLowerTripLimit(float voltageLowerTripLimit);

        public abstract (bool ok, float upperTripLimitDelayMs) GetVoltageUpperTripLimitErrorDelayMs();
        public abstract bool SetVoltageUpperTripLimitErrorDelayMs(float delayMs);

        public abstract (bool ok, float voltageLowerTripLimitDelayMs) GetVoltageLowerTripLimitErrorDelayMs();
        public abstract bool SetVoltageLowerTripLimitErrorDelayMs(float delayMs);

        public abstract (bool ok, bool enable) GetVoltageLimitsActive();
        public abstract bool SetVoltageLimitsActive(bool enable);


        public abstract (bool ok, float upperTripLimit) GetCurrentUpperTripLimit();
        public abstract bool SetCurrentUpperTripLimit(float upperTripLimit);

        public abstract (bool ok, float lowerTripLimit) GetCurrentLowerTripLimit();
        public abstract bool SetCurrentLowerTripLimit(float lowerTripLimit);

        public abstract (bool ok, float upperTripLimitDelayMs) GetCurrentUpperTripLimitErrorDelayMs();
        public abstract bool SetCurrentUpperTripLimitErrorDelayMs(float delayMs);

        public abstract (bool ok, float lowerTripLimitDelayMs) GetCurrentLowerTripLimitErrorDelayMs();
        public abstract bool SetCurrentLowerTripLimitErrorDelayMs(float delayMs);

        public abstract (bool ok, bool enable) GetCurrentLimitsActive();
        public abstract bool SetCurrentLimitsActive(bool enable);


        public abstract (bool ok, float upperTripLimit) GetPowerUpperTripLimit();
        public abstract bool SetPowerUpperTripLimit(float upperTripLimit);

        public abstract (bool ok, float lowerTripLimit) GetPowerLowerTripLimit();
        public abstract bool SetPowerLowerTripLimit(float lowerTripLimit);

        public abstract (bool ok, float upperTripLimitDelayMs) GetPowerUpperTripLimitErrorDelayMs();
        public abstract bool SetPowerUpperTripLimitErrorDelayMs(float delayMs);

        public abstract (bool ok, float lowerTripLimitDelayMs) GetPowerLowerTripLimitErrorDelayMs();
        public abstract bool SetPowerLowerTripLimitErrorDelayMs(float delayMs);

        public abstract (bool ok, bool enable) GetPowerLimitsActive();
        public abstract bool SetPowerLimitsActive(bool enable);
    }
}
