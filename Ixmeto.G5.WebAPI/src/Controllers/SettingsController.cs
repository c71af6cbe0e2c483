/*
 * Exposes device settings over HTTP under api/Settings, with one GET for each network setting of
 * the G5 device and the HMI module, plus UTC time, a WebAPI-enabled flag and controls for a
 * websocket value stream. Each getter asks the injected settings broker for a result tuple, logs
 * it, and passes it to a base-class response helper. Device and combined network getters use
 * ReturnValueIfConnected, and HMI getters use ReturnValue. The same broker instance is handed to
 * the base constructor and kept in _valueBroker, so stream state changed here is the state the
 * base helpers see. Model reads and push-on-change updates only run while the broker reports the
 * update as active.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Task;
using Ixmeto.G5.Api;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Helper;
using NSwag.Annotations;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// [controller] resolves to "Settings" by dropping the Controller suffix, so every route below
    /// starts with api/Settings. [ApiController] makes the framework answer with 400 on its own
    /// when a route or query value fails to bind, before any action body runs.
    /// </summary>
    [ApiController()]
    [Route("api/[controller]")]
    public class SettingsController : IxmetoControllerBase
    {
        /// <summary>
        /// The same broker object that the constructor passes to the base class as valBroker.
        /// Getters call it with ?., but the stream endpoints dereference it directly.
        /// </summary>
        private readonly ISettingsValueBroker _valueBroker;

        /// <summary>
        /// Only IsRcuModule reads this. It may be null, and IsRcuModule handles that case.
        /// </summary>
        private IWebApiSettings WebApiSettings { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsController"/> class.
        /// </summary>
        public SettingsController(ITargetConnectionManager connMgr, ISystemValueBroker sysValueBroker,
                                  ISettingsValueBroker valBroker, IWebApiSettings settings)
                            : base(connMgr, sysValueBroker, valBroker)
        {
            // The injected settings are kept so IsRcuModule can read the module type later.
            WebApiSettings = settings;
            // Sets the base-class ControllerName. PerformPushOnChange uses it as the prefix in its
            // info log line.
            ControllerName = nameof(SettingsController);
            // Assigns the base-class Log to a logger named "Settings". Every action in this class
            // logs through it.
            Log = new LoggingProvider().GetLogger("Settings");
            _valueBroker = valBroker;
        }

        #region Ethernet configuration 

        /// <summary>
        /// Returns whether the network interfaces (G5 device and Hmi module)
        /// are configured to get it's IP via DHCP server.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/DhcpEnabled")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation failed.")]
        [Description("Returns whether the network interfaces (G5 device and Hmi module) are configured to get it's IP via DHCP server.")]
        public IActionResult IsDhcpEnabled()
        {
            // The null-conditional call makes the result nullable, so a null broker shows up as a
            // missing value instead of an exception. Item2 carries the flag.
            var result = _valueBroker?.IsDhcpEnabled();
            if (!result.HasValue)
            {
                Log.LogError("GET IsDhcpEnabled :query failed");
            }
            // Logs false both when the flag is false and when there is no result at all, so read
            // this line together with the error line above.
            Log.LogDebug($"GET IsDhcpEnabled :{result.HasValue && result.Value.Item2}");
            // The nullable tuple goes to the base helper unchanged, and that helper builds the
            // response from it. The Swagger attributes above list 200, 504 and 502 as the possible
            // outcomes.
            return ReturnValueIfConnected(result);
        }

        /// <summary>
        /// Returns the Subnet mask of the G5 device and the Hmi module.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/SubnetMask")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation failed.")]
        [Description("Returns the Subnet mask of the G5 device and the Hmi module.")]
        public IActionResult GetSubnetMask()
        {
            Log.LogDebug("GetSubnetMask");
            // This combined subnet query goes through the connection-checking helper, the same way
            // the G5 device getters do.
            var result = _valueBroker?.GetSubnetMask();
            if (!result.HasValue)
            {
                Log.LogError("GetSubnetMask :query failed");
            }
            return ReturnValueIfConnected(result);
        }


        #region TopconDeviceNetworkInterface

        /// <summary>
        /// Returns the IPV6 LinkLocale address of the G5 device.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/G5Device/IpAddressV6")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns the IPV6 LinkLocale address of the G5 device.")]
        public IActionResult GetTopConDeviceIpV6LinkLocale()
        {
            // Unlike the subnet and DHCP getters, this one has no separate error log for a missing
            // result. The debug line shows an empty value in that case, because a null nullable
            // formats as an empty string.
            var result = _valueBroker?.GetTopconDeviceIpV6LinkLocale();
            Log.LogDebug($"GetTopConDeviceIp : {result}");
            return ReturnValueIfConnected(result);
        }

        /// <summary>
        ///  Returns the IP address of the G5 device.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/G5Device/IpAddress")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns the IP address of the G5 device.")]
        public IActionResult GetTopConDeviceIp()
        {
            // When the broker is null, the interpolated log shows nothing after the colon. The
            // response is then left to ReturnValueIfConnected.
            var result = _valueBroker?.GetTopconDeviceIp();
            Log.LogDebug($"GetTopConDeviceIp : {result}");
            return ReturnValueIfConnected(result);
        }

        /// <summary>
        /// Returns the Subnet mask of the G5 device.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/G5Device/SubnetMask")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns the Subnet mask of the G5 device.")]
        public IActionResult GetG5DeviceSubnetMask()
        {
            Log.LogDebug("GetG5DeviceSubnetMask");
            // The broker method name differs in case (TopCon) from the IP getters (Topcon). The
            // call is otherwise the same pattern.
            var result = _valueBroker?.GetTopConDeviceSubnetMask();
            if (!result.HasValue)
            {
                Log.LogError("GetG5DeviceSubnetMask :query failed");
            }
            return ReturnValueIfConnected(result);
        }

        /// <summary>
        /// Returns whether the G5 device are configured to get it's IP via DHCP server.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/G5Device/DhcpEnabled")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns whether the G5 device are configured to get it's IP via DHCP server.")]
        public IActionResult IsG5DeviceDhcpEnabled()
        {
            // Same pattern as IsDhcpEnabled but limited to the G5 device. The value travels in
            // Item2.
            var result = _valueBroker?.IsTopConDeviceDhcpEnabled();
            if (!result.HasValue)
            {
                Log.LogError("GET IsG5DeviceDhcpEnabled :query failed");
            }
            // As with the combined DHCP query, a logged false may also mean the query returned
            // nothing.
            Log.LogDebug($"GET IsG5DeviceDhcpEnabled :{result.HasValue && result.Value.Item2}");
            return ReturnValueIfConnected(result);
        }

        #endregion

        #region HmiModuleNetworkInterface

        /// <summary>
        /// Returns the IPV6 LinkLocal address of the Hmi module.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/HmiModule/IpV6Address")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.InternalServerError, typeof(IActionResult), Description = "could not access the Hmi data")]
        [Description("Returns the IPV6 LinkLocal address of the Hmi module.")]
        public IActionResult GetHmiModuleIpV6LinkLocale()
        {
            // The HMI getters use ReturnValue instead of ReturnValueIfConnected. Their Swagger
            // attributes document 500 or 504, not the 502/504 pair used for the G5 device.
            var result = _valueBroker?.GetHmiModuleIpV6LinkLocale();
            Log.LogDebug($"GetHmiModuleIpV6LinkLocale : {result}");
            return ReturnValue(result);
        }

        /// <summary>
        /// Returns the IP address of the Hmi module.
        /// </summary>
        [HttpGet("Ethernet/HmiModule/IpAddress")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.InternalServerError, typeof(IActionResult), Description = "could not access the Hmi data")]
        [Description("Returns the IP address of the Hmi module.")]
        public IActionResult GetHmiModuleIp()
        {
            // The log label says GetIpV4Address, so search the logs for that text when tracing
            // this endpoint.
            var result = _valueBroker?.GetHmiModuleIp();
            Log.LogDebug($"GetIpV4Address : {result}");
            return ReturnValue(result);
        }

        /// <summary>
        /// Returns the Subnet mask of the HMI/RCU module.
        /// </summary>
        [HttpGet("Ethernet/HmiModule/SubnetMask")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Unable to get the value.")]
        [Description("Returns the Subnet mask of the HMI/RCU module.")]
        public IActionResult GetHmiModuleSubnetMask()
        {
            Log.LogDebug("GetHmiModuleSubnetMask");
            // The error log fires only when no result exists at all. A result whose success part
            // is false is left to ReturnValue to report.
            var result = _valueBroker?.GetHmiModuleSubnetMask();
            if (!result.HasValue)
            {
                Log.LogError("GetHmiModuleSubnetMask :query failed");
            }
            return ReturnValue(result);
        }

        /// <summary>
        /// Returns whether HMI/RCU module is configured to get it's IP via DHCP server.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Ethernet/HmiModule/DhcpEnabled")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Unable to get the value.")]
        [Description("Returns whether HMI/RCU module is configured to get it's IP via DHCP server.")]
        public IActionResult IsHmiModuleDhcpEnabled()
        {
            // Uses the same nullable-tuple pattern as the device DHCP getters, but answers through
            // ReturnValue.
            var result = _valueBroker?.IsHmiModuleDhcpEnabled();
            if (!result.HasValue)
            {
                Log.LogError("GET IsHmiModuleDhcpEnabled :query failed");
            }
            Log.LogDebug($"GET IsHmiModuleDhcpEnabled :{result.HasValue && result.Value.Item2}");
            return ReturnValue(result);
        }

        #endregion

        #endregion

        #region DateTime 

        /// <summary>
        /// Returns the number of microseconds that have elapsed since 000:00:00 UTC on 1 January 1970.
        /// </summary>
        /// <returns></returns>
        [HttpGet("DateTime/UtcTime")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<ulong>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns the number of microseconds that have elapsed since 000:00:00 UTC on 1 January 1970.")]
        public IActionResult GetUtcTime()
        {
            Log.LogDebug("GetUtcTime :");
            // This result is read through named tuple members (Success, UtcTime) instead of
            // Item1/Item2.
            var res = _valueBroker?.GetUtcTime();
            
            // There is no ulong overload of ReturnValueIfConnected; a (bool, ulong) tuple would
            // pick the float one and lose the microseconds.
            if (res.HasValue && res.Value.Success)
            {
                // The ulong is wrapped in RestResponseObject<ulong> directly, so all 64 bits of
                // the microsecond count reach the client unchanged.
                return Ok(new RestResponseObject<ulong>(res.Value.UtcTime));
            }
            // Covers both a null broker result and a result with Success false. The base helper
            // decides which error status applies.
            return ReturnConnectionOrOperationError();
        }
        #endregion

        #region Connectivitiy via WebSocket

        /// <summary>
        /// Returns whether the WebAPI is accessible or not.
        /// Note: In some networks, it is forbidden by the IT admin, to attach switches (in these 
        /// cases often the access is deactivated automatically. The G5 device itself has a built in 
        /// switch, that allows to access the WebAPI backend and the G5.Controllerboard.
        /// Disabling the WebAPI reconfigures the G5 device to not appear as a switch. As a result of 
        /// this the WebAPI is not accessible anymore.Do not disable the WebAPI unless you need to. 
        /// Disabled WebAPI also means that the FW Update of the HMI Module cannot be performed anymore.
        /// </summary>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpGet("WebAPI/Enabled")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Returns whether the WebAPI is accessible or not.\nNote: In some networks, it is forbidden by the IT admin, to attach switches (in these " +
        "cases often the access is deactivated automatically. The G5 device itself has a built in switch, that allows to access the WebAPI backend and the G5.Controllerboard. " +
        "\nDisabling the WebAPI reconfigures the G5 device to not appear as a switch. As a result of this the WebAPI is not accessible anymore." +
        "Do not disable the WebAPI unless you need to. Disabled WebAPI also means that the FW Update of the HMI Module cannot be performed anymore.")]
        public IActionResult GetWebApiEnabled()
        {
            Log.LogDebug("GetWebAPIEnabled");
            // Starts as true, so when the broker yields nothing the endpoint still answers with
            // true. Only the error log records that the query failed.
            bool result = true;

            // Only Item2 of the returned tuple is read below. The tuple's first element does not
            // affect the answer.
            var resValue = _valueBroker?.IsWebApiEnabled();
            if (!resValue.HasValue)
            {
                Log.LogError("GetWebAPIEnabled :query failed");
            }
            else
            {
                // Overwrites the default with the broker's flag whenever any result came back.
                result = resValue.Value.Item2;
            }
            // Always passes a plain bool to ReturnValue, so this action reaches the base helper
            // with a value in every path.
            return ReturnValue(result);
        }

        /// <summary>
        /// Address to establish a socket connection to get all the values streamed.
        /// See the 'SettingsModel' for detailed description.
        /// <see cref="SettingsModel" />
        /// </summary>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpGet("ws")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "No REST service for this path.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(SettingsModel), Description = "DataModel  that will be streamed")]

        [Description("Address to establish a socket connection to get all the values streamed.\nSee the 'SettingsModel' for detailed description.")]
        public IActionResult WebSocketDummyEndpoint()
        {
            // calling this service in a HTTP way results always in a BadRequest
            return ValidationProblem();
        }

        /// <summary>
        /// Starts or Stops the Update of values via WebSockets.
        /// </summary>
        /// <param name="activate">true: start update, false: stop update</param>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpPut("Update/Active/{activate:bool}")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Starts or Stops the Update of values via WebSockets.")]
        public IActionResult StartValueUpdate([Description("true: start update, false: stop update")] bool activate)
        {
            // The flag is logged before anything changes, so the log shows the request even if the
            // start or stop fails.
            Log.LogDebug($"SettingsController:StartValueUpdate :{activate}");
            // Hands the flag and the base-class DoStartValueUpdate method to AssignValueAndReturn,
            // which runs the method with the flag and turns its outcome into the HTTP response.
            return AssignValueAndReturn(DoStartValueUpdate, activate);
        }

        /// <summary>
        /// Returns whether the value update is active or not.
        /// </summary>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpGet("Update/Active")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Returns whether the value update is active or not.")]
        public IActionResult GetValueUpdateActive()
        {
            // IsTaskActive is called once for the log and again for the response. If the task
            // starts or stops between the two calls, the logged and returned values can differ.
            Log.LogDebug($"SettingsController:GetValueUpdateActive :{_valueBroker.IsTaskActive()}");
            // Unlike the network getters, this uses no ?., so a null broker throws here instead of
            // producing an error result.
            return ReturnValue(_valueBroker.IsTaskActive());
        }

        /// <summary>
        /// sets the update interval in ms.
        /// </summary>
        /// <param name="intervalMs">interval in ms</param>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpPut("Update/Interval/{intervalMs}")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("sets the update interval in ms.")]
        public IActionResult SetUpdateIntervalMs([Description("interval in ms")] int intervalMs)
        {
            // The route segment has no type constraint. A non-integer segment still matches the
            // route, and [ApiController] then rejects it with 400 before this line runs.
            Log.LogDebug($"SettingsController:SetUpdateIntervalMs :{intervalMs}");
            // Range checks and the actual change of the interval happen in the base-class
            // DoSetUpdateIntervalMs, not here.
            return DoSetUpdateIntervalMs(intervalMs);
        }

        /// <summary>
        /// Returns actual socket stream update interval [ms]
        /// </summary>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpGet("Update/Interval")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Returns actual socket stream update interval [ms]")]
        public IActionResult GetUpdateUpdateIntervalMs()
        {
            // Reads the broker property UpdateIntervallMs (note the double l) twice, once for the
            // log and once for the response.
            Log.LogDebug($"SettingsController:GetUpdateUpdateIntervalMs :{_valueBroker.UpdateIntervallMs}");
            return ReturnValue(_valueBroker.UpdateIntervallMs);
        }

        /// <summary>
        /// Returns the model that is streamed over the websocket..
        /// </summary>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpGet("Update/Values")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<SettingsModel>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Stream is not started / running")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns the model that is streamed over the websocket..")]
        public IActionResult GetModelValues()
        {
            Log.LogDebug("SettingsController:GetModelValues ");
            // Reading the model is allowed only while the broker reports the update as active.
            // Otherwise the request gets a 400 with a fixed message and the broker model is never
            // touched.
            if (_valueBroker.IsUpdateActive())
            {
                var res = _valueBroker.GetModelValues();
                // Item1 is the success flag. Item2 is cast with as, so an object that is not a
                // SettingsModel becomes null and the local ReturnValue overload answers with 500
                // instead of throwing.
                return ReturnValue(res.Item1, res.Item2 as SettingsModel);
            }
            return BadRequest("Update stream ist not started.");
        }

        /// <summary>
        /// Defines whether a write triggers an extra stream update. The action is virtual and hands
        /// the flag to the base-class DoSetPushOnChange, which stores it and builds the response.
        /// </summary>
        [OpenApiIgnore]
        [HttpPut("PushOnChange/{doPushOnChange:bool}")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        [Description("Defines the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        public virtual IActionResult SetPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
        {
            Log.LogDebug("SettingsController:SetPushOnChange");
            return DoSetPushOnChange(doPushOnChange);
        }

        /// <summary>
        /// Reports the current push-on-change flag through the base-class DoGetPushOnChange. The
        /// method is virtual, so a derived controller can replace the whole endpoint.
        /// </summary>
        [OpenApiIgnore]
        [HttpGet("PushOnChange")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        [Description("Returns the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        public virtual IActionResult GetPushOnChange()
        {
            Log.LogDebug("SettingsController: GetPushOnChange ");
            return DoGetPushOnChange();
        }

        /// <summary>
        /// A test hook that runs the push-on-change path through AssignValueAndReturn. The bool
        /// parameter has no route segment, so any value binds from the query string.
        /// </summary>
        [OpenApiIgnore]
        [HttpPut("PushOnChange/Trigger")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        [Description("Only for Testing.\nPerforms a PushOnChangeEvent. Since all the other settings are bould to some connectivity function, this \nvarialbe is introduced for unittesting")]
        public virtual IActionResult TriggerPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
        {
            Log.LogDebug("SettingsController:SetPushOnChange");
            // The string only satisfies the delegate's parameter type. TriggerPushOnChangeMethod
            // never reads it, so any value gives the same result.
            return AssignValueAndReturn(TriggerPushOnChangeMethod, "nonsense");  // a none sense string is passed to ensure the requested action
        }
        /// <summary>
        /// Always returns true without side effects, so the response depends only on what
        /// AssignValueAndReturn does around the call.
        /// </summary>
        private bool TriggerPushOnChangeMethod(string someValue)
        {
            return true;
        }

        //// helper /////////////////////////////////////////////////////////
        /// <summary>
        /// performs a Push On Change Event for this controller type.
        /// </summary>
        /// <returns><c>true</c> if performed.</returns>
        protected override bool PerformPushOnChange()
        {
            // Stays false only when an exception escapes the try block.
            bool result = false;
            try
            {
                // When the stream is inactive, nothing is pushed, yet the method still returns
                // true. For example, an inactive update skips UpdateValues and reaches the
                // assignment below with no exception, so the result is true.
                if (_valueBroker.IsUpdateActive())
                {
                    Log.LogInfo($"{ControllerName} - PerformPushOnChange");
                    // Refreshes the streamed values right away instead of waiting for the next
                    // interval tick.
                    _valueBroker.UpdateValues();
                }
                result = true;
            }
            catch (Exception ex)
            {
                // Any exception from the broker is caught here, logged at fatal level and reported
                // as false, so it never reaches the caller.
                Log.LogFatal($"GET PerformPushOnChange :{ex}");
            }

            return result;
        }


        /// <summary>
        /// Returns true only when settings are present and their ModuleType equals Rcu. Null
        /// settings give false, which is treated as an HMI module.
        /// </summary>
        private  bool IsRcuModule()
        {
            bool result = false; // configure as HMI as default
            if (null != WebApiSettings)
            {
                result = WebApiSettings.ModuleType == HmiWebApiSettings.HmiModuleType.Rcu;
            }
            return result;
        }

        /// <summary>
        /// Overload for the streamed model with three outcomes. Success with a model gives 200
        /// wrapping the model, success with a null model is logged and gives a bare 500, and
        /// failure is left to ReturnConnectionOrOperationError.
        /// </summary>
        protected IActionResult ReturnValue(bool success, SettingsModel model)
        {
            IActionResult result;
            if (success)
            {
                if (null != model)
                {
                    // Wrapping the model in RestResponseObject gives the same envelope shape as
                    // the scalar getters.
                    RestResponseObject<SettingsModel> res = new RestResponseObject<SettingsModel>(model);
                    result = Ok(res);
                }
                else
                {
                    Log.LogError("SettingsController.ReturnValue: invalid model passed.");
                    // A bare 500 with no body. The error log above is the only record of the
                    // cause.
                    result = StatusCode(500);
                }
            }
            else
            {
                // The success flag alone picks this branch. Any model passed with a false flag is
                // ignored.
                result = ReturnConnectionOrOperationError();
            }
            return result;
        }

   #endregion

    }
}
