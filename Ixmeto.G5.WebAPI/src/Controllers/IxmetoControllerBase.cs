/*
 * Provides an abstract ASP.NET Core controller base that turns device-access outcomes into HTTP
 * responses for derived controllers. Read helpers (ReturnValue / ReturnValueIfConnected) take a
 * nullable value or an (isConnected, value) tuple. They wrap a usable value in RestResponseObject
 * with 200, and otherwise map it to 400, 500, 502 or 504. Write helpers take a delegate and check
 * the connection, an optional slave role and local control. They then invoke the delegate and,
 * when the value provider's PushOnChange flag is set, call the derived class's
 * PerformPushOnChange. Connection state comes from the connection manager, role from the system
 * value broker, and update/push settings from the IValueProvider given to the constructor.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using static Ixmeto.G5.WebAPI.Core.Models.SystemModel;
using Ixmeto.G5.WebAPI.Helper;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// The [controller] token routes each derived controller under api/ plus its class name without
    /// the "Controller" suffix. ApiController turns on attribute routing requirements and automatic
    /// 400 responses for invalid models, and Produces fixes the response content type to JSON.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public abstract class IxmetoControllerBase : ControllerBase
    {
        /// <summary>
        /// These strings are the response bodies for the error status codes below; several log
        /// lines repeat the same text as literals, so editing a constant does not change those log
        /// messages.
        /// </summary>
        protected const string SlaveAccessForbiddenMsg = "Request not valid when G5 device is configured as slave.";
        protected const string TopConOperationFailedMsg = "G5 device operation failed.";
        protected const string NoTopConConnectionMsg = "No connection to the G5 device.";
        protected const string RemoteControlledMsg = "G5 device is remote controlled.";
        protected const string AssignFailedMsg = "Assigning the value failed.";
        protected const string DeleteFailedMsg = "Deleting failed.";
        protected const string RangeExceeded = "Value is not withn the valid range.";

        /// <summary>
        /// IsConnected treats a null ConnectionManager as disconnected, so a controller built
        /// without one answers every connection-gated request with 504.
        /// </summary>
        protected ITargetConnectionManager ConnectionManager { get; set; }
        /// <summary>
        /// Read only by IsSlave, which tolerates null through the null-conditional call.
        /// </summary>
        protected ISystemValueBroker SystemValueBroker { get; set; }
        protected ILogging Log { get; set; }
        /// <summary>
        /// Prefix for every log line written here; it starts empty, so a derived controller has to
        /// set it or its log lines carry no name.
        /// </summary>
        protected string ControllerName { get; set; }

        /// <summary>
        /// Not null-checked: the update helpers and every write helper that reads PushOnChange
        /// dereference it directly.
        /// </summary>
        private readonly IValueProvider _valueBroker;

        protected IxmetoControllerBase(ITargetConnectionManager connMgr, ISystemValueBroker sysValueBroker, IValueProvider valBroker)
        {
            // The logger name is the same for all derived controllers; ControllerName is what
            // tells their log lines apart.
            Log = new LoggingProvider().GetLogger("ControllerBase");
            ControllerName = string.Empty;
            SystemValueBroker = sysValueBroker;
            ConnectionManager = connMgr;
            _valueBroker = valBroker;
        }

        /// <summary>
        /// Idempotent toggle. It asks IsUpdateActive first and calls StartUpdate or StopUpdate only
        /// when the current state differs from the requested one. It reports true when the state
        /// already matches, e.g. activate=true while already active returns true with no start
        /// call. Otherwise it passes back the start/stop result. The caller gets a bool, not an
        /// IActionResult, and must map it itself.
        /// </summary>
        protected bool DoStartValueUpdate(bool activate)
        {
            Log.LogDebug($"{ControllerName}: StartValueUpdate :{activate}");
            bool retVal = false;
            if (activate)
            {
                if (!_valueBroker.IsUpdateActive())
                    retVal = _valueBroker.StartUpdate();
                else
                    retVal = true;
            }
            else
            {
                if (_valueBroker.IsUpdateActive())
                    retVal = _valueBroker.StopUpdate();
                else
                    retVal = true;
            }
            return retVal;
        }

        protected IActionResult DoSetUpdateIntervalMs([Description("interval in ms")] int intervalMs)
        {
            Log.LogDebug($"{ControllerName} - SetUpdateIntervalMs :{intervalMs}");
            bool retVal = false;
            // Accepts only 100..10000 ms inclusive, and only while connected. For example, 50
            // gives 400, and 5000 while disconnected also gives 400 with AssignFailedMsg rather
            // than the 504 used elsewhere.
            if (intervalMs >= 100 && intervalMs <= 10000)
            {
                if (IsConnected())
                {
                    _valueBroker.UpdateIntervallMs = intervalMs;
                    retVal = true;
                }
            }
            if (!retVal)
                return BadRequest(AssignFailedMsg);

            return Ok();
        }
        protected IActionResult DoSetPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
        {
            Log.LogDebug($"{ControllerName} - SetPushOnChange {doPushOnChange}");

            // No connection or range check; the flag is read later by the write helpers, after a
            // successful write, to decide whether to call PerformPushOnChange.
            _valueBroker.PushOnChange = doPushOnChange;
            return Ok();
        }

        protected IActionResult DoGetPushOnChange()
        {
            Log.LogDebug($"{ControllerName} - GetPushOnChange ");

            return Ok(new RestResponseObject<bool>(_valueBroker.PushOnChange));
        }

        /// <summary>
        /// Null-safe on the manager and evaluated live on each call, so two calls within one
        /// request can disagree if the link drops between them.
        /// </summary>
        protected bool IsConnected()
        {
            return ConnectionManager != null && ConnectionManager.IsConnectedToTopConDevice();
        }

        /// <summary>
        /// Returns true unconditionally. Every helper below therefore goes on to invoke its
        /// delegate once the connection and slave checks pass, and none of them reaches its 403
        /// RemoteControlledMsg branch.
        /// </summary>
        protected bool TopConDeviceIsLocalControlled()
        {
            return true;
        }

        /// <summary>
        /// Chooses the failure code from the connection state at the moment of the call. If still
        /// connected, the failure is blamed on the device operation (502); if not, on the missing
        /// connection (504).
        /// </summary>
        protected IActionResult ReturnConnectionOrOperationError()
        {
            if (IsConnected())
            {
                Log.LogWarning($"{ControllerName} - ReturnConnectionOrOperationError: {TopConOperationFailedMsg}");
                return StatusCode(502, TopConOperationFailedMsg);
            }
            Log.LogWarning($"{ControllerName} - ReturnConnectionOrOperationError: {NoTopConConnectionMsg}");
            return StatusCode(504, NoTopConConnectionMsg);
        }
        /// <summary>
        /// Shared pattern of the tuple readers: the slave check runs first, before the result is
        /// examined. Success needs both a non-null tuple and isConnected=true, and dataValue is
        /// ignored otherwise. For example, (false, true) goes to ReturnConnectionOrOperationError
        /// and yields 502 or 504 depending on the current connection.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool isConnected, bool dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<bool>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValueIfConnected - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }
        /// <summary>
        /// Nullable-bool reader with no connection check: null gives a bare 500 with no message
        /// body, unlike the tuple readers that pick 502 or 504.
        /// </summary>
        protected IActionResult ReturnValue(bool? boolValue, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValue - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (boolValue.HasValue)
            {
                var resVal = new RestResponseObject<bool>(boolValue.Value);
                Log.LogDebug($"\t{ControllerName} ReturnValue - return {resVal.Result}");
                return Ok(resVal);
            }
            Log.LogDebug($"\t{ControllerName} ReturnValue - return {500}");
            return StatusCode(500);
        }
        /// <summary>
        /// Same as the bool overload: a value gives 200 with the wrapped int, and null gives a bare
        /// 500.
        /// </summary>
        protected IActionResult ReturnValue(int? intValue, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (intValue.HasValue)
            {
                var resVal = new RestResponseObject<int>(intValue.Value);
                Log.LogDebug($"\t{ControllerName} ReturnValue - return {resVal.Result}");
                return Ok(resVal);
            }
            Log.LogDebug($"\t{ControllerName} ReturnValue - return {500}");
            return StatusCode(500);
        }

        /// <summary>
        /// Only HasValue and isConnected are checked, so a connected tuple whose string is null
        /// still takes the 200 path.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool isConnected, string dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<string>(result.Value.dataValue);
                Log.LogDebug("\t" + ControllerName + " ReturnValueIfConnected - return " + resVal.Result);
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }

        /// <summary>
        /// Behaves like ReturnValueIfConnected for bool tuples: failure goes through
        /// ReturnConnectionOrOperationError.
        /// </summary>
        protected IActionResult ReturnValue((bool isConnected, bool dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValue - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<bool>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValue - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }

        /// <summary>
        /// A connected float tuple gives 200; otherwise the current connection state picks 502 or
        /// 504.
        /// </summary>
        protected IActionResult ReturnValue((bool isConnected, float dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValue - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<float>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValue - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }
        /// <summary>
        /// A connected int tuple gives 200; otherwise the current connection state picks 502 or
        /// 504.
        /// </summary>
        protected IActionResult ReturnValue((bool isConnected, int dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValue - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<int>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValue - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }

        /// <summary>
        /// Unlike the other tuple readers, failure here does not consult the current connection. A
        /// missing or disconnected string tuple always gives a bare 504 with no message body, never
        /// 502.
        /// </summary>
        protected IActionResult ReturnValue((bool isConnected, string dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValue- return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<string>(result.Value.dataValue);
                Log.LogDebug("\t" + ControllerName + " ReturnValue - return " + resVal.Result);
                return Ok(resVal);
            }
            Log.LogDebug($"\t {ControllerName} ReturnValue - return {StatusCodes.Status504GatewayTimeout}");
            return StatusCode(StatusCodes.Status504GatewayTimeout);
        }
        /// <summary>
        /// A connected float tuple gives 200; otherwise the current connection state picks 502 or
        /// 504.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool isConnected, float dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<float>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValueIfConnected - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }
        /// <summary>
        /// A connected double tuple gives 200; otherwise the current connection state picks 502 or
        /// 504.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool isConnected, double dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<double>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValueIfConnected - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }
        /// <summary>
        /// Checks only HasValue, not a connection flag. Null goes to
        /// ReturnConnectionOrOperationError (502/504), whereas ReturnValue(int?) answers null with
        /// 500.
        /// </summary>
        protected IActionResult ReturnValueIfConnected(int? obj, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (obj.HasValue)
            {
                var resObj = new RestResponseObject<int>(obj.Value);
                Log.LogDebug($"\t {ControllerName} ReturnValueIfConnected - return {resObj.Result}");
                return Ok(resObj);
            }
            return ReturnConnectionOrOperationError();
        }
        /// <summary>
        /// A connected int tuple gives 200; otherwise the current connection state picks 502 or
        /// 504.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool isConnected, int dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<int>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValueIfConnected - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }
        /// <summary>
        /// A connected uint tuple gives 200; otherwise the current connection state picks 502 or
        /// 504.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool isConnected, uint dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<uint>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValueIfConnected - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }
        /// <summary>
        /// A connected ushort tuple gives 200; otherwise the current connection state picks 502 or
        /// 504.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool isConnected, ushort dataValue)? result, bool checkForSlave = false)
        {
            if (checkForSlave && IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " ReturnValueIfConnected - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result.HasValue && result.Value.isConnected)
            {
                var resVal = new RestResponseObject<ushort>(result.Value.dataValue);
                Log.LogDebug($"\t{ControllerName} ReturnValueIfConnected - return {resVal.Result}");
                return Ok(resVal);
            }
            return ReturnConnectionOrOperationError();
        }

        /// <summary>
        /// The delegate reports success as true; false is turned into 502 with AssignFailedMsg by
        /// the caller below.
        /// </summary>
        public delegate bool AssignGenericValueDelegate<T>(T value);
        /// <summary>
        /// The checks run in a fixed order: connection (skipped when checkIfConnected is false),
        /// then slave role, then local control, then the write. Because the slave check sits inside
        /// the connection check, a disconnected slave gets 504 rather than 400, the reverse of the
        /// readers. Outcomes are 200, 400, 403, 502 or 504.
        /// </summary>
        protected IActionResult AssignValueAndReturn<T>(AssignGenericValueDelegate<T> assignMethod, T valueToAssign, bool checkIfConnected = true, bool checkForSlave = false)
        {
            if (IsConnected() || !checkIfConnected)
            {
                if (checkForSlave && IsSlave())
                {
                    Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return Request not valid when G5 device is configured as slave.");
                    return BadRequest(SlaveAccessForbiddenMsg);
                }
                if (TopConDeviceIsLocalControlled())
                {
                    bool result = assignMethod(valueToAssign);
                    if (result)
                    {
                        // Push runs only after a successful write and only while the flag is set;
                        // its bool result is discarded, so a failed push still returns 200.
                        if (_valueBroker.PushOnChange)
                            PerformPushOnChange();
                        Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return OK");
                        return Ok();
                    }
                    Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return Assigning the value failed.");
                    return StatusCode(502, AssignFailedMsg);
                }
                Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return G5 device is remote controlled.");
                return StatusCode(403, RemoteControlledMsg);
            }
            Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }
        public delegate bool WriteObjectValueDelegate<T>(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, T valueToWrite);
        /// <summary>
        /// Object-addressed write: it always requires a connection, has no slave check and never
        /// triggers PerformPushOnChange even when PushOnChange is set. Its success path writes no
        /// log line.
        /// </summary>
        protected IActionResult AssignObjectValueAndReturn<T>(WriteObjectValueDelegate<T> assignMethod, ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, T valueToWrite)
        {
            if (IsConnected())
            {
                if (TopConDeviceIsLocalControlled())
                {
                    bool result = assignMethod(deviceId, boardId, objectGroupIndex, objectIndex, valueToWrite);
                    if (result)
                    {
                        return Ok();
                    }
                    Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return Assigning the value failed.");
                    return StatusCode(502, AssignFailedMsg);
                }
                Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return G5 device is remote controlled.");
                return StatusCode(403, RemoteControlledMsg);
            }
            Log.LogDebug("\t " + ControllerName + " AssignObjectValueAndReturn - return No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }
        /// <summary>
        /// Both values share the type T and are handed to the delegate in the order given.
        /// </summary>
        public delegate bool AssignTwoGenericValueDelegate<T>(T value1, T value2);
        /// <summary>
        /// Same check order and status codes as AssignValueAndReturn, including the optional
        /// connection bypass and the push after a successful write.
        /// </summary>
        protected IActionResult AssignTwoValueAndReturn<T>(AssignTwoGenericValueDelegate<T> assignMethod, T value1ToAssign, T value2ToAssign, bool checkIfConnected = true, bool checkForSlave = false)
        {
            if (IsConnected() || !checkIfConnected)
            {
                if (checkForSlave && IsSlave())
                {
                    Log.LogDebug("\t " + ControllerName + " AssignTwoValueAndReturn - return Request not valid when G5 device is configured as slave.");
                    return BadRequest(SlaveAccessForbiddenMsg);
                }
                if (TopConDeviceIsLocalControlled())
                {
                    bool result = assignMethod(value1ToAssign, value2ToAssign);
                    if (result)
                    {
                        if (_valueBroker.PushOnChange)
                            PerformPushOnChange();

                        Log.LogDebug("\t " + ControllerName + " AssignTwoValueAndReturn - return OK");
                        return Ok();
                    }
                    Log.LogDebug("\t " + ControllerName + " AssignTwoValueAndReturn - return Assigning the value failed.");
                    return StatusCode(502, AssignFailedMsg);
                }
                Log.LogDebug("\t " + ControllerName + " AssignTwoValueAndReturn - return G5 device is remote controlled.");

                return StatusCode(403, RemoteControlledMsg);
            }
            Log.LogDebug("\t " + ControllerName + " AssignTwoValueAndReturn - return No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }

        /// <summary>
        /// Differs from AssignValueAndReturn in two ways: the connection check cannot be bypassed,
        /// and a false result gives 400 with DeleteFailedMsg instead of 502.
        /// </summary>
        protected IActionResult DeleteValueAndReturn<T>(AssignGenericValueDelegate<T> assignMethod, T valueToAssign, bool checkForSlave = false)
        {
            if (IsConnected())
            {
                if (checkForSlave && IsSlave())
                {
                    Log.LogDebug("\t " + ControllerName + " DeleteValueAndReturn - return Request not valid when G5 device is configured as slave.");
                    return BadRequest(SlaveAccessForbiddenMsg);
                }
                if (TopConDeviceIsLocalControlled())
                {
                    var result = assignMethod(valueToAssign);
                    if (result)
                    {
                        if (_valueBroker.PushOnChange)
                            PerformPushOnChange();
                        Log.LogDebug("\t " + ControllerName + " DeleteValueAndReturn - return OK");
                        return Ok();
                    }
                    Log.LogDebug("\t " + ControllerName + " DeleteValueAndReturn - return Deleting failed.");
                    return BadRequest(DeleteFailedMsg);
                }
                Log.LogDebug("\t " + ControllerName + " DeleteValueAndReturn - return G5 device is remote controlled.");
                return StatusCode(403, RemoteControlledMsg);
            }
            Log.LogDebug("\t " + ControllerName + " DeleteValueAndReturn - return No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }
        /// <summary>
        /// A parameterless command delegate; true means the command succeeded.
        /// </summary>
        public delegate bool ExecuteDelegate();
        /// <summary>
        /// Same checks and status codes as AssignValueAndReturn; a failed command reuses
        /// AssignFailedMsg in both the log and the 502 body.
        /// </summary>
        protected IActionResult ExecuteCommand(ExecuteDelegate executeDelegate, bool checkIfConnected = true, bool checkForSlave = false)
        {
            if (IsConnected() || !checkIfConnected)
            {
                if (checkForSlave && IsSlave())
                {
                    Log.LogDebug("\t " + ControllerName + " ExecuteCommand - return Request not valid when G5 device is configured as slave.");
                    return BadRequest(SlaveAccessForbiddenMsg);
                }
                if (TopConDeviceIsLocalControlled())
                {
                    bool result = executeDelegate.Invoke();
                    if (result)
                    {
                        if (_valueBroker.PushOnChange)
                            PerformPushOnChange();
                        Log.LogDebug("\t " + ControllerName + " ExecuteCommand - return OK");
                        return Ok();
                    }
                    Log.LogDebug("\t " + ControllerName + " ExecuteCommand - return Assigning the value failed.");
                    return StatusCode(502, AssignFailedMsg);
                }
                Log.LogDebug("\t " + ControllerName + " ExecuteCommand - return G5 device is remote controlled.");
                return StatusCode(403, RemoteControlledMsg);
            }
            Log.LogDebug("\t " + ControllerName + " ExecuteCommand - return No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }
        /// <summary>
        /// An Action reports no result, so once the connection, slave and local-control checks pass
        /// the response is 200. An exception thrown by the action is not caught here and leaves
        /// this method. This helper always requires a connection.
        /// </summary>
        protected IActionResult InvokeActionAndReturn(Action act, bool checkForSlave = false)
        {
            if (IsConnected())
            {
                if (checkForSlave && IsSlave())
                {
                    Log.LogDebug("\t " + ControllerName + " InvokeActionAndReturn - return Request not valid when G5 device is configured as slave.");
                    return BadRequest(SlaveAccessForbiddenMsg);
                }
                if (TopConDeviceIsLocalControlled())
                {
                    act.Invoke();
                    if (_valueBroker.PushOnChange)
                        PerformPushOnChange();
                    Log.LogDebug("\t " + ControllerName + " InvokeActionAndReturn - return OK");
                    return Ok();
                }
                Log.LogDebug("\t " + ControllerName + " InvokeActionAndReturn - return G5 device is remote controlled.");
                return StatusCode(403, RemoteControlledMsg);
            }
            Log.LogDebug("\t " + ControllerName + " InvokeActionAndReturn - return No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }

        /// <summary>
        /// Returns false when the role broker is null, no role came back, or Success is false, so
        /// an unknown role counts as not slave and checkForSlave lets the request through.
        /// </summary>
        protected bool IsSlave()
        {
            bool result = false;
            var role = SystemValueBroker?.GetTopConDeviceRole();
            if (role != null && role.Value.Success)
            {
                // Only an exact DeviceRole.Slave match counts; any other role reported with
                // Success=true yields false.
                result = role.Value.Role == DeviceRole.Slave;
            }
            return result;
        }

        /// <summary>
        /// Called synchronously inside the request, after a successful write and while PushOnChange
        /// is set, so its running time adds to that request's response time.
        /// </summary>
        protected abstract bool PerformPushOnChange();
    }
}
