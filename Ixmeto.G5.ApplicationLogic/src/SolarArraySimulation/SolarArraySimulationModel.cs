using System;
using System.Collections.Generic;
using System.Linq;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.SolarArraySimulation
{
    /// <summary>
    /// This class is the central access point for the creation of solar array simulation (SAS) curves for the G5-system.
    /// It can be used to compute a curve with the four physical parameters as input (three points characteristic), or
    /// a custom curve with an array of points.
    /// Additionally it can be used to set the resulting curve to the device with or without respecting the irradiance and temperature influence.
    /// </summary>
    public class SolarArraySimulationModel : IDisposable
    {
        private const float DefaultIrradianceReference = 1000.0f;
        private const float DefaultTemperatureReference = 25.0f;
        private bool _disposed;

        /// <summary>
        /// SolarArraySimulationMathModel used for the calculation of SAS curves based on the EN50530 standard
        /// This is a private property because the usage of this object is completely covered by the public methods.
        /// The whole API of this class should be like this: create SolarArraySimulationModel -> set curve -> done!
        /// </summary>
        private SolarArraySimulationMathModel SolarArraySimulationMathModel { get; } = new SolarArraySimulationMathModel();

        /// <summary>
        /// Caller id used to access the system interfaces
        /// </summary>
        private byte CallerId { get; }

        #region system related properties
        /// <summary>
        /// Current system instance in use, set via the constructor or by using the <see cref="SystemChangedHandler" />
        /// </summary>
        private ISystem System { get; set; }

        /// <summary>
        /// The function generator block configuration interface in use
        /// </summary>
        private IFunctionGeneratorBlockConfiguration FunctionGeneratorBlockConfiguration { get; set; }

        /// <summary>
        /// The function generator sequence control interface in use
        /// </summary>
        private IFunctionGeneratorSequenceControl FunctionGeneratorSequenceControl { get; set; }

        /// <summary>
        /// The solar array simulation interface in use
        /// </summary>
        private ISolarArraySimulation SolarArraySimulation { get; set; }

        /// <summary>
        /// The system type plate interface in use
        /// </summary>
        private ISystemTypePlate SystemTypePlate { get; set; }

        /// <summary>
        /// Flag if the system interfaces are initialized
        /// </summary>
        private bool SystemInterfacesInitialized { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="system">System instance</param>
        /// <exception cref="ArgumentNullException">Thrown if the <paramref name="system" /> is Null</exception>
        public SolarArraySimulationModel(ISystem system)
        {
            if (system is null)
            {
                throw new ArgumentNullException();
            }

            CallerId = 0;
            SystemChangedHandler(system);
        }

        /// <summary>
        /// Handler called when system was changed via <see cref="OnSystemChanged" />
        /// Refreshes the stored system reference and also the system interfaces
        /// </summary>
        /// <param name="system">SubSystem instance</param>
        private void SystemChangedHandler(ICommonSystem system)
        {
            // The handler is unsubscribed from the old system before switching, so that change
            // events from the previous instance no longer reach this object.
            if (System != null)
            {
                System.OnSystemChanged -= SystemChangedHandler;
            }

            // The cast assumes that every system passed through OnSystemChanged is an ISystem, and
            // a null system throws.
            System = (ISystem)system ?? throw new ArgumentNullException();
            System.OnSystemChanged += SystemChangedHandler;

            InitializeSystemInterfaces(System);
        }

        /// <summary>
        /// Initialize the system interfaces
        /// </summary>
        /// <param name="system">System instance</param>
        private void InitializeSystemInterfaces(ISystem system)
        {
            if (system != null)
            {
                SolarArraySimulation = system.SolarArraySimulation;
                FunctionGeneratorBlockConfiguration = system.FunctionGeneratorBlockConfiguration;
                FunctionGeneratorSequenceControl = system.FunctionGeneratorSequenceControl;
                SystemTypePlate = system.SystemTypePlate;
            }

            // All four interfaces must be present. If any is null, every public setter returns
            // false instead of calling the device.
            SystemInterfacesInitialized = SolarArraySimulation != null
                                          && FunctionGeneratorBlockConfiguration != null
                                          && FunctionGeneratorSequenceControl != null
                                          && SystemTypePlate != null;
        }

        /// <summary>
        /// Calculates and transfers the SAS data for a CSI curve with the provided MPP parameters to the device
        /// </summary>
        /// <param name="umpp">Voltage [V] at maximum power point</param>
        /// <param name="impp">Current [A] at maximum power point</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetCsiCurveWithMppData(float umpp, float impp)
        {
            return SetCurveWithMppData(SASTechnologyParamsEN50530Data.GetSASTechnologyParamsEn50530DataForCsi(), umpp, impp, SolarArrayCellTechnology.Csi);
        }

        /// <summary>
        /// Calculates and Transfers the SAS data for a CSI curve with the provided Uoc and Isc to the device
        /// </summary>
        /// <param name="uoc">Open circuit voltage [V]</param>
        /// <param name="isc">Short circuit current [A]</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetCsiCurveWithUocAndIsc(float uoc, float isc)
        {
            return SetCurveWithUocAndIsc(SASTechnologyParamsEN50530Data.GetSASTechnologyParamsEn50530DataForCsi(), uoc, isc, SolarArrayCellTechnology.Csi);
        }

        /// <summary>
        /// Calculates and transfers the SAS data for a TF curve with the provided MPP parameters to the device
        /// </summary>
        /// <param name="umpp">Voltage [V] at maximum power point</param>
        /// <param name="impp">Current [A] at maximum power point</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetThinFilmCurveWithMppData(float umpp, float impp)
        {
            return SetCurveWithMppData(SASTechnologyParamsEN50530Data.GetSASTechnologyParamsEn50530DataForThinFilm(), umpp, impp, SolarArrayCellTechnology.ThinFilm);
        }

        /// <summary>
        /// Calculates and Transfers the SAS data for a TF curve with the provided Uoc and Isc to the device
        /// </summary>
        /// <param name="uoc">Open circuit voltage [V]</param>
        /// <param name="isc">Short circuit current [A]</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetThinFilmCurveWithUocAndIsc(float uoc, float isc)
        {
            return SetCurveWithUocAndIsc(SASTechnologyParamsEN50530Data.GetSASTechnologyParamsEn50530DataForThinFilm(), uoc, isc, SolarArrayCellTechnology.ThinFilm);
        }

        /// <summary>
        /// Calculates and transfers the SAS data for a UserDefinedTechnology curve with the provided MPP parameters to the device
        /// </summary>
        /// <param name="cellTechnologyParameters">User defined EN50530 technology cell parameter</param>
        /// <param name="umpp">Voltage [V] at maximum power point</param>
        /// <param name="impp">Current [A] at maximum power point</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetUserDefinedTechnologyCurveWithMppData(SASTechnologyParamsEN50530Data cellTechnologyParameters, float umpp, float impp)
        {
            return SetCurveWithMppData(cellTechnologyParameters, umpp, impp, SolarArrayCellTechnology.UserDefined);
        }

        /// <summary>
        /// Calculates and Transfers the SAS data for a UserDefinedTechnology curve with the provided Uoc and Isc to the device
        /// </summary>
        /// <param name="cellTechnologyParameters">User defined EN50530 technology cell parameter</param>
        /// <param name="uoc">Open circuit voltage [V]</param>
        /// <param name="isc">Short circuit current [A]</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetUserDefinedTechnologyCurveWithUocAndIsc(SASTechnologyParamsEN50530Data cellTechnologyParameters, float uoc, float isc)
        {
            return SetCurveWithUocAndIsc(cellTechnologyParameters, uoc, isc, SolarArrayCellTechnology.UserDefined);
        }

        /// <summary>
        /// Calculates the SAS data with the MPP method and transfers it to the device
        /// </summary>
        /// <param name="cellTechnologyParameters">User defined EN50530 technology cell parameter</param>
        /// <param name="umpp">Voltage [V] at maximum power point</param>
        /// <param name="impp">Current [A] at maximum power point</param>
        /// <param name="cellTechnology">Solar array cell technology to use for the simulation</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        private bool SetCurveWithMppData(SASTechnologyParamsEN50530Data cellTechnologyParameters, float umpp, float impp, SolarArrayCellTechnology cellTechnology)
        {
            // With the standard fill factors FFv and FFi, the MPP point is scaled back to Uoc and
            // Isc. For example, Umpp 32 V with FFv 0.8 gives Uoc 40 V. A zero fill factor gives an
            // infinite or NaN result here, with no check.
            var uoc = umpp / cellTechnologyParameters.FFv;
            var isc = impp / cellTechnologyParameters.FFi;

            return SetCurveWithUocAndIsc(cellTechnologyParameters, uoc, isc, cellTechnology);
        }

        /// <summary>
        /// Calculates the SAS data with the Uoc and Isc method and transfers it to the device
        /// </summary>
        /// <param name="cellTechnologyParameters">User defined EN50530 technology cell parameter</param>
        /// <param name="uoc">Open circuit voltage [V]</param>
        /// <param name="isc">Short circuit current [A]</param>
        /// <param name="cellTechnology">Solar array cell technology to use for the simulation</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        private bool SetCurveWithUocAndIsc(SASTechnologyParamsEN50530Data cellTechnologyParameters, float uoc, float isc, SolarArrayCellTechnology cellTechnology)
        {
            bool successful = false;
            // Nothing is sent while the system interfaces are missing or the device is
            // disconnected, and the call then returns false without throwing.
            if (SystemInterfacesInitialized && System.IsConnected)
            {
                // The curve gets at most as many points as the function generator takes; the
                // reference is 1000 W/m² at 25 °C.
                SASCurveCalculationParameters sasCurveCalculationParameters = new SASCurveCalculationParameters(cellTechnologyParameters, FunctionGeneratorBlockConfiguration.GetMaximumNumberOfPoints(CallerId), SolarArraySimulationModelType.FprEn50530, cellTechnology,
                                                                                                                System.SystemTypePlate.GetMaximumNominalVoltage(CallerId),
                                                                                                                System.SystemTypePlate.GetMaximumCurrent(Quadrant.Q1, CallerId),
                                                                                                                System.SystemTypePlate.GetNominalPower(Quadrant.Q1, CallerId),
                                                                                                                uoc, isc, DefaultIrradianceReference, DefaultTemperatureReference);

                SasErrorCode error;
                SASCurve sasCurve;
                // These start empty so that they are defined even if the curve calculation fails.
                // They are only sent to the device when both calculations succeed.
                List<Tuple<float, float, float>> irradianceLookupList = new List<Tuple<float, float, float>>(0);
                List<Tuple<float, float, float>> temperatureLookupList = new List<Tuple<float, float, float>>(0);

                (error, sasCurve) = SolarArraySimulationMathModel.CalculateSasCurve(sasCurveCalculationParameters);
                successful = error == SasErrorCode.None;

                if (successful)
                {
                    // The computed curve may have adjusted Uoc and Isc, so the lookup tables below
                    // are built from the curve's own values rather than the caller's input.
                    sasCurveCalculationParameters.OpenCircuitVoltage = sasCurve.OpenCircuitVoltage;
                    sasCurveCalculationParameters.ShortCircuitCurrent = sasCurve.ShortCircuitCurrent;

                    (error, irradianceLookupList, temperatureLookupList) = SolarArraySimulationMathModel.CalculateIrradianceAndTemperatureLookupTables(sasCurveCalculationParameters);
                    successful = error == SasErrorCode.None;
                }

                if (successful)
                {
                    successful = SetSasCurveOnDevice(sasCurve, irradianceLookupList, temperatureLookupList, sasCurveCalculationParameters);
                }
            }

            return successful;
        }

        /// <summary>
        /// Configures a custom curve
        /// </summary>
        /// <param name="curvePoints">Curve points</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetCustomCurve(IList<Tuple<float, float>> curvePoints)
        {
            var successful = false;
            if (SystemInterfacesInitialized && System.IsConnected)
            {
                // Validation and the base setup run before the key data is read, so an empty or
                // invalid list throws before the Aggregate below, which would throw on an empty
                // sequence.
                successful = SetBaseParameterForSasCurve(curvePoints);

                // The key data is always derived from the points, but it is only written to the
                // device if the base setup succeeded.
                var (vmpp, impp, icc, voc) = GetKeyDataOfSasCurvePoints(curvePoints);

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetSasVoltageMpp(vmpp, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetSasCurrentMpp(impp, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetSasCloseCircuitCurrent(icc, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetSasOpenCircuitVoltage(voc, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetSasMppValidationFlag(true, CallerId);
                }
            }

            return successful;
        }

        /// <summary>
        /// Sets the actual irradiance along with the ramp time reference
        /// </summary>
        /// <param name="actualIrradiance">Actual irradiance</param>
        /// <param name="rampTime">The ramp time the irradiance should be set</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetActualIrradiance(float actualIrradiance, float rampTime)
        {
            var successful = false;
            if (SystemInterfacesInitialized && System.IsConnected)
            {
                // The ramp time is written before the target value, and the target is only sent if
                // the ramp time was accepted.
                if (SolarArraySimulation.SetIrradianceRampTimeReference(rampTime, CallerId))
                {
                    successful = SolarArraySimulation.SetIrradianceReference(actualIrradiance, CallerId);
                }
            }

            return successful;
        }

        /// <summary>
        /// Sets the actual temperature along with the ramp time reference
        /// </summary>
        /// <param name="actualTemperature">Actual temperature</param>
        /// <param name="rampTime">The ramp time the temperature should be set</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        public bool SetActualTemperature(float actualTemperature, float rampTime)
        {
            var successful = false;
            if (SystemInterfacesInitialized && System.IsConnected)
            {
                // The ramp time is written before the target value, and the target is only sent if
                // the ramp time was accepted.
                if (SolarArraySimulation.SetTemperatureRampTimeReference(rampTime, CallerId))
                {
                    successful = SolarArraySimulation.SetTemperatureReference(actualTemperature, CallerId);
                }
            }

            return successful;
        }

        /// <summary>
        /// Configures the SAS curve on the controller board
        /// </summary>
        /// <param name="sasCurve">Sas curve with data to be set</param>
        /// <param name="irradianceLookupList">Irradiance lookup table</param>
        /// <param name="temperatureLookupList">Temperature lookup table</param>
        /// <param name="sasCurveCalculationParameters">Calculation parameters</param>
        /// <returns>True if data transfer was successful, false if not</returns>
        private bool SetSasCurveOnDevice(SASCurve sasCurve, List<Tuple<float, float, float>> irradianceLookupList, List<Tuple<float, float, float>> temperatureLookupList,
                                         SASCurveCalculationParameters sasCurveCalculationParameters)
        {
            // The MPP validation flag and the lookup tables are switched off first, so the device
            // never runs with a half-written curve. They are only re-enabled at the very end, and
            // only if every earlier step worked.
            var successful = FunctionGeneratorBlockConfiguration.SetSasMppValidationFlag(false, CallerId);

            if (successful)
            {
                successful = SolarArraySimulation.SetLookupTableStatus(false, CallerId);
            }

            var curvePoints = new List<Tuple<float, float>>(sasCurve.VoltageArray.Length);
            for (var i = 0; i < sasCurve.VoltageArray.Length; i++)
            {
                // The computed arrays are narrowed to float pairs of (voltage, current). This
                // assumes CurrentArray is at least as long as VoltageArray.
                curvePoints.Add(new Tuple<float, float>((float)sasCurve.VoltageArray[i], (float)sasCurve.CurrentArray[i]));
            }

            if (successful)
            {
                successful = SetBaseParameterForSasCurve(curvePoints);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasIrradiance(sasCurveCalculationParameters.NominalIrradiance, CallerId);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasTemperature(sasCurveCalculationParameters.NominalTemperature, CallerId);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasSimulationModel(sasCurveCalculationParameters.MathModelType, CallerId);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasCellTechnology(sasCurveCalculationParameters.CellTechnology, CallerId);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasVoltageMpp(sasCurve.MppVoltage, CallerId);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasCurrentMpp(sasCurve.MppCurrent, CallerId);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasOpenCircuitVoltage(sasCurve.OpenCircuitVoltage, CallerId);
            }

            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasCloseCircuitCurrent(sasCurve.ShortCircuitCurrent, CallerId);
            }

            // The MPP flag is set true again only after all four key values are written. The
            // lookup tables follow, and their status flag is switched on last.
            if (successful)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasMppValidationFlag(true, CallerId);
            }

            if (successful)
            {
                successful = SolarArraySimulation.SetIrradianceLookupTable(irradianceLookupList, CallerId);
            }

            if (successful)
            {
                successful = SolarArraySimulation.SetTemperatureLookupTable(temperatureLookupList, CallerId);
            }

            if (successful)
            {
                successful = SolarArraySimulation.SetLookupTableStatus(true, CallerId);
            }

            return successful;
        }

        /// <summary>
        /// Configures the base device parameter
        /// </summary>
        /// <param name="curvePoints">Curve points</param>
        /// <returns>True if the transfer was successful, false if not</returns>
        private bool SetBaseParameterForSasCurve(IList<Tuple<float, float>> curvePoints)
        {
            // An invalid point list throws here instead of returning false. Both SetCustomCurve
            // and the computed-curve path can therefore throw ArgumentException.
            if (!ValidateDataPointsForSas(curvePoints))
            {
                throw new ArgumentException("The curve points do not meet the requirements.", "DataPoints");
            }

            var successful = false;
            if (SystemInterfacesInitialized && System.IsConnected)
            {
                successful = FunctionGeneratorBlockConfiguration.SetSasMppValidationFlag(false, CallerId);

                if (successful)
                {
                    successful = SolarArraySimulation.SetLookupTableStatus(false, CallerId);
                }

                if (successful)
                {
                    // The generator outputs current as a function of the measured voltage. That is
                    // why the selected function is Current, the input function is Voltage, and
                    // amplitude 1, offset 0 and input scale 1 leave the points unscaled.
                    successful = FunctionGeneratorSequenceControl.SetPhysicalQuantity(FunctionGeneratorPhysicalQuantity.Current, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetSelectedFunction(FunctionGeneratorPhysicalQuantity.Current, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetBasicWaveform(Waveform.SasAap, CallerId);
                }

                if (successful)
                {
                    // Old sequence points are removed before the new ones are added, so no points
                    // from a previous curve remain mixed in.
                    successful = FunctionGeneratorBlockConfiguration.RemoveAllSequencePoints(CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.AddSequencePoints(curvePoints, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetRampTime(0.0f, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetAmplitude(1.0f, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetOffset(0.0f, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetInputFunction(FunctionGeneratorPhysicalQuantity.Voltage, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.SetInputScale(1.0f, CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.DisableInputFilter(CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.DisableAmplitudeRectification(CallerId);
                }

                if (successful)
                {
                    successful = FunctionGeneratorBlockConfiguration.DisableExponentialEnvelope(CallerId);
                }

                if (successful)
                {
                    // Manual trigger mode is set last, after the whole waveform is configured.
                    successful = FunctionGeneratorSequenceControl.SetTriggerMode(FunctionGeneratorTriggerMode.Manual, CallerId);
                }
            }

            return successful;
        }

        /// <summary>
        /// Returns the key data from the curve points to set the device parameter Uoc, Isc, Umpp and Impp parameter
        /// These parameters are necessary to support the ramping feature of the device.
        /// </summary>
        /// <param name="curvePoints">Curve points for which the key data should be retrieved</param>
        /// <returns>Key data of the curve points</returns>
        private (float vmpp, float impp, float icc, float voc) GetKeyDataOfSasCurvePoints(IList<Tuple<float, float>> curvePoints)
        {
            // The short-circuit current is the current at the first point with voltage 0, and the
            // open-circuit voltage is the voltage at the first point with current 0. Each falls
            // back to 0 if no such point exists.
            float Icc = curvePoints.FirstOrDefault(curvePointTuple => curvePointTuple.Item1.AlmostEquals(0.0f, float.Epsilon))?.Item2 ?? 0.0f;
            float Voc = curvePoints.FirstOrDefault(curvePointTuple => curvePointTuple.Item2.AlmostEquals(0.0f, float.Epsilon))?.Item1 ?? 0.0f;

            // The maximum power point is the pair with the largest |U·I|. When two pairs tie, the
            // later one wins. For example, with (0, 8), (30, 7) and (40, 0), the result is (30, 7)
            // with 210 W.
            var maxPower = curvePoints.Aggregate(
                (curvePointTuple1, curvePointTuple2) =>
                    Math.Abs(curvePointTuple1.Item1 * curvePointTuple1.Item2) > Math.Abs(curvePointTuple2.Item1 * curvePointTuple2.Item2) ? curvePointTuple1 : curvePointTuple2);
            float Umpp = maxPower?.Item1 ?? 0.0f;
            float Impp = maxPower?.Item2 ?? 0.0f;

            return (Umpp, Impp, Icc, Voc);
        }

        /// <summary>
        /// Checks the data points for necessary requirements to use them for SAS
        /// </summary>
        /// <param name="curvePoints">Curve points</param>
        /// <returns>True if data points meet the requirements, false if not</returns>
        private bool ValidateDataPointsForSas(IList<Tuple<float, float>> curvePoints)
        {
            // The curve must be non-empty, pass the generic data point check, start at 0 V (the
            // short-circuit end) and end at 0 A (the open-circuit end).
            var successful = curvePoints.Any();

            if (successful)
            {
                successful = global::Ixmeto.G5.ApplicationLogic.Base.System.FunctionGeneratorBlockConfiguration.ValidateDataPoints(curvePoints);
            }

            if (successful)
            {
                successful = curvePoints.First().Item1.AlmostEquals(0.0f, float.Epsilon);
            }

            if (successful)
            {
                successful = curvePoints.Last().Item2.AlmostEquals(0.0f, float.Epsilon);
            }

            return successful;
        }

        /// <summary>
        /// Releasing all events
        /// </summary>
        private void ReleaseEvents()
        {
            if (System != null)
            {
                System.OnSystemChanged -= SystemChangedHandler;
            }
        }

        /// <summary>
        /// Dispose the object and release system events
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed after the event is released, so it does not run
            // DoDispose again.
            DoDispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Method to dispose the object after calling from dispose method or destructor
        /// </summary>
        /// <param name="calledByFinalizer">Flag if called from destructor</param>
        public void DoDispose(bool calledByFinalizer)
        {
            // Repeated calls are harmless, because the event is released only once.
            if (!_disposed)
            {
                ReleaseEvents();

                _disposed = true;
            }
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~SolarArraySimulationModel()
        {
            DoDispose(true);
        }
    }
}
