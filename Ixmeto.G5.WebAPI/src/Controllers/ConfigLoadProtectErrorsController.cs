/*
 * Exposes the load-side protection trip limits of a G5 device (upper and lower limits and their
 * error delays for voltage, current and power, plus whether each group's limits are active)
 * through GET endpoints, and manages the websocket value stream that carries the same data as a
 * ConfigLoadProtectErrorsModel. Each getter logs, asks the injected errors value broker for one
 * value and hands the result to an inherited helper that builds the HTTP response. The same broker
 * instance also goes to the base constructor, alongside the system value broker and the connection
 * manager. The stream endpoints control start/stop, interval and push-on-change, and read the
 * current model. PerformPushOnChange overrides a base hook so that a refresh is pushed only while
 * the stream update is active.
 */
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Helper;
using System;
using System.ComponentModel;
using System.Net;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>Handles the Load side protection errors. (upper and lower trip limits for power, voltage and current)</summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public class ConfigLoadProtectErrorsController : IxmetoControllerBase
    {
        /// <summary>
        /// Typed reference to the broker that is also handed to the base class as a generic value
        /// broker; keeping it here lets the actions call the load-protection specific read methods
        /// without casting.
        /// </summary>
        private readonly IConfigLoadProtectErrorsValueBroker _errorsValueBroker;

        /// <summary>Handles all settings related to load side protection.</summary>
        [Description("Handles all settings related to load side protection.")]
        public ConfigLoadProtectErrorsController(IConfigLoadProtectErrorsValueBroker valBroker, ISystemValueBroker sysValueBroker, ITargetConnectionManager connMgr) : base(connMgr, sysValueBroker, valBroker)
        {
            // This name is concatenated into the info message written by PerformPushOnChange, so
            // changing it changes those log lines.
            ControllerName = "ConfigLoadProtectErrorsController";
            // A logger under the "Config" category is created per controller instance; it must be
            // assigned before the LogInfo call below and before any action runs, since every
            // action logs through it first.
            Log = new Ixmeto.Common.Logging.LoggingProvider().GetLogger("Config");
            // Stores the same object that was passed to the base as valBroker; note the base
            // receives its arguments in a different order (connection manager, system broker,
            // value broker) than this constructor's parameters.
            _errorsValueBroker = valBroker;
            Log.LogInfo("ctor");
        }


        /// <summary>Returns upper voltage triplimit value [V].</summary>
        [Description("Returns upper voltage triplimit value [V].")]
        [HttpGet("Voltage/UpperTripLimit")]
        [SwaggerResponse(HttpStatusCode.OK,typeof(RestResponseObject<float>),Description  = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult),Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult),Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult),Description = "G5 device is configured as slave.")]
        public IActionResult GetVoltageUpperTripLimit()
        {
            Log.LogDebug($"GetVoltageUpperTripLimit :");
            // The broker call is an argument, so it runs before ReturnValueIfConnected is entered;
            // the read therefore happens whatever the connection state, and the helper only
            // receives its result. If the broker field is null, the null-conditional call passes
            // null on instead of throwing.
            return ReturnValueIfConnected(_errorsValueBroker?.GetVoltageUpperTripLimit());
        }

        /// <summary>Returns the lower voltage triplimit [V].</summary>
        [Description("Returns the lower voltage triplimit [V].")]
        [HttpGet("Voltage/LowerTripLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetVoltageLowerTripLimit()
        {
            Log.LogDebug($"GetVoltageLowerTripLimit :");
            // Same pattern as the upper limit: the lower voltage trip limit is read first, then
            // the inherited helper decides between the documented 200 with a float payload and the
            // 504, 502 or 400 error responses.
            return ReturnValueIfConnected(_errorsValueBroker?.GetVoltageLowerTripLimit());
        }

        /// <summary>Returns upper voltage triplimit error delay time [ms].</summary>
        [Description("Returns upper voltage triplimit error delay time [ms].")]
        [HttpGet("Voltage/UpperTripLimitDelay")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetVoltageUpperTripLimitErrorDelayMs()
        {
            Log.LogDebug($"GetVoltageUpperTripLimitErrorDelayMs :");
            // Reads the delay in milliseconds that the upper voltage trip condition must last
            // before it is reported as an error; the payload is documented as a float.
            return ReturnValueIfConnected(_errorsValueBroker?.GetVoltageUpperTripLimitErrorDelayMs());
        }

        /// <summary>	Returns the lower voltage triplimit error delay time [ms].</summary>
        [Description("Returns the lower voltage triplimit error delay time [ms].")]
        [HttpGet("Voltage/LowerTripLimitDelay")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetVoltageLowerTripLimitErrorDelayMs()
        {
            Log.LogDebug($"GetVoltageLowerTripLimitErrorDelayMs :");
            // Counterpart of the upper delay for the lower voltage limit; only the broker method
            // differs, so a new getter for another limit needs just a new route and broker call in
            // this form.
            return ReturnValueIfConnected(_errorsValueBroker?.GetVoltageLowerTripLimitErrorDelayMs());
        }

        /// <summary>Returns whether the trip limits AND the warning limits for the voltage is active.</summary>
        [Description("Returns whether the trip limits AND the warning limits for the voltage is active.")]
        [HttpGet("Voltage/LimitsActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetVoltageLimitsActive()
        {
            Log.LogDebug($"GetVoltageLimitsActive :");
            // The payload is a bool rather than a float, and unlike the numeric getters no 502
            // response is documented for this route, although it goes through the same helper.
            return ReturnValueIfConnected(_errorsValueBroker?.GetVoltageLimitsActive());
        }

        /// <summary>Returns upper current triplimit value [A].</summary>
        [Description("Returns upper current triplimit value [A].")]
        [HttpGet("Current/UpperTripLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCurrentUpperTripLimit()
        {
            Log.LogDebug($"GetCurrentUpperTripLimit : ");
            // The trailing space inside the debug text is part of the message only; the broker
            // read and response handling are the same as for the voltage limits.
            return ReturnValueIfConnected(_errorsValueBroker?.GetCurrentUpperTripLimit());
        }

        /// <summary>Returns the lower current triplimit [A].</summary>
        [Description("Returns the lower current triplimit [A].")]
        [HttpGet("Current/LowerTripLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCurrentLowerTripLimit()
        {
            Log.LogDebug($"GetCurrentLowerTripLimit :");
            // Reads the lower current trip limit in amperes from the broker and passes it to the
            // shared helper.
            return ReturnValueIfConnected(_errorsValueBroker?.GetCurrentLowerTripLimit());
        }

        /// <summary>Returns upper current triplimit error delay time [ms].</summary>
        [Description("Returns upper current triplimit error delay time [ms].")]
        [HttpGet("Current/UpperTripLimitDelay")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCurrentUpperTripLimitErrorDelayMs()
        {
            Log.LogDebug($"GetCurrentUpperTripLimitErrorDelayMs :");
            // Millisecond delay for the upper current trip limit; the broker value is returned
            // unchanged, with no unit conversion in this controller.
            return ReturnValueIfConnected(_errorsValueBroker?.GetCurrentUpperTripLimitErrorDelayMs());
        }

        /// <summary>	Returns the lower current triplimit error delay time [ms].</summary>
        [Description("Returns the lower current triplimit error delay time [ms].")]
        [HttpGet("Current/LowerTripLimitDelay")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout,typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCurrentLowerTripLimitErrorDelayMs()
        {
            Log.LogDebug($"GetCurrentLowerTripLimitErrorDelayMs : ");
            // Millisecond delay for the lower current trip limit, read and returned through the
            // same helper as the other delays.
            return ReturnValueIfConnected(_errorsValueBroker?.GetCurrentLowerTripLimitErrorDelayMs());
        }

        /// <summary>Returns whether the trip limits AND the warning limits for the current is active.</summary>
        [Description("Returns whether the trip limits AND the warning limits for the current is active.")]
        [HttpGet("Current/LimitsActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCurrentLimitsActive()
        {
            Log.LogDebug($"GetCurrentLimitsActive :");
            // Bool flag covering both trip and warning limits of the current group, returned
            // through the same helper as the numeric values.
            return ReturnValueIfConnected(_errorsValueBroker?.GetCurrentLimitsActive());
        }


        /// <summary>Returns upper power triplimit value [W].</summary>
        [Description("Returns upper power triplimit value [W].")]
        [HttpGet("Power/UpperTripLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetPowerUpperTripLimit()
        {
            Log.LogDebug($"GetPowerUpperTripLimit : ");
            // Reads the upper power trip limit in watts; the route prefix "Power" groups this with
            // the other power endpoints below.
            return ReturnValueIfConnected(_errorsValueBroker?.GetPowerUpperTripLimit());
        }

        /// <summary>Returns the lower power triplimit [W].</summary>
        [Description("Returns the lower power triplimit [W].")]
        [HttpGet("Power/LowerTripLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetPowerLowerTripLimit()
        {
            Log.LogDebug($"GetPowerLowerTripLimit : ");
            // Lower power trip limit in watts, read from the broker and passed on to the helper.
            return ReturnValueIfConnected(_errorsValueBroker?.GetPowerLowerTripLimit());
        }

        /// <summary>Returns upper current limit error delay time [ms].</summary>
        [Description("Returns upper current limit error delay time [ms].")]
        [HttpGet("Power/UpperTripLimitDelay")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetPowerUpperTripLimitErrorDelayMs()
        {
            Log.LogDebug($"GetPowerUpperTripLimitErrorDelayMs : ");
            // The route and the broker method both address the power group's upper trip limit
            // delay in milliseconds.
            return ReturnValueIfConnected(_errorsValueBroker?.GetPowerUpperTripLimitErrorDelayMs());
        }

        /// <summary>	Returns the lower power triplimit error delay time [ms].</summary>
        [Description("Returns the lower power triplimit error delay time [ms].")]
        [HttpGet("Power/LowerTripLimitDelay")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetPowerLowerTripLimitErrorDelayMs()
        {
            Log.LogDebug($"GetPowerLowerTripLimitErrorDelayMs : ");
            // Lower power trip limit delay in milliseconds, read and returned like the other
            // delays.
            return ReturnValueIfConnected(_errorsValueBroker?.GetPowerLowerTripLimitErrorDelayMs());
        }

        /// <summary>Returns whether the trip limits AND the warning limits for the power is active.</summary>
        [Description("Returns whether the trip limits AND the warning limits for the power is active.")]
        [HttpGet("Power/LimitsActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetPowerLimitsActive()
        {
            Log.LogDebug($"GetPowerLimitsActive :");
            // Bool flag for the power group's trip and warning limits; like the other LimitsActive
            // routes it documents no 502 response.
            return ReturnValueIfConnected(_errorsValueBroker?.GetPowerLimitsActive());
        }


        /// <summary>Address to establish a socket connection to get all the values streamed.
        /// See the 'ConfigLoadProtectErrorsModel' for detailed description.</summary>
        [Description("Address to establish a socket connection to get all the values streamed.\nSee the 'ConfigLoadProtectErrorsModel' for detailed description.")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult),Description = "No REST service for this path.")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(ConfigLoadProtectErrorsModel),Description = "DataModel  that will be streamed")]
        [HttpGet("ws")]
        public IActionResult WebSocketDummyEndpoint()
        {
            // The route only gives the websocket address a place in the documentation; a plain
            // HTTP GET here gets the framework's validation-problem response, a 400, matching the
            // documented "No REST service for this path". OpenApiIgnore keeps the route out of the
            // generated OpenAPI document.
            return ValidationProblem();
        }

        /// <summary>Starts or Stops the Update of values via WebSockets.</summary>
        [Description("Starts or Stops the Update of values via WebSockets.")]
        [HttpPut("Update/Active/{activate:bool}")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.OK,typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        public IActionResult StartValueUpdate([Description("true: start update, false: stop update")] bool activate)
        {
            Log.LogDebug($"{nameof(ConfigLoadProtectErrorsController)}:{nameof(StartValueUpdate)} :{activate}");
            // The method group DoStartValueUpdate is passed together with the flag, so the
            // inherited helper decides how it is invoked and what response results. The bool route
            // constraint means a segment that is not a boolean never reaches this action.
            return AssignValueAndReturn<bool>( DoStartValueUpdate ,activate);
        }

        /// <summary>Returns whether the value update is active or not.</summary>
        [Description("Returns whether the value update is active or not.")]
        [HttpGet("Update/Active")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult GetValueUpdateActive()
        {
          // IsTaskActive is called once for the log text and again for the response, so the two
          // calls can see different states if the task starts or stops in between.
          Log.LogDebug($"{nameof(ConfigLoadProtectErrorsController)}:{nameof(GetValueUpdateActive)} :{_errorsValueBroker.IsTaskActive()}");
          // Wraps the task state as the documented RestResponseObject<bool>; no connection check
          // is made here, unlike the limit getters.
          return ReturnValue(_errorsValueBroker.IsTaskActive());
        }

        /// <summary>sets the update interval in ms.</summary>
        [Description("sets the update interval in ms.")]
        [HttpPut("Update/Interval/{intervalMs:int}")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        public IActionResult SetUpdateIntervalMs([Description("interval in ms")] int intervalMs)
        {
            Log.LogDebug($"{nameof(ConfigLoadProtectErrorsController)}:{nameof(SetUpdateIntervalMs)} :{intervalMs}");
            // The int route constraint filters out non-numeric segments before this action runs;
            // no range check is done here, so zero or negative values are passed to the inherited
            // DoSetUpdateIntervalMs as they are.
            return DoSetUpdateIntervalMs(intervalMs);
        }

        /// <summary>Returns actual socket stream update interval [ms]</summary>
        [Description("Returns actual socket stream update interval [ms]")]
        [HttpGet("Update/Interval")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult GetUpdateUpdateIntervalMs()
        {
            Log.LogDebug($"{nameof(ConfigLoadProtectErrorsController)}:{nameof(GetUpdateUpdateIntervalMs)} :{_errorsValueBroker.UpdateIntervallMs}");
            // Returns the interval property as the broker spells it (UpdateIntervallMs); it is
            // read twice, once for the log and once for the response.
            return ReturnValue(_errorsValueBroker.UpdateIntervallMs);
        }

        /// <summary>Returns the model that is streamed over the websocket..</summary>
        [Description("Returns the model that is streamed over the websocket..")]
        [HttpGet("Update/Values")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ConfigLoadProtectErrorsModel>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Stream is not started / running")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend - invalid model values.")]
        public IActionResult GetModelValues()
        {
            Log.LogDebug($"{nameof(ConfigLoadProtectErrorsController)}:GetModelValues ");

            // The model is only requested while the stream update is active; otherwise there is no
            // refreshed model to hand out and the request is answered with a 400.
            if (_errorsValueBroker.IsUpdateActive())
            {
                (bool res, object val) = _errorsValueBroker.GetModelValues();
                // The as-cast gives null when val is null or of another type. Example: res true
                // with a ConfigLoadProtectErrorsModel gives 200; res true with any other object
                // gives null and then a 500; res false goes to the connection/operation error
                // path.
                return ReturnValue(res, val as ConfigLoadProtectErrorsModel);
            }
            // The text is returned to the client as the body of the 400 response.
            return BadRequest("Update stream ist not started.");
        }

        /// <summary>Defines the PushOnChange Behaviour.
        /// true: an update of the stream is triggered after a value is written
        /// false: no additional update of the stream is triggered after a value is written</summary>
        [Description("Defines the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        [HttpPut("PushOnChange/{doPushOnChange:bool}")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult),Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        public virtual IActionResult SetPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
        {
            Log.LogDebug($"{nameof(ConfigLoadProtectErrorsController)}:{nameof(SetPushOnChange)}");
            // Virtual so a derived controller can replace the behaviour; the shared
            // DoSetPushOnChange helper handles storing the flag and choosing the documented
            // responses.
            return DoSetPushOnChange(doPushOnChange);
        }

        /// <summary>Returns the PushOnChange Behaviour.
        /// true: an update of the stream is triggered after a value is written
        /// false: no additional update of the stream is triggered after a value is written</summary>
        [Description("Returns the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        [HttpGet("PushOnChange")]
        [OpenApiIgnore]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool> ),Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        public virtual IActionResult GetPushOnChange()
        {
            Log.LogDebug($"{nameof(ConfigLoadProtectErrorsController)}: {nameof(GetPushOnChange)} ");
            // Also virtual; reads the flag back through the inherited helper, which pairs with
            // SetPushOnChange above.
            return DoGetPushOnChange();
        }

        #region internal fncs
        /// <summary>updates the stram</summary>
        /// <returns>success</returns>
        protected override bool PerformPushOnChange()
        {
          // Starts as false so that an exception thrown anywhere in the try block leaves the
          // method reporting failure.
          bool res = false;
          try
          {
            // push an update IF we are running AND stream values
            if (_errorsValueBroker.IsUpdateActive())
            {
              // The stream is refreshed only while the update is active; when it is inactive
              // nothing is pushed but the method still reports success.
              Log.LogInfo(ControllerName + " - PerformPushOnChange");
              // Asks the broker to refresh the streamed values immediately instead of waiting for
              // the next interval tick.
              _errorsValueBroker.UpdateValues();
            }
            // Reached after the check whether or not a push was made. Example: update inactive, no
            // exception, so the result is true with no broker refresh.
            res = true;
          }
          catch (Exception exc)
          {
            // Any exception from the broker is caught and logged at fatal level instead of
            // propagating to the caller, which then only sees false.
            Log.LogFatal($" PerformPushOnChange :{exc}");
          }
          // True means no exception occurred, not that an update was actually pushed.
          return res;
        }

        /// <summary>Helper to fill/return the _typObject </summary>
        /// <param name="success">true: read was successful</param>
        /// <param name="model">model - can be null</param>
        /// <returns>IActionResult</returns>
        public IActionResult ReturnValue(bool success, ConfigLoadProtectErrorsModel model)
        {
            // Public helper used by GetModelValues; a false success flag skips the model check
            // entirely and takes the connection/operation error path.
            if (success)
            {
                // A successful read can still yield a null model, for example when the broker's
                // object was not of the expected type and the as-cast returned null.
                if (model != null)
                {
                    // The model is wrapped in the same RestResponseObject envelope the other
                    // endpoints document, so clients see one response shape.
                    RestResponseObject<ConfigLoadProtectErrorsModel> obj = new RestResponseObject<ConfigLoadProtectErrorsModel>(model);
                    return Ok(obj);
                }

                // A successful read without a usable model is treated as a backend error and
                // logged before the 500 is returned.
                Log.LogError("ConfigLoadProtectErrorsController.ReturnValue: invalid model passed.");
                // Status 500 is returned without a body, matching the documented "invalid model
                // values" response of GetModelValues.
                return StatusCode(500);

            }
            else  // connection fail is set, determines the kind of error and returns a appropiate response message
                return ReturnConnectionOrOperationError();
        } // ReturnValue
        #endregion
    }
}
