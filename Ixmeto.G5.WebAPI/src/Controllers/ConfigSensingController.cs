/*
 * Exposes the sensing configuration of the connected device over REST and controls the background
 * task that refreshes the sensing values for the websocket stream. The five voltage GETs each
 * forward to the injected sensing broker and let the base class turn the broker result into a
 * response, with a connection check first. The same broker instance is handed to the base
 * constructor and kept in a typed field, so base helpers and the sensing-specific calls here share
 * its state. The base class calls PerformPushOnChange, which refreshes the streamed values only
 * while an update is active.
 */
using System;
using System.ComponentModel;
using System.Net;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;

using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Helper;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// Manages static sensing functional features.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public class ConfigSensingController : IxmetoControllerBase
    {
        /// <summary>
        /// Same object as the broker given to the base constructor, but kept under the sensing
        /// interface so that calls such as GetDropVoltageMaxLevel, IsUpdateActive and UpdateValues
        /// can be made on it.
        /// </summary>
        private readonly IConfigSensingValueBroker _sensingValueBroker;

        /// <summary>
        /// Handles all settings related to the sensing functionality.
        /// </summary>
        [Description("Handles all settings related to the sensing functionality.")]
        public ConfigSensingController(IConfigSensingValueBroker valBroker, ISystemValueBroker sysValueBroker, ITargetConnectionManager connMgr)
            : base(connMgr, sysValueBroker, valBroker)
        {
            // ControllerName is read again in PerformPushOnChange to tag its log message, so it
            // must be set before any push can happen.
            ControllerName = nameof(ConfigSensingController);
            // Every action logs through Log, so it is assigned here in the constructor.
            Log = new LoggingProvider().GetLogger("Config");
            _sensingValueBroker = valBroker;
            Log.LogInfo("ctor");
        }

	    /// <summary>
	    /// Return true if voltage sensing is active.
	    /// </summary>
	    /// <returns>voltage sensing activate result value, if valid</returns>
        [Description("Returns whether the voltage sensing is active or not.")]
        [HttpGet("Voltage/SensingActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
	    public IActionResult GetVoltageSenseActive()
        {
            // Attribute routes combine with the class route, so this action answers GET
            // api/ConfigSensing/Voltage/SensingActive.
            Log.LogDebug("GetVoltageSenseActive :");
            // The null-conditional call reaches the broker only when the field is set; otherwise
            // null goes to ReturnValueIfConnected in place of a broker result.
            return ReturnValueIfConnected(_sensingValueBroker?.GetVoltageSenseActive(), true);
        }

	    /// <summary>
	    /// Returns the maximum voltage sensing value in [V].
	    /// </summary>
	    /// <returns>max voltage sensing value compensatied in [V]</returns>
        [Description("Returns the max voltage compensation value in [V].")]
        [HttpGet("Voltage/MaxCompensation")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetMaximumVoltageAdjust()
        {
            Log.LogDebug("GetMaximumVoltageCompensation :");
            // The route and the log text use the name MaxCompensation while the C# method is named
            // GetMaximumVoltageAdjust; clients see only the route.
            return ReturnValueIfConnected(_sensingValueBroker?.GetMaximumVoltageCompensation(), true);
        }

	    /// <summary>
	    /// Return true if voltage sensing observation is active.
	    /// </summary>
	    /// <returns>voltage sensing observation active, if valid</returns>
        [Description("Returns whether the voltage sensing observation is active or not.")]
        [HttpGet("Voltage/SensingDropObservationActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
	    public IActionResult GetSensingObservationActive()
        {
            Log.LogDebug("GetSensingObservationActive :");
            // Same pattern as the other voltage reads: the broker result goes to the base helper
            // with the same second argument, true.
            return ReturnValueIfConnected(_sensingValueBroker?.GetSensingObservationActive(), true);
        }

	    /// <summary>
	    /// Returns the maximum drop voltage level in [V].
	    /// </summary>
	    /// <returns>max drop voltage level in [V]</returns>
        [Description("Returns the max drop voltage level[V].")]
        [HttpGet("Voltage/MaxDropLevel")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
	    public IActionResult GetDropVoltageMaxLevel()
        {
            Log.LogDebug("GetDropVoltageMaxLevel() :");
            // Per the documented responses, a failed device read is reported as 502 and a lost
            // connection as 504.
            return ReturnValueIfConnected(_sensingValueBroker?.GetDropVoltageMaxLevel(), true);
        }

		/// <summary>
		/// Returns the maximum drop voltage level delay in [ms].
		/// </summary>
		/// <returns>max drop voltage level delay in [ms]</returns>
        [Description("Returns the max drop voltage level delay in [ms].")]
        [HttpGet("Voltage/MaxDropLevelDelay")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
	    public IActionResult GetDropVoltageMaxDelayMs()
        {
            Log.LogDebug("GetDropVoltageMaxDelayMs() :");
            // Although the value is documented in milliseconds, the declared OK payload type is
            // float, not int.
            return ReturnValueIfConnected(_sensingValueBroker?.GetDropVoltageMaxDelayMs(), true);
        }


        /// <summary>
        /// OpenApiIgnore keeps this action out of the generated OpenAPI document, so the
        /// Description and SwaggerResponse attributes here serve only as in-code documentation of
        /// the websocket path.
        /// </summary>
        [OpenApiIgnore]
        [Description("Address to establish a socket connection to get all the values streamed.\nSee the 'ConfigSensingModel' for detailed description.")]
        [HttpGet("ws")] 
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "No REST service for this path.")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(ConfigSensingModel), Description = "DataModel  that will be streamed")]
        public IActionResult WebSocketDummyEndpoint()
        {
            // ValidationProblem produces a 400 problem-details response; the stream itself is not
            // served by this action, so a plain GET on the path always gets this error.
            return ValidationProblem();
        }



        [OpenApiIgnore]
        [Description("Starts or Stops the Update of values via WebSockets.")]
        [HttpPut("Update/Active/{activate:bool}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        public IActionResult StartValueUpdate([Description("true: start update, false: stop update")] bool activate)
        {
            // Logs the requested state before the base helper applies it.
            Log.LogDebug($"ConfigSensingController:StartValueUpdate :{activate}");
            // The bool route constraint means a segment such as "yes" does not match this route
            // and never reaches the action; the base helper invokes DoStartValueUpdate with the
            // parsed value.
            return AssignValueAndReturn(DoStartValueUpdate, activate);
        }

        [OpenApiIgnore]
        [Description("Returns whether the value update is active or not.")]
        [HttpGet("Update/Active")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult GetValueUpdateActive()
        {
            // IsTaskActive is read once for the log and again for the response, so the two can
            // differ if the task changes state between the reads.
            Log.LogDebug($"ConfigSensingController:GetValueUpdateActive :{_sensingValueBroker.IsTaskActive()}");
            // Reports IsTaskActive, which is a different broker member from the IsUpdateActive
            // check used by GetModelValues and PerformPushOnChange.
            return ReturnValue(_sensingValueBroker.IsTaskActive());
        }

        [OpenApiIgnore]
        [Description("sets the update interval in ms.")]
        [HttpPut("Update/Interval/{intervalMs}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        public IActionResult SetUpdateIntervalMs([Description("interval in ms")] int intervalMs)
        {
            // intervalMs has no route constraint; a segment that cannot bind to int makes the
            // model state invalid, and [ApiController] answers with 400 before this runs.
            Log.LogDebug($"ConfigSensingController:SetUpdateIntervalMs :{intervalMs}");
            // Range checking of the interval is left to the base DoSetUpdateIntervalMs.
            return DoSetUpdateIntervalMs(intervalMs);
        }

        [OpenApiIgnore]
        [Description("Returns actual socket stream update interval [ms]")]
        [HttpGet("Update/Interval")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult GetUpdateUpdateIntervalMs()
        {
            Log.LogDebug($"ConfigSensingController:GetUpdateUpdateIntervalMs :{_sensingValueBroker.UpdateIntervallMs}");
            // Returns the broker's current interval as stored, without consulting the device.
            return ReturnValue(_sensingValueBroker.UpdateIntervallMs);
        }

	    [OpenApiIgnore]
	    [Description("Returns the model that is streamed over the websocket..")]
	    [HttpGet("Update/Values")]
	    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ConfigSensingModel>), Description = "Successful operation")]
	    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Stream is not started / running")]
	    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
	    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ActionResult), Description = "Error in the backend - invalid model values.")]
	    public IActionResult GetModelValues()
	    {
		    Log.LogDebug("ConfigSensingController:GetModelValues ");
			// A snapshot is served only while the update is active; otherwise the request fails
			// with 400 without calling the broker.
			if (_sensingValueBroker.IsUpdateActive())
			{
				// The broker returns a success flag and an untyped value as a tuple.
				var (success, value) = _sensingValueBroker.GetModelValues();
				// The as cast yields null when the value is not a ConfigSensingModel, and the
				// local ReturnValue overload turns that into a 500.
				return ReturnValue(success, value as ConfigSensingModel);
			}
			return BadRequest("Update stream ist not started.");
		}

        [OpenApiIgnore]
        [Description("Defines the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        [HttpPut("PushOnChange/{doPushOnChange:bool}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        public virtual IActionResult SetPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
        {
	        Log.LogDebug("ConfigSensingController:SetPushOnChange");
	        // Virtual so a derived controller can replace the behaviour; the base
	        // DoSetPushOnChange does the work.
	        return DoSetPushOnChange(doPushOnChange);
        }

        [OpenApiIgnore]
        [Description("Returns the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        [HttpGet("PushOnChange")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        public virtual IActionResult GetPushOnChange()
        {
	        Log.LogDebug("ConfigSensingController: GetPushOnChange ");
	        // Reads the flag through the base helper, which also holds the value set by
	        // SetPushOnChange.
	        return DoGetPushOnChange();
        }

        /// <summary>
        /// Returns true both when values were refreshed and when no update was active, since
        /// nothing needs pushing then; any exception from the broker is logged as fatal and
        /// reported as false instead of being thrown.
        /// </summary>
        protected override bool PerformPushOnChange()
        {
            bool success = false;

            try
            {
	            if (_sensingValueBroker.IsUpdateActive())
	            {
		            Log.LogInfo($"{ControllerName} - PerformPushOnChange");
		            // Refreshing is skipped while the update is inactive, so a write never starts
		            // the stream by itself.
		            _sensingValueBroker.UpdateValues();
	            }

	            success = true;
            }
            catch (Exception e)
            {
                Log.LogFatal($" PerformPushOnChange :{e}");
            }

            return success;
        }

        /// <summary>
        /// Maps a broker result to a response: success with a model gives 200 wrapping it in
        /// RestResponseObject, success with null gives a logged 500, and a false flag defers to the
        /// base error mapping. For example, (true, null) leads to a logged 500.
        /// </summary>
        protected IActionResult ReturnValue(bool success, ConfigSensingModel model)
        {
	        // The outer if has no braces; the final else belongs to it only because the inner if
	        // has its own else, so adding or removing branches needs care.
	        if (success)
		        if (model != null)
		        {
			        var result = new RestResponseObject<ConfigSensingModel>(model);
			        return Ok(result);
		        }
		        else
		        {
			        Log.LogError("ConfigSensingController.ReturnValue: invalid model passed.");
			        // The body is empty; the error detail is only in the log.
			        return StatusCode(500);
		        }
	        else
		        return ReturnConnectionOrOperationError();
        }
    }
}
