/*
 * Declares the abstract battery-control broker. Its read cycle only checks the device connection,
 * and subclasses supply the charge counter, the energy counter and the counter reset. Because
 * ReadValues reads no values itself, its result reflects only the connection state. The counters
 * are fetched only when a caller uses the abstract getters.
 */
namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
    using System.Linq;
    using Ixmeto.Common.Logging;
    using Ixmeto.G5.WebAPI.Core.Helper;
    using Ixmeto.G5.WebAPI.Core.Interfaces;
    using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;

    public abstract class BatteryControlValueBrokerBase : ValueProviderBase, IBatteryControlValueBroker
    {
        /// <summary>
        /// Logger in the "BatteryControl" category, created for each instance by the field
        /// initializer before the constructor body runs.
        /// </summary>
        protected readonly ILogging Log = new LoggingProvider().GetLogger("BatteryControl");

        /// <summary>Creates the value broker base.</summary>
        /// <param name="valPropagator">Initializes the propagator.</param>
        /// <param name="connectionMgr">Initializes the connection manager.</param>
        /// <param name="settings">Settings for task.</param>
        protected BatteryControlValueBrokerBase(IBatteryControlValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            ProviderName = "BatteryControlValueBrokerBase";
        }

        /// <summary>Reads all values from the target using the AccessLayer.</summary>
        /// <returns>True if reading was successful.</returns>
        protected override bool ReadValues()
        {
            bool readSuccessAll = true;

            // Without a connection the read is reported as failed at debug level and nothing else
            // is attempted.
            if (!IsConnectedToTopConDevice())
            {
                Log.LogDebug("BatteryControlValueBrokerBase: Reading skipped - not connected.");
                readSuccessAll = false;
            }

            // The warning needs both a failed read and a connection reported by the connection
            // manager, so a read skipped for lack of connection normally leaves only the debug
            // entry above.
            if (!readSuccessAll && ConnectionManager.IsConnectedToTopConDevice())
            {
                Log.LogWarning("BatteryControlValueBrokerBase: At least one Value failed to read.");
            }

            return readSuccessAll;
        }

        /// <summary>
        /// Getters return an ok flag with the value; a subclass returns ok false when the device
        /// read fails.
        /// </summary>
        public abstract (bool ok, double chargeCounter) GetChargeCounter();
        public abstract (bool ok, double energyCounter) GetEnergyCounter();
        public abstract bool ResetEnergyAndChargeCounter();
    }
}
