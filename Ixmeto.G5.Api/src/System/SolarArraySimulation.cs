using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.PowerIntegrator;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.SolarArraySimulation;
using Ixmeto.Common.DeviceControl.CommonSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Adapter used for accessing the functionality of the SolarArraySimulation class from the logic layer (controllers).
    /// Its only necessary for this adapter to keep the methods carrying out boundary checks even when its not obliged to do so.
    /// In the logic layer the GUI handles the boundary checks, if a similar situation is present on the API, the checks can be omitted.
    /// </summary>
    public sealed class SolarArraySimulation : ApiBase
    {
        #region Const Field

        /// <summary>
        /// Alpha and Beta come from the device as absolute fractions and are multiplied by this
        /// before being handed out, so a stored 0.0045 is reported as 0.45.
        /// </summary>
        private const float AbsoluteToPercentageConversionFactor = 100f;

        #endregion Const Field

        #region Simulation Curve Logic

        /// <summary>
        /// Returns the current temperature dependence curve characteristics from the solar simulation device (SAS).
        /// </summary>
        /// <returns>A table including temperature dependence values in the format of {T1 [°C], Ffv1[1/°C], Ffi1[1/°C]}, {T2 [°C], Ffv2[1/°C], Ffi2[1/°C]}...{Tn [°C], Ffvn[1/°C], Ffin[1/°C]} where T corresponds to temperature, Ffv_n o Ffi_n to linear temperature coefficients for Uoc and Isc. n corresponds to the amount of reference temperature curves already filled in the solar simulation device (SAS).</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public IList<Tuple<float, float, float>> GetTemperatureLookupTable()
        {
            // Read straight from the device interface rather than the model, so the table holds
            // only as many rows as the device already has filled in, and may be empty.
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetTemperatureLookupTable());
        }

        /// <summary>
        /// Returns the current irradiance dependence curve characteristics from the solar simulation device (SAS).
        /// </summary>
        /// <returns>A table including solar irradiance dependence values in the format of {IR1 [W/m²], Ffv1[1], Ffi1[1]}, {IR2 [W/m²], Ffv2[1], Ffi2[1]}...{IRn [W/m²], Ffvn[1], Ffin[1]} where IR corresponds to irradiance, Ffv_n o Ffi_n to nonlinearity correction factors for Uoc and Isc. n corresponds to the amount of reference irradiance curves already filled in the solar simulation device (SAS).</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public IList<Tuple<float, float, float>> GetIrradianceLookupTable()
        {
            // Same source and row count rule as the temperature table; an empty list means no
            // irradiance curves are filled in.
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetIrradianceLookupTable());
        }

        #endregion Simulation Curve Logic

        #region Curve Settings

        /// <summary>
        /// Sets a static reference curve with constant irradiance with the Maximum Power Point. (Approach: The curve will be calculated from the given mpp)
        /// </summary>
        /// <param name="umpp">X of the MPP</param>
        /// <param name="impp">Y of the MPP</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetCsiCurveWithMppData(float umpp, float impp)
        {
            // Every setter goes through the model rather than the raw device interface, so the
            // model can derive the full curve from the two given points before writing it.
            InvokeApiSpecific(() => SolarArraySimulationModel.SetCsiCurveWithMppData(umpp, impp));
        }

        /// <summary>
        /// Sets a static reference curve with constant irradiance using Voltage @ Open Circuit and Current @ Shot Circuit. (Approach: The curve will be calculated from the given values)
        /// </summary>
        /// <param name="uoc">Uoc (voltage @ O.C.)</param>
        /// <param name="isc">Isc (current @ S.C.)</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetCsiCurveWithUocAndIsc(float uoc, float isc)
        {
            InvokeApiSpecific(() => SolarArraySimulationModel.SetCsiCurveWithUocAndIsc(uoc, isc));
        }

        /// <summary>
        /// Sets a static reference curve using the preset thin-film cell technology with the Maximum Power Point.
        /// </summary>
        /// <param name="umpp">X of the MPP</param>
        /// <param name="impp">Y of the MPP</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetThinFilmCurveWithMppData(float umpp, float impp)
        {
            InvokeApiSpecific(() => SolarArraySimulationModel.SetThinFilmCurveWithMppData(umpp, impp));
        }

        /// <summary>
        /// Sets a static reference curve using the preset thin-film cell technology with UOC and ISC.
        /// </summary>
        /// <param name="uoc">Uoc (voltage @ O.C.)</param>
        /// <param name="isc">Isc (current @ S.C.)</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetThinFilmCurveWithUocAndIsc(float uoc, float isc)
        {
            InvokeApiSpecific(() => SolarArraySimulationModel.SetThinFilmCurveWithUocAndIsc(uoc, isc));
        }

        /// <summary>
        /// Sets a static reference curve with user defined cell technology parameters with the Maximum Power Point.
        /// </summary>
        /// <param name="cellTechnologyParameters">Cell technology parameter to set as curve</param>
        /// <param name="umpp">X of the MPP</param>
        /// <param name="impp">Y of the MPP</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetUserDefinedTechnologyCurveWithMppData(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float umpp, float impp)
        {
            // The user parameters are converted to the model's own data type inside the lambda, so
            // a null argument fails there and surfaces through the same wrapped exception path as
            // a device error.
            InvokeApiSpecific(() => SolarArraySimulationModel.SetUserDefinedTechnologyCurveWithMppData(cellTechnologyParameters.ConvertToSASTechnologyParamsEN50530Data(), umpp, impp));
        }

        /// <summary>
        /// Sets a static reference curve with user defined cell technology parameters with UOC and ISC.
        /// </summary>
        /// <param name="cellTechnologyParameters">Cell technology parameter to set as curve</param>
        /// <param name="uoc">Uoc (voltage @ O.C.)</param>
        /// <param name="isc">Isc (current @ S.C.)</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetUserDefinedTechnologyCurveWithUocAndIsc(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float uoc, float isc)
        {
            InvokeApiSpecific(() => SolarArraySimulationModel.SetUserDefinedTechnologyCurveWithUocAndIsc(cellTechnologyParameters.ConvertToSASTechnologyParamsEN50530Data(), uoc, isc));
            ThrowExceptionIfNotInitialized();
        }

        /// <summary>
        /// Sets a static reference curve from a curve consisting of temperature and voltage values.
        /// </summary>
        /// <param name="curvePoints">Curve values.</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetCustomCurve(IList<Tuple<float, float>> curvePoints)
        {
            // The list is passed on as given; point count and ordering are left to the model.
            InvokeApiSpecific(() => SolarArraySimulationModel.SetCustomCurve(curvePoints));
        }

        /// <summary>
        /// Sets a static reference curve from a curve consisting of temperature and voltage values.
        /// </summary>
        /// <param name="curvePoints">Curve values.</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetCustomCurveArray(Point[] curvePoints)
        {
            // Each point is copied into an X/Y tuple so the array overload shares the list
            // overload's model call; a null array fails inside the wrapper.
            InvokeApiSpecific(() => SolarArraySimulationModel.SetCustomCurve(curvePoints.Select(item => new Tuple<float, float>(item.XValue, item.YValue)).ToList()));
        }

        /// <summary>
        /// Sets actual irradiance value.
        /// </summary>
        /// <param name="actualIrradiance">DT Irradiance Ramp Actual Irradiance.</param>
        /// <param name="rampTime">Time for the ramp to reach the actual Irradiance.</param>
        public void SetActualIrradiance(float actualIrradiance, float rampTime)
        {
            // The ramp time sets how long the device takes to reach the new irradiance; progress
            // can be read back with GetRemainingTimeOfIrradianceRamp.
            InvokeApiSpecific(() => SolarArraySimulationModel.SetActualIrradiance(actualIrradiance, rampTime));
        }

        /// <summary>
        /// Sets actual temperature value.
        /// </summary>
        /// <param name="actualTemperature">DT Temperature Ramp Actual Temperature.</param>
        /// <param name="rampTime">Time for the ramp to reach the actual temperature.</param>
        public void SetActualTemperature(float actualTemperature, float rampTime)
        {
            // Works like the irradiance ramp; progress can be read back with
            // GetRemainingTimeOfTemperatureRamp.
            InvokeApiSpecific(() => SolarArraySimulationModel.SetActualTemperature(actualTemperature, rampTime));
        }

        /// <summary>
        /// DT Remaining Time of the Irradiance Ramp.
        /// </summary>
        /// <returns>The remaining time until the irradiance reaches the actual value.</returns>
        public float GetRemainingTimeOfIrradianceRamp()
        {
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetRemainingIrradianceRampTime());
        }

        /// <summary>
        /// DT Remaining Time of the Temperature Ramp.
        /// </summary>
        /// <returns>The remaining time until the temperature reaches the actual value.</returns>
        public float GetRemainingTimeOfTemperatureRamp()
        {
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetRemainingTemperatureRampTime());
        }

        /// <summary>
        /// DT Irradiance.
        /// </summary>
        /// <returns>Actual Irradiance.</returns>
        public float GetActualIrradiance()
        {
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetActualIrradiance());
        }

        /// <summary>
        /// DT Temperature.
        /// </summary>
        /// <returns>Actual Temperature.</returns>
        public float GetActualTemperature()
        {
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetActualTemperature());
        }

        /// <summary>
        /// MPP Voltage.
        /// </summary>
        /// <returns>MPP voltage according to the reference curve.</returns>
        public float GetMppVoltage()
        {
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetVoltageMaximumPowerPoint());
        }

        /// <summary>
        /// MPP Current.
        /// </summary>
        /// <returns>MPP current according to the reference curve.</returns>
        public float GetMppCurrent()
        {
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetCurrentMaximumPowerPoint());
        }

        /// <summary>
        /// MPP Power.
        /// </summary>
        /// <returns>MPP power according to the reference curve.</returns>
        public float GetMppPower()
        {
            return InvokeApiSpecific(() => SolarArraySimulationInterface.GetPowerMaximumPowerPoint());
        }

        /// <summary>
        /// MPP Tracking Efficiency.
        /// </summary>
        /// <returns>The ratio of the integral with which the converter actually tracked the power curve.</returns>
        public float GetMppTrackingEfficiency()
        {
            // Efficiency comes from the power integrator model, not the simulation interface, so
            // it has its own reset below.
            return InvokeApiSpecific(() => PowerIntegratorModel.GetMppTrackingEfficiency());
        }

        /// <summary>
        /// Resets the MPP Tracking Efficiency.
        /// </summary>
        public void ResetMppTrackingEfficiency()
        {
            InvokeApiSpecific(() => PowerIntegratorModel.ResetMppTrackingEfficiency());
        }

        /// <summary>
        /// Uoc (voltage @ O.C.).
        /// </summary>
        /// <returns>Uoc based on current climatic conditions.</returns>
        public float GetCalculatedUoc()
        {
            // The calculated values come from the function generator block, which reflects the
            // current climate, while the MPP getters above read the reference curve.
            return InvokeApiSpecific(() => FunctionGeneratorBlockConfiguration.GetSasOpenCircuitVoltage());
        }

        /// <summary>
        /// Isc (current @ S.C.).
        /// </summary>
        /// <returns>Isc based on current climatic conditions.</returns>
        public float GetCalculatedIsc()
        {
            return InvokeApiSpecific(() => FunctionGeneratorBlockConfiguration.GetSasCloseCircuitCurrent());
        }

        /// <summary>
        /// Calculated MPP Voltage.
        /// </summary>
        /// <returns>MPP voltage according to current climatic conditions.</returns>
        public float GetCalculatedMppVoltage()
        {
            return InvokeApiSpecific(() => FunctionGeneratorBlockConfiguration.GetSasVoltageMpp());
        }

        /// <summary>
        /// Calculated MPP Current.
        /// </summary>
        /// <returns>MPP current according to current climatic conditions.</returns>
        public float GetCalculatedMppCurrent()
        {
            return InvokeApiSpecific(() => FunctionGeneratorBlockConfiguration.GetSasCurrentMpp());
        }

        /// <summary>
        /// Cell Technology Parameter for a user defined cell technology.
        /// </summary>
        /// <returns>Actual cell technology parameter.</returns>
        public SolarArraySimulationCellTechnologyParameters GetCellTechnologyParameter()
        {
            return InvokeApiSpecific(() =>
            {
                // The device returns Alpha and Beta as absolute values; only these two are scaled
                // to percent, and all other parameters are passed on unchanged.
                ISolarArrayTechnologyParameter param = FunctionGeneratorBlockConfiguration.GetSasCellTechnologyParameter();
                return new SolarArraySimulationCellTechnologyParameters(param.Ffv, param.Ffi, param.Cg, param.Cv, param.Cr, param.Alpha * AbsoluteToPercentageConversionFactor, param.Beta * AbsoluteToPercentageConversionFactor, param.NuL2H);
            });
        }

        #endregion Curve Settings

        #region Instance Variables

        private ISystem System
        {
            get;
            set;
        }

        private ISolarArraySimulation SolarArraySimulationInterface
        {
            get;
            set;
        }

        private IFunctionGeneratorBlockConfiguration FunctionGeneratorBlockConfiguration
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="SolarArraySimulationModel"/>.
        /// </summary>
        private SolarArraySimulationModel SolarArraySimulationModel
        {
            get;
            set;
        }

        /// <summary>
        /// <see cref="PowerIntegratorModel"/>.
        /// </summary>
        private PowerIntegratorModel PowerIntegratorModel { get; set; }

        #endregion Instance Variables

        /// <summary>
        /// Kept private so that instances are only built through the internal constructor with a
        /// system and a logger.
        /// </summary>
        private SolarArraySimulation()
        {
        }

        /// <summary>
        /// Initialize the Solar Array Simulation device
        /// </summary>
        internal SolarArraySimulation(ISystem system, ILogging logger, byte callerId = (byte)ApplicationLogic.Base.CallerId.External)
            : base(logger)
        {
            // Both arguments are required, because the handler below subscribes to the system and
            // the base class logs wrapped errors.
            if (system == null || logger == null)
            {
                throw new ArgumentNullException();
            }

            // The handler is called directly on first setup, so the initial wiring and any later
            // system swap follow the same path.
            SystemChangedHandler(system);

            // The connection is set again with the caller's id, because the handler call above
            // uses the CallerId property, which may not hold this caller yet.
            SetConnection(system.IsConnected, callerId);
        }

        /// <summary>
        /// Runs again whenever the system raises OnSystemChanged; it rebinds every dependency to
        /// the new system.
        /// </summary>
        private void SystemChangedHandler(ICommonSystem system)
        {
            if (System != null)
            {
                // The old subscription is removed before subscribing to the new system, so a swap
                // never leaves a handler on a stale system or fires it twice.
                System.OnSystemChanged -= SystemChangedHandler;
            }

            System = (ISystem)system ?? throw new ArgumentNullException();
            System.OnSystemChanged += SystemChangedHandler;

            SolarArraySimulationInterface = System.SolarArraySimulation;
            FunctionGeneratorBlockConfiguration = System.FunctionGeneratorBlockConfiguration;

            // The old models are disposed before they are replaced, so they do not stay attached
            // to the previous system.
            SolarArraySimulationModel?.Dispose();
            SolarArraySimulationModel = new SolarArraySimulationModel(System);

            PowerIntegratorModel?.Dispose();
            PowerIntegratorModel = new PowerIntegratorModel(System);

            SetConnection(System.IsConnected, CallerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // The adapter counts as initialized only when it is connected and every dependency was
            // resolved from the current system; one null member keeps it uninitialized.
            Initialized = connected && SolarArraySimulationInterface != null && FunctionGeneratorBlockConfiguration != null &&
                          SolarArraySimulationModel != null && PowerIntegratorModel != null;
        }
    }
}
