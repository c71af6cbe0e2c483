/*
 * Serves reference-value settings of a G5 device over HTTP: read-only limits, limit-active flags
 * and the quadrant mode, plus endpoints that control a websocket value stream. Each getter asks
 * the injected broker for a value and hands the result to ReturnValueIfConnected with the slave
 * check switched on, so a slave-configured device answers 400. The stream endpoints delegate to
 * base-class helpers (DoStartValueUpdate, DoSetUpdateIntervalMs, DoSetPushOnChange,
 * DoGetPushOnChange) or read broker state directly. After a successful write through
 * AssignValueAndReturn, if the broker's PushOnChange flag is set, PerformPushOnChange asks the
 * broker for an immediate update while the stream is running.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.ComponentModel;
using Ixmeto.G5.WebAPI.Helper;
using NSwag.Annotations;
using Ixmeto.G5.WebAPI.Core.Models;
using static Ixmeto.G5.WebAPI.Core.Models.ConfigRefValueSettingsModel;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.Common.Logging;
using System.Net;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// Contains all the probably constant values of the Reference Values Setting Blocks 
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public class ConfigReferenceValueSettingsController : IxmetoControllerBase
    {
        /// <summary>
        /// Broker that the getters query and whose stream state (IsUpdateActive, IsTaskActive,
        /// PushOnChange, UpdateIntervallMs) the stream endpoints read; it is assigned only in the
        /// constructor.
        /// </summary>
        readonly IConfigRefValueSettingsBroker _valueBroker;

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="valBroker">broker with all the values</param>
        /// <param name="sysValueBroker">broker for some global values</param>
        /// <param name="connMgr">connection broker instance</param>
        [Description("Handles all the Reference Value Settings Limits.")]
        public ConfigReferenceValueSettingsController(IConfigRefValueSettingsBroker valBroker,
                                                      ISystemValueBroker sysValueBroker,
                                                      ITargetConnectionManager connMgr)
            : base(connMgr, sysValueBroker, valBroker)
        {
            // ControllerName is used as the prefix of the log message written in
            // PerformPushOnChange.
            ControllerName = "ConfigReferenceValueSettingsController";
            // The logger must exist before the constructor's own log call two lines below and
            // before any action method runs.
            Log = new LoggingProvider().GetLogger("Config");
            // The same broker instance is also handed to the base constructor, so base helpers and
            // this class share one broker.
            _valueBroker = valBroker;
            Log.LogInfo("ctor");
        }

        /// <summary>The maximal voltage slope of the reference signal  in [V/s]</summary>
        [Description("Returns the maximal voltage slope of the reference signal  in [V/s].")]
        [HttpGet("VoltageSlope/Limit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetVoltageSlopeLimit()
        {
            Log.LogDebug($"GetVoltageSlopeLimit :");
            // The null-conditional call turns a missing broker into a null argument instead of an
            // exception, and true enables the slave check that matches the 400 response declared
            // above.
            return ReturnValueIfConnected(_valueBroker?.GetVoltageSlopeLimit(), true);
        }


        /// <summary>Information about voltage slope limitation active or not</summary>
        [Description("Returns whether the limitation of the max voltage slope is active.")]
        [HttpGet("VoltageSlope/LimitActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetVoltageSlopeLimitActive()
        {
            Log.LogDebug($"GetVoltageSlopeLimitActive :");
            // Same pattern as the limit getter, but the payload is the on/off flag of the
            // limitation, not the limit value.
            return ReturnValueIfConnected(_valueBroker?.GetVoltageSlopeLimitActive(), true);
        }


        /// <summary>The maximal current slope of the reference signal  in [A/s]</summary>
        [Description("Returns the maximal current slope of the reference signal  in [A/s].")]
        [HttpGet("CurrentSlope/Limit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCurrentSlopeLimit()
        {
            Log.LogDebug($"GetCurrentSlopeLimit :");
            return ReturnValueIfConnected(_valueBroker?.GetCurrentSlopeLimit(), true);
        }


        /// <summary>Information about current slope limitation active or not</summary>
        [Description("Returns whether the limitation of the max current slope is active.")]
        [HttpGet("CurrentSlope/LimitActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetCurrentSlopeLimitActive()
        {
            Log.LogDebug($"GetCurrentSlopeLimitActive :");
            return ReturnValueIfConnected(_valueBroker?.GetCurrentSlopeLimitActive(), true);
        }


        /// <summary>The maximal power slope of the reference signal  in [W/s]</summary>
        [Description("Returns the maximal power slope of the reference signal  in [W/s].")]
        [HttpGet("PowerSlope/Limit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetPowerSlopeLimit()
        {
            Log.LogDebug($"GetPowerSlopeLimit :");
            // The power endpoints declare no 502 response, unlike the voltage and current limit
            // endpoints; the call itself follows the same pattern.
            return ReturnValueIfConnected(_valueBroker?.GetPowerSlopeLimit(), true);
        }


        /// <summary>Information about power slope limitation active or not</summary>
        [Description("Returns whether the limitation of the max power slope is active.")]
        [HttpGet("PowerSlope/LimitActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetPowerSlopeLimitActive()
        {
            Log.LogDebug($"GetPowerSlopeLimitActive :");
            return ReturnValueIfConnected(_valueBroker?.GetPowerSlopeLimitActive(), true);
        }


        /// <summary>Information about device's quadrant mode</summary>
        [Description("Information abou the device quadrant mode. \nSee QuadrantMode model description for more details.")]
        [HttpGet("QuadrantMode")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<QuadrantMode>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        public IActionResult GetQuadrantMode()
        {
            Log.LogDebug($"GetQuadrantMode :");
            // Resolves to the QuadrantMode overload of ReturnValueIfConnected defined below: the
            // slave check runs first, then a null result, a failed read or a null mode each end in
            // ReturnConnectionOrOperationError.
            return ReturnValueIfConnected(_valueBroker?.GetQuadrantMode(), true);
        }


        // websocket endpoint for get value model updates 
        [OpenApiIgnore]
        [Description("Address to establish a socket connection to get all the values streamed.\nSee the 'ConfigRefValueSettingsModel' for detailed description.")]
        [HttpGet("ws")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "No REST service for this path.")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(ConfigRefValueSettingsModel), Description = "DataModel  that will be streamed")]
        public IActionResult WebSocketDummyEndpoint()
        {
            // Every plain HTTP request to this route gets a ValidationProblem response; the
            // attributes only describe the model that the stream carries.
            return this.ValidationProblem();
        }



        // broker accesses
        [OpenApiIgnore]
        [Description("Starts or Stops the Update of values via WebSockets.")]
        [HttpPut("Update/Active/{activate:bool}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        public IActionResult StartValueUpdate([Description("true: start update, false: stop update")] bool activate)
        {
            Log.LogDebug($"ConfigReferenceValueSettingsController:StartValueUpdate :{activate}");

            // Passes the base helper DoStartValueUpdate as the write action together with
            // activate, which resolves to an overload taking a bool value rather than the
            // QuadrantMode overload defined in this class; the two false flags are passed as they
            // stand.
            return AssignValueAndReturn(DoStartValueUpdate, activate, false, false);
        }


        /// <summary>
        /// Reports IsTaskActive, which is a different broker query from the IsUpdateActive check
        /// used by GetModelValues and PerformPushOnChange.
        /// </summary>
        [OpenApiIgnore]
        [Description("Returns whether the value update is active or not.")]
        [HttpGet("Update/Active")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult GetValueUpdateActive()
        {
            // The logged value and the returned value come from two separate IsTaskActive calls,
            // so they can differ if the task state changes between them.
            Log.LogDebug($"ConfigReferenceValueSettingsController:GetValueUpdateActive :{_valueBroker.IsTaskActive()}");
            // return service value
            return ReturnValue(_valueBroker.IsTaskActive());
        }

        /// <summary>
        /// Update interval for stream updates
        /// </summary>
        [OpenApiIgnore]
        [Description("sets the update interval in ms.")]
        [HttpPut("Update/Interval/{intervalMs}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        public IActionResult SetUpdateIntervalMs([Description("interval in ms")] int intervalMs)
        {
            Log.LogDebug($"ConfigReferenceValueSettingsController:SetUpdateIntervalMs :{intervalMs}");
            // No range check happens here, so zero or negative intervals reach the base helper
            // unchanged and any argument validation is left to it.
            return DoSetUpdateIntervalMs(intervalMs);
        }

        /// <summary>
        /// Update interval for stream updates
        /// </summary>
        [OpenApiIgnore]
        [Description("Returns actual socket stream update interval [ms]")]
        [HttpGet("Update/Interval")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult GetUpdateUpdateIntervalMs()
        {

            // Reads the broker's interval in milliseconds directly; unlike the device getters, no
            // connection or slave check runs before the value is returned.
            Log.LogDebug($"ConfigReferenceValueSettingsController:GetUpdateUpdateIntervalMs :{_valueBroker.UpdateIntervallMs}");
            // return service value
            return ReturnValue(_valueBroker.UpdateIntervallMs);
        }


        /// <summary>
        /// Returns one snapshot of the streamed model, and only while the broker reports the update
        /// as active.
        /// </summary>
        [OpenApiIgnore]
        [Description("Returns the model that is streamed over the websocket..")]
        [HttpGet("Update/Values")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ConfigRefValueSettingsModel>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Stream is not started / running")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend - invalid model values.")]
        public IActionResult GetModelValues()
        {
            Log.LogDebug($"ConfigReferenceValueSettingsController:GetModelValues ");

            // early out when service is not running..
            if (_valueBroker.IsUpdateActive())
            {
                (bool success, object model) = _valueBroker.GetModelValues();
                // The as-cast yields null when the broker hands back an object of another type,
                // which ReturnValue logs and answers with 500; success false instead goes to the
                // connection or operation error path.
                return ReturnValue(success, (model as ConfigRefValueSettingsModel));
            }
            else
            {
                // A stopped stream gives 400 before the broker is asked for any model.
                return this.BadRequest("Update stream ist not started.");
            }
        }


        /// <summary>set the push on change behaviour</summary>
        [OpenApiIgnore]
        [Description("Defines the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        [HttpPut("PushOnChange/{doPushOnChange:bool}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        public virtual IActionResult SetPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
        {
            Log.LogDebug("ConfigReferenceValueSettingsController:SetPushOnChange");
            // The virtual endpoint only forwards to the base helper; validation and the 501 case,
            // if any, come from there.
            return DoSetPushOnChange(doPushOnChange);
        }

        /// <summary>return the push on change behaviour</summary>
        [OpenApiIgnore]
        [Description("Returns the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        [HttpGet("PushOnChange")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        public virtual IActionResult GetPushOnChange()
        {
            Log.LogDebug("ConfigReferenceValueSettingsController: GetPushOnChange ");
            // Forwards to the base helper, which reports the push-on-change setting.
            return DoGetPushOnChange();
        }



        /// <summary>implements the triggering of the push on change</summary>
        protected override bool PerformPushOnChange()
        {
            // The result stays false only when an exception is caught below.
            bool ret = false;
            try
            {
                // is the update manager running ?
                if (_valueBroker.IsUpdateActive())
                {
                    // The update is triggered only while the stream is running; otherwise nothing
                    // is sent and the method still succeeds.
                    Log.LogInfo(ControllerName + " - PerformPushOnChange");
                    // trigger update
                    _valueBroker.UpdateValues();
                }
                // true means that no exception occurred, not that an update was actually pushed.
                ret = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; AssignValueAndReturn ignores this return
                // value, so the client still receives 200 for the write.
                Log.LogFatal($"PerformPushOnChange :{ex}");
            }

            return ret;
        }


        // returns a value or error msgs
        #region return REST service value

        protected IActionResult ReturnValue(bool success, ConfigRefValueSettingsModel model)
        {
            // connected ?
            if (success)
            {
                // A successful read can still carry a null model, for example when the cast in
                // GetModelValues fails, which yields 500 and not a connection error.
                if (model != null)
                {
                    // value available !
                    var retVal = new RestResponseObject<ConfigRefValueSettingsModel>(model);
                    return this.Ok(retVal);
                }
                else
                {
                    Log.LogError($"ConfigReferenceValueSettingsController.ReturnValue: invalid model passed.");
                    return this.StatusCode(500);
                }
            }
            else
            {
                // success false is reported through the shared connection or operation error
                // helper.
                return ReturnConnectionOrOperationError();
            }
        }

        #endregion

        // returns a value or error msgs
        #region return REST service value
        protected IActionResult ReturnValueIfConnected((bool success, QuadrantMode? value)? result, bool checkForSlave = false)
        {
            // The slave check precedes all result checks, so a slave device gets 400 even when the
            // read itself succeeded.
            if (checkForSlave && IsSlave())
            {
                return this.BadRequest(SlaveAccessForbiddenMsg);
            }

            // connected ?
            if (result != null && result.Value.success && result.Value.value != null)
            {
                // value available !
                var retVal = new RestResponseObject<QuadrantMode>(result.Value.value.Value);
                // Unwraps two layers: the nullable tuple via result.Value and the nullable enum
                // via value.Value, both proven non-null by the condition above.
                return this.Ok(retVal);
            }
            else
            {
                // Covers three cases: no result at all, a read flagged unsuccessful, and a
                // successful read without a mode value.
                return ReturnConnectionOrOperationError();
            }
        }
        #endregion

        #region write value helpers

        /// <summary>
        /// Write action for a quadrant mode; it returns true when the device accepted the value.
        /// </summary>
        protected delegate bool AssignQuadrantModeValueDelegate(QuadrantMode value);

        /// <summary>
        /// Checks run in a fixed order: connection, optional slave check, local control, write,
        /// optional push. Example: connected, not a slave, but remotely controlled gives 403 and
        /// assignMethod is never called.
        /// </summary>
        protected IActionResult AssignValueAndReturn(AssignQuadrantModeValueDelegate assignMethod, QuadrantMode valueToAssign, bool checkForSlave = false)
        {
            // connected ?
            if (IsConnected())
            {
                // With the default of false, slave devices are allowed to write.
                if (checkForSlave)
                {
                    // early out for slave
                    if (IsSlave())
                    {
                        return this.BadRequest(SlaveAccessForbiddenMsg);
                    }
                }

                // allowed to write- device is controlled by local dispatcher ?
                if (TopConDeviceIsLocalControlled())
                {
                    // assign value
                    bool success = assignMethod(valueToAssign);
                    // write operation succeeded ?
                    if (success)
                    {
                        // trigger a stream update when push on change is enabled
                        if (_valueBroker.PushOnChange)
                        {
                            // The push result is ignored; a failed push does not change the 200
                            // answer below.
                            this.PerformPushOnChange();
                        }
                        return this.Ok();
                    }
                    // 502 when the device rejects the write; no push is attempted in that case.
                    return this.StatusCode(502, AssignFailedMsg);
                }
                else
                {
                    // 403 when the device is not controlled by the local dispatcher, even though
                    // the connection is present.
                    return this.StatusCode(403, RemoteControlledMsg);
                }
            }

            // 504 when there is no connection; neither the slave check nor the write runs in that
            // case.
            return this.StatusCode(504, NoTopConConnectionMsg);
        }
        #endregion
    }
}
