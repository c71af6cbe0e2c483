/*
 * Routes solar array simulation requests from the web layer to the device's SolarArraySimulation
 * object, which is fetched from the factory singleton. Every override first asks the inherited
 * connection manager whether a device is connected, then calls the device object inside a
 * try/catch. The catch logs any exception and reports failure instead of throwing it. Setters and
 * commands return a plain bool, and readers return a (success, value) tuple whose value keeps its
 * default when the read fails. Private helpers convert cell technology parameters and custom curve
 * points between the web model types and the device API types, before or after the device call.
 * The device object is looked up again on each access, so the class itself holds no device state.
 */
using CoreAPI = Ixmeto.G5.Api.System;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using System;
using System.Collections.Generic;


namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    /// <summary>
    /// Overrides the broker base for a real device connection, and relies on the base for
    /// ConnectionManager and Log.
    /// </summary>
    public class SasValueBrokerDev : SasValueBrokerBase
    {
        /// <summary>
        /// Resolved on every access rather than cached, so a device object replaced behind the
        /// singleton is picked up by the next call. If Instance is null, the ?. makes this property
        /// null.
        /// </summary>
        private CoreAPI.SolarArraySimulation DeviceSaS
        {
            get
            {
                return CoreAPI.G5FactorySystem.Instance?.GetSolarArraySimulation();
            }
        }

        /// <summary>
        /// Passes all dependencies to the base class, which exposes the connection manager and log
        /// used by every method below. Nothing else is set up here.
        /// </summary>
        public SasValueBrokerDev(ISasValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            // nop
        }

        #region Control

        /// <summary>
        /// Returns true only when a device is connected and the device call completes without
        /// throwing. Returns false both when disconnected and when the call throws, so the bool
        /// alone cannot tell the two cases apart.
        /// </summary>
        public override bool SetCsiCurveWithMppData(float umpp, float impp)
        {
            bool retVal = false;
            // A missing connection returns false without writing a log entry; only exceptions from
            // the device call are logged.
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // DeviceSaS is used without ?. here. If it is null, the NullReferenceException
                    // lands in the catch below, so the method still returns false and logs the
                    // exception message.
                    DeviceSaS.SetCsiCurveWithMppData(umpp, impp);
                    retVal = true;
                }
                catch (Exception ae)
                {
                    // Only the message is logged, so the stack trace and any inner exception
                    // detail are not kept.
                    Log.LogError("SasValueBrokerDev.SetCsiCurveWithMppData caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same connect-call-catch flow as the MPP variant, but the curve is defined by
        /// open-circuit voltage and short-circuit current instead of the MPP voltage and current.
        /// </summary>
        public override bool SetCsiCurveWithUocAndIsc(float uoc, float isc)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    DeviceSaS.SetCsiCurveWithUocAndIsc(uoc, isc);
                    retVal = true;
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetCsiCurveWithUocAndIsc caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Follows the same flow as the CSI setters, but forwards to the device's thin film curve
        /// call.
        /// </summary>
        public override bool SetThinFilmCurveWithMppData(float umpp, float impp)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    DeviceSaS.SetThinFilmCurveWithMppData(umpp, impp);
                    retVal = true;
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetThinFilmCurveWithMppData caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Thin film counterpart taking open-circuit voltage and short-circuit current. It returns
        /// false without logging when no device is connected.
        /// </summary>
        public override bool SetThinFilmCurveWithUocAndIsc(float uoc, float isc)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    DeviceSaS.SetThinFilmCurveWithUocAndIsc(uoc, isc);
                    retVal = true;
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetThinFilmCurveWithUocAndIsc caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Converts the web model parameters into the device API struct first, then passes it to
        /// the device together with the MPP voltage and current.
        /// </summary>
        public override bool SetUserDefinedTechnologyCurveWithMppData(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float umpp, float impp)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // The argument's static type selects the ConvertCellParams overload that
                    // builds the device API struct. Item1 carries the conversion result, and Item2
                    // carries the converted struct.
                    var conv = ConvertCellParams(cellTechnologyParameters);
                    if (conv.Item1)
                    {
                        // The device call and retVal = true run only on the branch where
                        // conversion succeeded.
                        DeviceSaS.SetUserDefinedTechnologyCurveWithMppData(conv.Item2, umpp, impp);
                        retVal = true;
                    }
                    else
                    {
                        // This path logs its own message and leaves retVal false without calling
                        // the device.
                        Log.LogError("SasValueBrokerDev.SetUserDefinedTechnologyCurveWithMppData error converting cell parameter struct");
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetUserDefinedTechnologyCurveWithMppData caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same conversion and gating as the MPP user-defined setter, but forwards the open-circuit
        /// voltage and short-circuit current.
        /// </summary>
        public override bool SetUserDefinedTechnologyCurveWithUocAndIsc(SolarArraySimulationCellTechnologyParameters cellTechnologyParameters, float uoc, float isc)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var conv = ConvertCellParams(cellTechnologyParameters);
                    if (conv.Item1)
                    {
                        // If this call throws, the catch below logs the exception and the method
                        // returns false.
                        DeviceSaS.SetUserDefinedTechnologyCurveWithUocAndIsc(conv.Item2, uoc, isc);
                        retVal = true;
                    }
                    else
                    {
                        Log.LogError("SasValueBrokerDev.SetUserDefinedTechnologyCurveWithUocAndIsc error converting cell parameter struct");
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetUserDefinedTechnologyCurveWithUocAndIsc caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Converts the point list into (x, y) float tuples in list order, then hands the whole
        /// list to the device in a single call. For example, the points (0, 5) and (40, 0) become
        /// [(0, 5), (40, 0)].
        /// </summary>
        public override bool SetCustomCurve(FunctionPointList curvePoints)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // GenerateTupleList returns null for a null or empty point list, so the check
                    // below covers both cases.
                    var tupleList = GenerateTupleList(curvePoints);
                    // A null or empty list is rejected before the device is touched. It is logged
                    // as a conversion error and the method returns false.
                    if (tupleList != null && tupleList.Count > 0)
                    {
                        DeviceSaS.SetCustomCurve(tupleList);
                        retVal = true;
                    }
                    else
                    {
                        Log.LogError("SasValueBrokerDev.SetCustomCurve error converting tuple list");
                    }

                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetCustomCurve caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// The target irradiance and the ramp time go to the device unchanged; this method applies
        /// no range or unit checks.
        /// </summary>
        public override bool SetActualIrradiance(float actualIrradiance, float rampTime)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // Nothing here waits for the ramp. A true result only means the device
                    // accepted the call, and the remaining ramp time can be read back with
                    // GetRemainingTimeOfIrradianceRamp.
                    DeviceSaS.SetActualIrradiance(actualIrradiance, rampTime);
                    retVal = true;
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetActualIrradiance caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Temperature counterpart of SetActualIrradiance, and it likewise forwards its ramp time
        /// unchanged.
        /// </summary>
        public override bool SetActualTemperature(float actualTemperature, float rampTime)
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    DeviceSaS.SetActualTemperature(actualTemperature, rampTime);
                    retVal = true;
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.SetActualTemperature caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }
        #endregion

        #region Meas
        /// <summary>
        /// The reader pattern starts with value 0 and success false. They change only when a device
        /// is connected, the device object exists, and the read returns a non-null result.
        /// </summary>
        public override (bool, float) GetRemainingTimeOfIrradianceRamp()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // Because of ?., v is null when no device object is available. In that case
                    // the method returns (false, 0) without a log entry, unlike the exception
                    // path.
                    var v = DeviceSaS?.GetRemainingTimeOfIrradianceRamp();
                    if (v != null)
                    {
                        // Casts the nullable result back to float now that the null check has
                        // passed.
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetRemainingTimeOfIrradianceRamp caught an API exception: " + ae.Message);
                }
            }
            // Callers must check the first element of the tuple, because 0 is also a valid reading
            // and cannot signal failure by itself.
            return (retVal, value);
        }

        /// <summary>
        /// Follows the reader pattern. A missing device object yields (false, 0) silently, while an
        /// exception yields (false, 0) with a log entry.
        /// </summary>
        public override (bool, float) GetRemainingTimeOfTemperatureRamp()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetRemainingTimeOfTemperatureRamp();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetRemainingTimeOfTemperatureRamp caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// Reads back the device's irradiance through the same gated, null-checked path.
        /// </summary>
        public override (bool, float) GetActualIrradiance()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetActualIrradiance();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetActualIrradiance caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// Temperature reader with the same success rules as GetActualIrradiance.
        /// </summary>
        public override (bool, float) GetActualTemperature()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetActualTemperature();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetActualTemperature caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// The MPP voltage, current and power readers below each make their own connection check
        /// and device lookup, so values read one after another may come from different moments.
        /// </summary>
        public override (bool, float) GetMppVoltage()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetMppVoltage();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetMppVoltage caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        public override (bool, float) GetMppCurrent()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetMppCurrent();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetMppCurrent caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// Each call reads the power from the device itself; it is not derived here from
        /// GetMppVoltage and GetMppCurrent.
        /// </summary>
        public override (bool, float) GetMppPower()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetMppPower();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetMppPower caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }
        /// <summary>
        /// Same pattern. The value read here is the one that ResetMppTrackingEfficiency acts on
        /// through the device.
        /// </summary>
        public override (bool, float) GetMppTrackingEfficiency()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetMppTrackingEfficiency();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetMppTrackingEfficiency caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// The calculated values below come straight from the device, and this class does no
        /// arithmetic on them.
        /// </summary>
        public override (bool, float) GetCalculatedUoc()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetCalculatedUoc();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetCalculatedUoc caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// Same gated, null-checked read, returning (false, 0) on any failure.
        /// </summary>
        public override (bool, float) GetCalculatedIsc()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetCalculatedIsc();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetCalculatedIsc caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// Calculated MPP voltage, returned through the same (success, value) tuple.
        /// </summary>
        public override (bool, float) GetCalculatedMppVoltage()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetCalculatedMppVoltage();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetCalculatedMppVoltage caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// Calculated MPP current, following the same rules as the other calculated readers.
        /// </summary>
        public override (bool, float) GetCalculatedMppCurrent()
        {
            bool retVal = false;
            float value = 0;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var v = DeviceSaS?.GetCalculatedMppCurrent();
                    if (v != null)
                    {
                        value = (float)v;
                        retVal = true;
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetCalculatedMppCurrent caught an API exception: " + ae.Message);
                }
            }
            return (retVal, value);
        }

        /// <summary>
        /// Reads the device's cell technology parameters and converts them back into the web model
        /// type. On failure the default-constructed struct is returned with false.
        /// </summary>
        public override (bool, SolarArraySimulationCellTechnologyParameters) GetCellTechnologyParameter()
        {
            bool retVal = false;
            // Initialized up front so the failure paths still return a usable value instead of an
            // unassigned one.
            SolarArraySimulationCellTechnologyParameters retParams = new SolarArraySimulationCellTechnologyParameters();
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var cp = DeviceSaS?.GetCellTechnologyParameter();
                    // Here the argument is the device API type, so the overload that builds the
                    // web model struct is chosen.
                    var conv = ConvertCellParams(cp);
                    if (conv.Item1)
                    {
                        retParams = conv.Item2;
                        retVal = true;
                    }
                    else
                    {
                        Log.LogError("SasValueBrokerDev.GetCellTechnologyParameter error converting cell parameter struct");
                    }
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.GetCellTechnologyParameter caught an API exception: " + ae.Message);
                }
            }
            return (retVal, retParams);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Command counterpart of the setters: returns true once the device call completes, and
        /// false when disconnected or when the call throws.
        /// </summary>
        public override bool ResetMppTrackingEfficiency()
        {
            bool retVal = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // Like the setters, this uses DeviceSaS without ?., so a missing device object
                    // ends up in the catch as a logged exception.
                    DeviceSaS.ResetMppTrackingEfficiency();
                    retVal = true;
                }
                catch (Exception ae)
                {
                    Log.LogError("SasValueBrokerDev.ResetMppTrackingEfficiency caught an API exception: " + ae.Message);
                }
            }
            return retVal;
        }
        #endregion

        #region privat

        /// <summary>
        /// Copies the eight parameter fields one to one into the device API constructor. The
        /// positional argument order must match that constructor's parameter order, or values would
        /// land in the wrong fields without any error.
        /// </summary>
        private (bool retVal, CoreAPI.SolarArraySimulationCellTechnologyParameters cellTechnologyParameters) ConvertCellParams(SolarArraySimulationCellTechnologyParameters cellParams)
        {
            var retVal = new CoreAPI.SolarArraySimulationCellTechnologyParameters
                            (
                                    cellParams.Ffv,
                                    cellParams.Ffi,
                                    cellParams.Cg,
                                    cellParams.Cv,
                                    cellParams.Cr,
                                    cellParams.Alpha,
                                    cellParams.Beta,
                                    cellParams.NuL2H
                            );
            // Item1 is what the user-defined setters check before calling the device.
            return (true, retVal);
        }

        /// <summary>
        /// Reverse direction of the overload above, with the same eight fields in the same
        /// positional order. Any field added to one conversion needs to be added to both so that
        /// values survive a round trip.
        /// </summary>
        private (bool retVal, SolarArraySimulationCellTechnologyParameters cellTechnologyParameters) ConvertCellParams(CoreAPI.SolarArraySimulationCellTechnologyParameters cellParams)
        {
            var retVal = new SolarArraySimulationCellTechnologyParameters
                            (
                                    cellParams.Ffv,
                                    cellParams.Ffi,
                                    cellParams.Cg,
                                    cellParams.Cv,
                                    cellParams.Cr,
                                    cellParams.Alpha,
                                    cellParams.Beta,
                                    cellParams.NuL2H
                            );
            return (true, retVal);
        }

        /// <summary>
        /// Builds one tuple per point, taking XValue as Item1 and YValue as Item2 and keeping the
        /// list order. The result's capacity is preallocated to the point count.
        /// </summary>
        public List<Tuple<float,float>> GenerateTupleList(FunctionPointList pointList)
        {
            // Both null and empty input return null rather than an empty list, and SetCustomCurve
            // treats that as a conversion failure.
            if (pointList == null || pointList.Count == 0)
            {
                return null;
            }
            // For a list of three points, capacity 3 is reserved, and the loop adds exactly three
            // tuples.
            List<Tuple<float, float>> retVal = new List<Tuple<float, float>>(pointList.Count);
            foreach(var p in pointList)
            {
                retVal.Add(new Tuple<float, float>(p.XValue, p.YValue));
            }
            return retVal;
        }
        #endregion
    }
}
