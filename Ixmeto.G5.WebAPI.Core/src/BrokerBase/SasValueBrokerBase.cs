using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
    /// <summary>
    /// A base class for value brokers concerning Sas commands and values.
    /// </summary>
    public abstract class SasValueBrokerBase :
        ValueProviderBase,
        ISasValueBroker
    {
        /// <summary>
        /// A logging component
        /// </summary>
        protected readonly ILogging Log = new LoggingProvider().GetLogger("Sas");

        /// <summary>
        /// Creates a new instance of <see cref="SasValueBrokerBase"/>.
        /// </summary>
        /// <param name="valPropagator">An instance of <see cref="ISasValuePropagator"/> used to propagate value changes.</param>
        /// <param name="connectionMgr">An instance of <see cref="ITargetConnectionManager"/>.</param>
        /// <param name="settings">An instance of <see cref="IWebApiSettings"/>.</param>
        protected SasValueBrokerBase(ISasValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            // Fixed name for this base. No model or command table is created here, so ReadValues
            // has no values to store.
            ProviderName = "SasValueBrokerBase";
        }

        /// <inheritdoc/>
        protected override bool ReadValues()
        {
            // Reads no device values. The result reflects only whether a device connection exists.
            var success = true;

            // Without a connection, only a debug message is logged and false is returned.
            if (!IsConnectedToTopConDevice())
            {
                Log.LogDebug("SasValueBrokerBase: Reading skipped - not connected.");
                success = false;
            }

            // success is false only when the first check found no connection, so this warning
            // needs the second check to see a connection at this moment.
            if (!success && ConnectionManager.IsConnectedToTopConDevice())
            {
                Log.LogWarning("SasValueBrokerBase: At least one Value failed to read.");
            }

            // True exactly when the connection check above passed. Nothing is published to the
            // stream here.
            return success;
        }

        /// <summary>
        /// Sets a CSI curve based on the parameters for maximum power point voltage and current.
        /// </summary>
        /// <param name="umpp">Voltage of the maximum power point in V.</param>
        /// <param name="impp">Current of the maximum power point in A.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetCsiCurveWithMppData(float umpp, float impp);

        /// <summary>
        /// Sets a CSI curve based on the parameters for open circuit voltage and short circuit current.
        /// </summary>
        /// <param name="uoc">Open circuit voltage in V.</param>
        /// <param name="isc">Short circuit current in A.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetCsiCurveWithUocAndIsc(float uoc, float isc);

        /// <summary>
        /// Sets a thin-film curve based on the parameters for maximum power point voltage and current.
        /// </summary>
        /// <param name="umpp">Voltage of the maximum power point in V.</param>
        /// <param name="impp">Current of the maximum power point in A.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetThinFilmCurveWithMppData(float umpp, float impp);

        /// <summary>
        /// Sets a thin-film curve based on the parameters for open circuit voltage and short circuit current.
        /// </summary>
        /// <param name="uoc">Open circuit voltage in V.</param>
        /// <param name="isc">Short circuit current in A.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetThinFilmCurveWithUocAndIsc(float uoc, float isc);

        /// <summary>
        /// Sets a user-defined curve based on the parameters for maximum power point voltage and current.
        /// </summary>
        /// <param name="cellTechnologyParameters">A list with four float values containing the parameters for the irradiance, temperature, voltage and current dependency for the MPP-Tracking.</param>
        /// <param name="umpp">Voltage of the maximum power point in V.</param>
        /// <param name="impp">Current of the maximum power point in A.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetUserDefinedTechnologyCurveWithMppData(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float umpp, float impp);

        /// <summary>
        /// Sets a user-defined curve based on the parameters for open circuit voltage and short circuit current.
        /// </summary>
        /// <param name="cellTechnologyParameters">A list with four float values containing the parameters for the irradiance, temperature, voltage and current dependency for the MPP-Tracking.</param>
        /// <param name="uoc">Open circuit voltage in V.</param>
        /// <param name="isc">Short circuit current in A.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetUserDefinedTechnologyCurveWithUocAndIsc(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float uoc, float isc);

        /// <summary>
        /// Sets a custom curve by creating function points independent from the one being used by the function generator instance.
        /// </summary>
        /// <param name="curvePoints">A list with x and y values of function points for the custom curve.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetCustomCurve(FunctionPointList curvePoints);

        /// <summary>
        /// Sets the actual value for the irradiance and the ramp time using the x stream.
        /// </summary>
        /// <param name="actualIrradiance">The actual irradiance for linear ramp in W/m².</param>
        /// <param name="rampTime">The ramp time during the ramp in s.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetActualIrradiance(float actualIrradiance, float rampTime);

        /// <summary>
        /// Sets the actual value for the temperature and the ramp time using the x stream.
        /// </summary>
        /// <param name="actualTemperature">The actual temperature for linear ramp in °C.</param>
        /// <param name="rampTime">The ramp time during the ramp in s.</param>
        /// <returns>A value indicating where the setting was successful.</returns>
        public abstract bool SetActualTemperature(float actualTemperature, float rampTime);

        /// <summary>
        /// Gets the remaining time of an active irradiance ramp using power monitor.
        /// </summary>
        /// <returns>A value indicating where the getting was successful and the value in s.</returns>
        public abstract (bool, float) GetRemainingTimeOfIrradianceRamp();

        /// <summary>
        /// Gets the remaining time of an active temperature ramp using power monitor.
        /// </summary>
        /// <returns>A value indicating where the getting was successful and the value in s.</returns>
        public abstract (bool, float) GetRemainingTimeOfTemperatureRamp();

        /// <summary>
        /// Gets the actual value of the irradiance for CSI or thin film cells using power monitor.
        /// </summary>
        /// <returns>The power monitor is enabled and irrad. curve has finished: Actual value of irradiance in W/m². The power monitor is disabled and it is waiting for sweep start: 0 W/(m²). The power monitor is disabled and upper curve is currently active: 1000 W/(m²).</returns>
        public abstract (bool, float) GetActualIrradiance();

        /// <summary>
        /// Gets the actual value of the temperature for CSI or thin film cells using power monitor.
        /// </summary>
        /// <returns>Actual value of temperature in °C.</returns>
        public abstract (bool, float) GetActualTemperature();

        /// <summary>
        /// Gets the sensed value of the MPP voltage.
        /// </summary>
        /// <returns>MPP voltage in V.</returns>
        public abstract (bool, float) GetMppVoltage();

        /// <summary>
        /// Gets the sensed value of the MPP current.
        /// </summary>
        /// <returns>MPP current in A.</returns>
        public abstract (bool, float) GetMppCurrent();

        /// <summary>
        /// Gets the sensed value of the MPP power.
        /// </summary>
        /// <returns>MPP power in W.</returns>
        public abstract (bool, float) GetMppPower();

        /// <summary>
        /// Gets the tracking efficiency between the sensed value and the calculated value of the MPP power.
        /// </summary>
        /// <returns>MPP power efficiency in %.</returns>
        public abstract (bool, float) GetMppTrackingEfficiency();

        /// <summary>
        /// Gets the calculated open circuit voltage for the actual irradiance and the actual temperature.
        /// </summary>
        /// <returns>Uoc in V.</returns>
        public abstract (bool, float) GetCalculatedUoc();

        /// <summary>
        /// Gets the calculated short circuit current for the actual irradiance and the actual temperature.
        /// </summary>
        /// <returns>Isc in A.</returns>
        public abstract (bool, float) GetCalculatedIsc();

        /// <summary>
        /// Gets the calculated MPP voltage for the actual irradiance and the actual temperature.
        /// </summary>
        /// <returns>MPP voltage in V.</returns>
        public abstract (bool, float) GetCalculatedMppVoltage();

        /// <summary>
        /// Gets the calculated MPP current for the actual irradiance and the actual temperature.
        /// </summary>
        /// <returns>MPP current in A.</returns>
        public abstract (bool, float) GetCalculatedMppCurrent();

        /// <summary>
        /// Resets the average calculated power tracking efficiency.
        /// </summary>
        /// <returns>A value indicating if the resetting was successful.</returns>
        public abstract bool ResetMppTrackingEfficiency();

        /// <summary>
        /// Gets the current cell technology parameters.
        /// </summary>
        /// <returns>A tupel with success flag and parameters containing the information about the current technology settings.</returns>
        public abstract (bool, SolarArraySimulationCellTechnologyParameters) GetCellTechnologyParameter();
    }
}
