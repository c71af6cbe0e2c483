using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Helper;

using System.ComponentModel;
using System.Net;

namespace Ixmeto.G5.WebAPI.Controllers;

/// <summary>
/// Controller for config load protect warnings.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[Produces("application/json")]
public class ConfigLoadProtectWarningsController : IxmetoControllerBase
{
    /// <summary>
    /// The broker is also handed to the base class. The field keeps the specific interface so this
    /// controller can reach the warning-limit getters and the stream members.
    /// </summary>
    private readonly IConfigLoadProtectWarningsValueBroker _warningsValueBroker;

    /// <summary>
    /// Constructor for the config load protect warnings controller.
    /// </summary>
    /// <param name="valBroker"></param>
    /// <param name="sysValueBroker"></param>
    /// <param name="connMgr"></param>
    [Description("Handles all settings related to load side protection.")]
    public ConfigLoadProtectWarningsController(IConfigLoadProtectWarningsValueBroker valBroker, ISystemValueBroker sysValueBroker, ITargetConnectionManager connMgr)
        : base(connMgr, sysValueBroker, valBroker)
    {
        // The name is set before any logging because PerformPushOnChange writes it into its log
        // line.
        ControllerName = "ConfigLoadProtectWarningsController";
        // Log must be assigned before the first log call just below. The constructor does this
        // itself, so the base class does not have to provide it.
        Log = new LoggingProvider().GetLogger("Config");
        _warningsValueBroker = valBroker;
        Log.LogInfo($" ctor");
    }

