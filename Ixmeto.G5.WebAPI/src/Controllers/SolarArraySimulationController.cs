using System.ComponentModel;
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Helper;
using NSwag.Annotations;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// The controller token resolves to the class name without the Controller suffix, so all routes
    /// sit under api/SolarArraySimulation.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public class SolarArraySimulationController : IxmetoControllerBase
    {
        private readonly ISasValueBroker _valueBroker;
        private readonly IFuncGenValueBroker _funcGenValueBroker;

        [Description("Interface to handle SolarArraySimulation use cases with the G5 device.")]
        public SolarArraySimulationController(ISystemValueBroker systemValueBroker, ISasValueBroker sasValueBroker, IFuncGenValueBroker funcGenValueBroker, ITargetConnectionManager connMgr) : base(connMgr, systemValueBroker, sasValueBroker)
        {
            // ControllerName prefixes every debug message written by the shared helpers.
            ControllerName = "SolarArraySimulationController";
            // All log entries from this controller go to the "Sas" logger category.
            Log = new LoggingProvider().GetLogger("Sas");
            // The same SAS broker instance is also passed to the base constructor. Reads here and
            // any use in the base class act on one object.
            _valueBroker = sasValueBroker;
            // The function generator broker is stored for use by members of this class.
            _funcGenValueBroker = funcGenValueBroker;
            // The construction of each instance is logged at debug level, and controllers are
            // normally created per request.
            Log.LogDebug($"{nameof(SolarArraySimulationController)}.ctor");
        }

        /// <summary>
        /// Get the remaining time of the irradiance transition ramp.
        /// </summary>
        /// <returns>remaining time of the irradiance transition ramp in seconds.</returns>
        [Description("Get the remaining time of the irradiance transition ramp.")]
        [HttpGet("RemainingTimeOfIrradianceRamp")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetRemainingTimeOfIrradianceRamp()
        {
            Log.LogInfo("GetRemainingTimeOfIrradianceRamp : ");
            // The broker is queried before ReturnValueIfConnected runs, so a follower unit still
            // causes a device read before it is refused with 400. If _valueBroker is null, the
            // null-conditional call yields null, and the helper treats that as a failed result
            // rather than throwing.
            return ReturnValueIfConnected(_valueBroker?.GetRemainingTimeOfIrradianceRamp(), true);
        }

        /// <summary>
        /// Get the remaining time of the temperature transition ramp.
        /// </summary>
        /// <returns>remaining time of the temperature transition ramp in seconds.</returns>
        [Description("Get the remaining time of the temperature transition ramp.")]
        [HttpGet("RemainingTimeOfTemperatureRamp")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetRemainingTimeOfTemperatureRamp()
        {
            Log.LogInfo("GetRemainingTimeOfTemperatureRamp : ");
            // This read follows the same pattern: it is rejected on slave units, and a null or
            // unsuccessful broker result becomes a gateway error.
            return ReturnValueIfConnected(_valueBroker?.GetRemainingTimeOfTemperatureRamp(), true);
        }

        /// <summary>
        /// Get the actual irradiance for SAS curve simulation. 
        /// </summary>
        /// <returns>The actual irradiance for SAS curve simulation.</returns>
        [Description("Get the actual irradiance for SAS curve simulation.")]
        [HttpGet("ActualIrradiance")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetActualIrradiance()
        {
            Log.LogInfo("GetActualIrradiance : ");
            // This read also follows the same pattern, and the value returned is whatever the
            // broker reports for the simulated irradiance.
            return ReturnValueIfConnected(_valueBroker?.GetActualIrradiance(), true);
        }

        /// <summary>
        /// Get the actual temperature for SAS curve simulation.
        /// </summary>
        /// <returns>The actual temperature for SAS curve simulation.</returns>
        [Description("Get the actual temperature for SAS curve simulation.")]
        [HttpGet("ActualTemperature")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetActualTemperature()
        {
            Log.LogInfo("GetActualTemperature : ");
            // This read also follows the same pattern, and the value returned is whatever the
            // broker reports for the simulated temperature.
            return ReturnValueIfConnected(_valueBroker?.GetActualTemperature(), true);
        }

        /// <summary>
        /// Get the actual value of the maximum power point voltage under consideration of irradiance and temperature.
        /// </summary>
        /// <returns>The value of the maximum power point voltage.</returns>
        [Description("Get the actual value of the maximum power point voltage under consideration of irradiance and temperature.")]
        [HttpGet("MppVoltage")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetMppVoltage()
        {
            Log.LogInfo("	GetMppVoltage : ");
            // The live MPP readings depend on the current irradiance and temperature, so
            // successive calls during a ramp can return different values.
            return ReturnValueIfConnected(_valueBroker?.GetMppVoltage(), true);
        }

        /// <summary>
        /// Get the actual value of the maximum power point current under consideration of irradiance and temperature.
        /// </summary>
        /// <returns>The value of the maximum power point current.</returns>
        [Description("Get the actual value of the maximum power point current under consideration of irradiance and temperature.")]
        [HttpGet("MppCurrent")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetMppCurrent()
        {
            Log.LogInfo("	GetMppCurrent : ");
            return ReturnValueIfConnected(_valueBroker?.GetMppCurrent(), true);
        }

        /// <summary>
        /// Get the actual value of the maximum power point power under consideration of irradiance and temperature.
        /// </summary>
        /// <returns>The value of the maximum power point power.</returns>
        [Description("Get the actual value of the maximum power point power under consideration of irradiance and temperature.")]
        [HttpGet("MppPower")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetMppPower()
        {
            Log.LogInfo("	GetMppPower  : ");
            return ReturnValueIfConnected(_valueBroker?.GetMppPower(), true);
        }

        /// <summary>
        /// Get the actual value of the maximum power point tracking efficiency on the device.
        /// </summary>
        /// <returns>The value of the maximum power point tracking efficiency.</returns>
        [Description("Get the actual value of the maximum power point tracking efficiency on the device.")]
        [HttpGet("MppTrackingEfficiency")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetMppTrackingEfficiency()
        {
            Log.LogInfo("	GetMppTrackingEfficiency  : ");
            // The efficiency value is passed through as the broker reports it, and no scaling or
            // range check is applied here.
            return ReturnValueIfConnected(_valueBroker?.GetMppTrackingEfficiency(), true);
        }

        /// <summary>
        /// Get the calculated open circuit voltage (Uoc) of the actual configured curve on the connected device.
        /// </summary>
        /// <returns>The value of the open circuit voltage.</returns>
        [Description("Get the calculated open circuit voltage (Uoc) of the actual configured curve on the connected device.")]
        [HttpGet("CalculatedUoc")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCalculatedUoc()
        {
            Log.LogInfo("	GetCalculatedUoc   : ");
            // The calculated curve values come from the configured curve, not from live
            // measurement. They are read through the same connection and slave checks as the live
            // values.
            return ReturnValueIfConnected(_valueBroker?.GetCalculatedUoc(), true);
        }

        /// <summary>
        /// Get the calculated short circuit current (Isc) of the actual configured curve on the connected device.
        /// </summary>
        /// <returns>The value of the short circuit current</returns>
        [Description("Get the calculated short circuit current (Isc) of the actual configured curve on the connected device.")]
        [HttpGet("CalculatedIsc")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCalculatedIsc()
        {
            Log.LogInfo("	GetCalculatedIsc   : ");
            return ReturnValueIfConnected(_valueBroker?.GetCalculatedIsc(), true);
        }

        /// <summary>
        /// Get the calculated maximum power point voltage of the actual configured curve on the connected device.
        /// </summary>
        /// <returns>The value of the maximum power point voltage</returns>
        [Description("Get the calculated maximum power point voltage of the actual configured curve on the connected device.")]
        [HttpGet("CalculatedMppVoltage")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCalculatedMppVoltage()
        {
            Log.LogInfo("	GetCalculatedMppVoltage   : ");
            return ReturnValueIfConnected(_valueBroker?.GetCalculatedMppVoltage(), true);
        }

        /// <summary>
        /// Get the calculated maximum power point current of the actual configured curve on the connected device.
        /// </summary>
        /// <returns>The value of the maximum power point current</returns>
        [Description("Get the calculated maximum power point current of the actual configured curve on the connected device.")]
        [HttpGet("CalculatedMppCurrent")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCalculatedMppCurrent()
        {
            Log.LogInfo("	GetCalculatedMppCurrent   : ");
            return ReturnValueIfConnected(_valueBroker?.GetCalculatedMppCurrent(), true);
        }

        /// <summary>
        /// Get the currently set cell parameters on the connected device.
        /// </summary>
        /// <returns>The factors to view the IV characteristic.</returns>
        [OpenApiIgnore]
        [Description("Get the currently set cell parameters on the connected device.")]
        [HttpGet("CellTechnologyParameter")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<SolarArraySimulationCellTechnologyParameters>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCellTechnologyParameter()
        {
            // OpenApiIgnore keeps this endpoint out of the generated API description, but the
            // route stays active and callable. It uses the tuple overload of
            // ReturnValueIfConnected defined in this class, which wraps the parameters in a
            // RestResponseObject.
            Log.LogInfo("	GetCellTechnologyParameter   : ");
            return ReturnValueIfConnected(_valueBroker?.GetCellTechnologyParameter(), true);
        }


        /// <summary>
        /// A delegate assigning two real values.
        /// </summary>
        /// <param name="cellParams">The cell parameters to assign</param>
        /// <param name="value1">The first value to assign</param>
        /// <param name="value2">The second value to assign</param>
        /// <returns>True if value(s) were assigned successfully; false otherwise</returns>
        public delegate bool AssignSasValuesDelegate(SolarArraySimulationCellTechnologyParameters cellParams, float value1, float value2);

        /// <summary>
        /// Assigns two real values to the connected device using the specified delegate, calls the push on change mechanism and returns the appropriate result ActionResult.
        /// </summary>
        /// <param name="assignMethod">A method assigning the given cell parameters and the two given values on the interface</param>
        /// <param name="cellParamsToAssign">Cell parameters to assign</param>
        /// <param name="value1ToAssign">First value to assign</param>
        /// <param name="value2ToAssign">Second value to assign</param>
        /// <param name="checkIfConnected">is true if there should be checked if the interface is connected; false if this check does not need to be carried out</param>
        /// <param name="checkForSlave">is true if the request is to be rejected when the device is configured as slave</param>
        /// <returns>The result ActionResult</returns>
        protected IActionResult AssignSasValueAndReturn(AssignSasValuesDelegate assignMethod, SolarArraySimulationCellTechnologyParameters cellParamsToAssign, float value1ToAssign, float value2ToAssign, bool checkIfConnected = true, bool checkForSlave = false)
        {
            // Checks run in a fixed order: connection, then slave role, then local control, then
            // the assignment itself. When checkIfConnected is false the connection check is
            // skipped entirely, so a disconnected device reaches the slave and local-control
            // checks and the delegate. In that case the outcome depends on how the broker and the
            // base class behave without a link. When checkIfConnected is true and there is no
            // connection, the result is always 504 GatewayTimeout, and the delegate is never
            // invoked.
            if (IsConnected() || !checkIfConnected)
            {
                // Slave rejection is opt-in for writes, because checkForSlave defaults to false.
                // Read endpoints in this class pass true explicitly, so the two paths differ
                // unless the caller sets the flag.
                if (checkForSlave && IsSlave())
                {
                    Log.LogDebug($"	 {ControllerName} AssignSasValueAndReturn - return Request not valid when G5 device is configured as slave.");
                    // A slave device is refused before local control is checked, so a slave unit
                    // never reaches the write delegate.
                    return BadRequest(SlaveAccessForbiddenMsg);
                }

                // Writes are allowed only while the device is locally controlled. Otherwise the
                // request ends with 403 Forbidden and RemoteControlledMsg, and the delegate is never
                // called, so nothing is written to the device.
                if (TopConDeviceIsLocalControlled())
                {
                    // The delegate does the actual write. Its boolean result is the only success
                    // signal used here, and false maps to 502 BadGateway with AssignFailedMsg.
                    // Exceptions thrown by the delegate are not caught in this method.
                    var assignSucceeded = assignMethod(cellParamsToAssign, value1ToAssign, value2ToAssign);
                    if (assignSucceeded)
                    {
                        // Push-on-change is triggered only after a successful assignment and only
                        // when the broker flag is set. A failed write never pushes. Unlike the
                        // read endpoints, this line dereferences _valueBroker directly, without
                        // the null-conditional operator.
                        if (_valueBroker.PushOnChange)
                        {
                            // The return value is ignored. The response is 200 OK whether or not
                            // the push reports success.
                            PerformPushOnChange();
                        }
                        Log.LogDebug($"	 {ControllerName} AssignSasValueAndReturn - return OK");
                        return Ok();
                    }

                    Log.LogDebug($"	 {ControllerName} AssignSasValueAndReturn - return Assigning the value failed.");
                    // A 502 here means the device was reachable and locally controlled but refused
                    // or failed the write. A 504 from this method always means the connection
                    // check failed.
                    return StatusCode((int)HttpStatusCode.BadGateway, AssignFailedMsg);
                }
                Log.LogDebug($"	 {ControllerName} AssignSasValueAndReturn - AssignSasValueAndReturn G5 device is remote controlled.");
                return StatusCode((int)HttpStatusCode.Forbidden, RemoteControlledMsg);
            }
            Log.LogDebug($"	 {ControllerName} AssignTwoValueAndReturn - return No connection to the G5 device.");
            // This is reached only when checkIfConnected is true and IsConnected returned false.
            return StatusCode((int)HttpStatusCode.GatewayTimeout, NoTopConConnectionMsg);
        }

        /// <summary>
        /// Returns the result ActionResult depending on the result object value.
        /// </summary>
        /// <param name="result">Result object containing the success information and the value to return if success.</param>
        /// <returns>If the provided result value is not null and has success (it means connection was ok), it returns 200 (OK) with the value field inside the result object. Otherwise, if the provided result object is null or result object value is false (it means no connection), it returns 504 GatewayTimeout.</returns>
        protected IActionResult ReturnValueIfConnected((bool, SolarArraySimulationCellTechnologyParameters)? result, bool checkForSlave = false)
        {
            // The slave check runs before the result is inspected. The broker read has already
            // happened by then, because the caller evaluates the argument before this method runs.
            // A follower unit therefore always gets 400 BadRequest, even when the read itself
            // succeeded.
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug($"	 {ControllerName} ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }

            // A null result, such as the null produced by the null-conditional call when no broker
            // is set, is handled the same way as a result whose success flag is false. Both go to
            // ReturnConnectionOrOperationError, which decides between the gateway error codes. The
            // value in Item2 is only used when Item1 is true.
            if (result.HasValue && result.Value.Item1)
            {
                // Successful results are always wrapped in RestResponseObject, so clients receive
                // the value inside the response object and never as a bare body.
                var retVal = new RestResponseObject<SolarArraySimulationCellTechnologyParameters>(result.Value.Item2);
                // Logging retVal.Result writes the object's string form. For the parameter object
                // this may be only the type name, depending on how it overrides ToString.
                Log.LogDebug($"	{ControllerName} ReturnValueIfConnected - return {retVal.Result}");
                return Ok(retVal);
            }
            return ReturnConnectionOrOperationError();
        }

        /// <summary>
        /// In this controller the override does no work and always returns true. The shared write
        /// path therefore never depends on its outcome.
        /// </summary>
        protected override bool PerformPushOnChange()
        {
            return true;
        }
    }
}