    #region REST Endpoints
    #region GET-Requests
    /// <summary>
    /// Returns upper voltage warning limit value in [V]
    /// </summary>
    /// <returns>upper voltage warning limit value in [V]</returns>
    [Description("Returns upper voltage warning limit value [V].")]
    [HttpGet("Voltage/UpperLimit")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetVoltageUpperLimit()
    {
        Log.LogDebug("GetVoltageUpperLimit :");
        // The null-conditional call means a missing broker is not dereferenced here. Null is
        // passed on to ReturnValueIfConnected, which then decides the response. Every GET below
        // follows this same pattern.
        return ReturnValueIfConnected(_warningsValueBroker?.GetVoltageUpperLimit(), true);
    }

    /// <summary>
    /// Returns the lower voltage warning limit.
    /// </summary>
    /// <returns>lower voltage warning limit</returns>
    [Description("Returns the lower voltage warning limit [V].")]
    [HttpGet("Voltage/LowerLimit")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetVoltageLowerLimit()
    {
        Log.LogDebug("GetVoltageLowerLimit :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetVoltageLowerLimit(), true);
    }

    /// <summary>
    /// Returns upper voltage warning limit delay time [ms]
    /// </summary>
    /// <returns>upper voltage warning limit delay time [ms]</returns>
    [Description("Returns upper voltage warning limit delay time [ms].")]
    [HttpGet("Voltage/UpperLimitDelay")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetVoltageUpperLimitWarningDelayMs()
    {
        Log.LogDebug("GetVoltageUpperLimitWarningDelayMs :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetVoltageUpperLimitWarningDelayMs(), true);
    }

    /// <summary>
    /// Returns the lower voltage warning limit delay time in [ms]
    /// </summary>
    /// <returns>lower voltage warning limit delay time in [ms]</returns>
    [Description("Returns the lower voltage warning limit delay time [ms].")]
    [HttpGet("Voltage/LowerLimitDelay")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetVoltageLowerLimitWarningDelayMs()
    {
        Log.LogDebug("GetVoltageLowerLimitWarningDelayMs :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetVoltageLowerLimitWarningDelayMs(), true);
    }

    /// <summary>
    /// Returns whether the trip limits AND the warning limits for the voltage is active.
    /// </summary>
    /// <returns>true: limits are active, false: limits are inactive</returns>
    [Description("Returns whether the trip limits AND the warning limits for the voltage is active.")]
    [HttpGet("Voltage/LimitsActive")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetVoltageWarningsActive()
    {
        Log.LogDebug("GetVoltageWarningsActive :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetVoltageWarningsActive(), true);
    }

    /// <summary>
    /// Returns upper current warning limit value in [A]
    /// </summary>
    /// <returns>upper current warning limit value</returns>
    [Description("Returns upper current warning limit value in [A].")]
    [HttpGet("Current/UpperLimit")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]

    public IActionResult GetCurrentUpperLimit()
    {
        Log.LogDebug("GetCurrentUpperLimit : ");
        return ReturnValueIfConnected(_warningsValueBroker?.GetCurrentUpperLimit(), true);
    }

    /// <summary>
    /// Returns the lower current warning limit value.
    /// </summary>
    /// <returns>lower current warning limit value</returns>
    [Description("Returns the lower current warning limit [A].")]
    [HttpGet("Current/LowerLimit")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetCurrentLowerLimit()
    {
        Log.LogDebug("GetCurrentLowerLimit :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetCurrentLowerLimit(), true);
    }

    /// <summary>
    /// Returns upper current warning limit delay time [ms]
    /// </summary>
    /// <returns>upper current warning limit delay time</returns>
    [Description("Returns upper current warning limit delay time [ms].")]
    [HttpGet("Current/UpperLimitDelay")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetCurrentUpperLimitWarningDelayMs()
    {
        Log.LogDebug("GET GetCurrentUpperLimitWarningDelayMs :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetCurrentUpperLimitWarningDelayMs(), true);
    }

    /// <summary>
    /// Returns the lower current warning limit delay time [ms]
    /// </summary>
    /// <returns>lower current warning limit delay time</returns>
    [Description("Returns the lower current warning limit delay time [ms].")]
    [HttpGet("Current/LowerLimitDelay")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetCurrentLowerLimitWarningDelayMs()
    {
        Log.LogDebug("GET GetCurrentLowerLimitWarningDelayMs : ");
        return ReturnValueIfConnected(_warningsValueBroker?.GetCurrentLowerLimitWarningDelayMs(), true);
    }

    /// <summary>
    /// Returns whether the trip limits AND the warning limits for the current is active.
    /// </summary>
    /// <returns>true: limits are active, false: limits are inactive</returns>
    [Description("Returns whether the trip limits AND the warning limits for the current is active.")]
    [HttpGet("Current/LimitsActive")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetCurrentWarningsActive()
    {
        Log.LogDebug("GET GetCurrentWarningActive :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetCurrentWarningsActive(), true);
    }

    /// <summary>
    /// Returns upper power warning limit value in [W]
    /// </summary>
    /// <returns>upper power warning limit value</returns>
    [Description("Returns upper power warning limit value [W].")]
    [HttpGet("Power/UpperLimit")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetPowerUpperLimit()
    {
        Log.LogDebug("GetPowerUpperLimit : ");
        return ReturnValueIfConnected(_warningsValueBroker?.GetPowerUpperLimit(), true);
    }

    /// <summary>
    /// Returns the lower power warning limit.
    /// </summary>
    /// <returns>lower power warning limit</returns>
    [Description("Returns the lower power warning limit [W].")]
    [HttpGet("Power/LowerLimit")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetPowerLowerLimit()
    {
        Log.LogDebug("GetPowerLowerLimit : ");
        return ReturnValueIfConnected(_warningsValueBroker?.GetPowerLowerLimit(), true);
    }

    /// <summary>
    /// Returns upper power warning limit delay time [ms]
    /// </summary>
    /// <returns>upper power warning limit delay time</returns>
    [Description("Returns upper current warning limit delay time [ms].")]
    [HttpGet("Power/UpperLimitDelay")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetPowerUpperLimitWarningDelayMs()
    {
        Log.LogDebug("GetPowerUpperLimitWarningDelayMs : ");
        return ReturnValueIfConnected(_warningsValueBroker?.GetPowerUpperLimitWarningDelayMs(), true);
    }

    /// <summary>
    /// Returns the lower power warning limit delay time [ms]
    /// </summary>
    /// <returns>lower power warning limit delay time in [ms]</returns>
    [Description("Returns the lower power warning limit delay time [ms].")]
    [HttpGet("Power/LowerLimitDelay")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetPowerLowerLimitWarningDelayMs()
    {
        Log.LogDebug("GetPowerLowerLimitWarningDelayMs : ");
        return ReturnValueIfConnected(_warningsValueBroker?.GetPowerLowerLimitWarningDelayMs(), true);
    }

    /// <summary>
    /// Returns whether the trip limits AND the warning limits for the power is active.
    /// </summary>
    /// <returns>true: limits are active, false: limits are inactive</returns>
    [Description("Returns whether the trip limits AND the warning limits for the power is active.")]
    [HttpGet("Power/LimitsActive")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
    public IActionResult GetPowerWarningsActive()
    {
        Log.LogDebug("GetPowerWarningsActive :");
        return ReturnValueIfConnected(_warningsValueBroker?.GetPowerWarningsActive(), true);
    }


    // Below there some specific methods for WebSocket usage 

    /// <summary>
    /// JSON stream under this path.
    /// </summary>
    /// <returns></returns>
    [OpenApiIgnore]
    [Description("Address to establish a socket connection to get all the values streamed.\nSee the 'ConfigLoadProtectWarningsModel' for detailed description.")]
    [HttpGet("ws")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "No REST service for this path.")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(ConfigLoadProtectWarningsModel), Description = "DataModel  that will be streamed")]
    public new IActionResult WebSocketDummyEndpoint()
    {
        // This route exists only so the socket address appears with a description. A plain REST
        // GET on it always gets a 400 validation problem, matching the BadRequest entry above.
        return ValidationProblem();
    }
    #endregion

    #region PUT-Requests
    /// <summary>
    /// Starts or Stops the Update of the value via a Websocket.
    /// </summary>
    /// <param name="activate">
    /// true: start update
    /// false: stop update
    /// </param>
    /// <returns>operation ok, if successful</returns>
    [OpenApiIgnore]
    [Description("Starts or Stops the Update of values via WebSockets.")]
    [HttpPut("Update/Active/{activate:bool}")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    public IActionResult StartValueUpdate([Description("true: start update, false: stop update")] bool activate)
    {
        Log.LogDebug($"ConfigLoadProtectWarningsController:StartValueUpdate :{activate}");
        // The flag is handed to DoStartValueUpdate through the shared base helper. The helper
        // builds the HTTP result, so this action holds no logic of its own.
        return AssignValueAndReturn(DoStartValueUpdate, activate, false, false);
    }

    /// <summary>
    /// Returns whether the value update is active or not.
    /// </summary>
    /// <returns>true - active, false inactive</returns>
    [OpenApiIgnore]
    [Description("Returns whether the value update is active or not.")]
    [HttpGet("Update/Active")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
    public IActionResult GetValueUpdateActive()
    {
        Log.LogDebug($"ConfigLoadProtectWarningsController:GetValueUpdateActive :{_warningsValueBroker.IsTaskActive()}");
        // Reads the broker's task state directly, with no connection check. The answer reflects
        // only this service, not the device.
        return ReturnValue(_warningsValueBroker.IsTaskActive(), false);
    }


    /// <summary>
    /// sets the update interval in [ms].
    /// </summary>
    /// <param name="intervalMs">interval in ms</param>
    /// <returns>Operation ok</returns>
    [OpenApiIgnore]
    [Description("sets the update interval in ms.")]
    [HttpPut("Update/Interval/{intervalMs}")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    public IActionResult SetUpdateIntervalMs([Description("interval in ms")] int intervalMs)
    {
        Log.LogDebug($"ConfigLoadProtectWarningsController:SetUpdateIntervalMs :{intervalMs}");
        // Range checks for the interval are left to the base helper, which answers BadRequest for
        // an invalid argument.
        return DoSetUpdateIntervalMs(intervalMs);
    }

    /// <summary>
    /// Returns the actual socket stream update interval [ms]
    /// </summary>
    /// <returns>actual socket stream update interval</returns>
    [OpenApiIgnore]
    [Description("Returns actual socket stream update interval [ms]")]
    [HttpGet("Update/Interval")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
    public IActionResult GetUpdateUpdateIntervalMs()
    {
        Log.LogDebug($"ConfigLoadProtectWarningsController:GetUpdateUpdateIntervalMs :{_warningsValueBroker.UpdateIntervallMs}");
        // The interval is returned as stored in the broker, without asking the device.
        return ReturnValue(_warningsValueBroker.UpdateIntervallMs, false);
    }

    /// <summary>
    /// Returns the model that is streamed over the websocket.
    /// </summary>
    /// <returns>the config load protect warnings model that is streamed over the websocket.</returns>
    [OpenApiIgnore]
    [Description("Returns the model that is streamed over the websocket..")]
    [HttpGet("Update/Values")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ConfigLoadProtectWarningsModel>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Stream is not started / running")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend - invalid model values.")]
    public IActionResult GetModelValues()
    {
        Log.LogDebug("ConfigLoadProtectWarningsController:GetModelValues ");
        // Model values are served only while the value stream is running. When it is stopped the
        // caller gets a 400 with a text message, not stale or empty data.
        if (_warningsValueBroker.IsUpdateActive())
        {
            (bool success, object? model) = _warningsValueBroker.GetModelValues();
            // The broker hands back an untyped object. If it is null or not a
            // ConfigLoadProtectWarningsModel, the 'as' cast yields null and ReturnValue answers
            // 500 rather than sending a wrong payload.
            return ReturnValue(success, model as ConfigLoadProtectWarningsModel);
        }
        else
            return BadRequest("Update stream ist not started.");
    }

    /// <summary>
    /// Sets the PushOnChange Behaviour.
    /// True: an update of the stream is triggered after a value is written.
    /// False: no additional update of the stream is triggered after a value is written.
    /// </summary>
    /// <returns></returns>
    [OpenApiIgnore]
    [Description("Defines the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
    [HttpPut("PushOnChange/{doPushOnChange:bool}")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
    public virtual IActionResult SetPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
    {
        Log.LogDebug("ConfigLoadProtectWarningsController:SetPushOnChange");
        // The flag is stored through the base helper. PerformPushOnChange is what runs after later
        // writes when the flag is true.
        return DoSetPushOnChange(doPushOnChange);
    }

    /// <summary>
    /// Gets the Push on change status.
    /// When the status is true -> an update of the websocket stream is triggered after every successful PUT command.
    /// </summary>
    /// <returns>true or false</returns>
    [OpenApiIgnore]
    [Description("Returns the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
    [HttpGet("PushOnChange")]
    [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
    [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
    [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
    public virtual IActionResult GetPushOnChange()
    {
        Log.LogDebug("ConfigLoadProtectWarningsController: GetPushOnChange ");
        return DoGetPushOnChange();
    }
    #endregion

    #region Inherited Methods
    /// <summary>
    /// Performs a push on change.
    /// Performs a update of the stream.
    /// </summary>
    protected override bool PerformPushOnChange()
    {
        // The result starts as failure and only becomes true once the try block completes. A
        // thrown exception therefore always reports false to the caller.
        bool ok = false;
        try
        {
            // With no active stream there is nothing to refresh. The push is skipped, but this
            // still counts as success.
            if (_warningsValueBroker.IsUpdateActive())
            {
                Log.LogInfo($"{ControllerName} - PerformPushOnChange");
                // Any exception from the refresh is caught below, so a failed push never breaks
                // the PUT that triggered it. It only shows up in the log and as a false return.
                _warningsValueBroker.UpdateValues();
            }
            ok = true;
        }
        catch (Exception err)
        {
            // The exception is logged in full and swallowed. The caller sees only the false
            // result.
            Log.LogFatal($" PerformPushOnChange :{err}");
        }
        return ok;
    }
    #endregion
    #endregion

    #region private methods
    /// <summary>
    /// Method returns Status OK or HTTPStatusCode.GatewayTimeoout if connection ist not established.
    /// It returns model as payload
    /// </summary>
    /// <param name="success"></param>
    /// <param name="model"></param>
    /// <returns>IActionResult</returns>
    protected IActionResult ReturnValue(bool success, ConfigLoadProtectWarningsModel model)
    {
        // A failed fetch is reported the same way as the other endpoints, through the shared
        // connection-or-operation error path. This gives the timeout or bad-gateway codes listed
        // in the attributes.
        if (success)
        {
            // A null model after a successful fetch means the backend returned unusable data. That
            // is reported as 500, not as an empty 200.
            if (model is not null)
            {
                // The model is wrapped in the same RestResponseObject envelope that the
                // single-value endpoints use, so clients parse one shape.
                RestResponseObject<ConfigLoadProtectWarningsModel> resp = new RestResponseObject<ConfigLoadProtectWarningsModel>(model);
                return Ok(resp);
            }
            else
            {
                Log.LogError("ConfigLoadProtectWarningsController.ReturnValue: invalid model passed.");
                return StatusCode(500);
            }
        }
        else
        {
            return ReturnConnectionOrOperationError();
        }
    }
    #endregion 
}
