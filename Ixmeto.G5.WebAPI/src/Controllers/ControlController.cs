/*
 * Serves read-only HTTP endpoints for a G5 device's control values: voltage, current, power,
 * resistance and conductance readings, limits, reference values and their sources, plus control
 * mode and controller status. It also serves hidden endpoints that start, stop and tune a
 * websocket value stream. Every control read logs its name, asks the control value broker for a
 * result that pairs a success flag with a value, and passes that result to a
 * ReturnValueIfConnected helper. The helper maps it to 200 with a wrapped value, a 400 for a slave
 * device, or a connection or operation error. The two sense reads first ask the sensing broker
 * whether voltage sense is active. The assign helpers check connection, slave mode and local
 * control, in that order, before calling a setter, and then call PerformPushOnChange, which
 * refreshes broker values only while the update stream runs.
 */
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Helper;
using System;
using System.ComponentModel;
using System.Net;
using static Ixmeto.G5.WebAPI.Core.Models.ControlModel;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// The [controller] token takes the class name without its Controller suffix, so every route
    /// below starts with api/Control. For example, GetActualVoltage answers GET
    /// api/Control/Voltage/ActualVoltage and SetPushOnChange answers PUT
    /// api/Control/PushOnChange/true.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]    
    public class ControlController : IxmetoControllerBase
    {
        /// <summary>
        /// Broker behind every control value read here, and the same instance the base constructor
        /// receives. It also holds the stream state read by the websocket endpoints and
        /// PerformPushOnChange: IsTaskActive, IsUpdateActive, UpdateIntervallMs and PushOnChange.
        /// The read endpoints reach it through ?., so a null broker gives them a null argument
        /// instead of an exception, while the stream endpoints dereference it directly.
        /// </summary>
        private readonly IControlValueBroker _valueBroker;
        /// <summary>
        /// Sensing configuration broker, used only by the two sense endpoints to learn whether
        /// voltage sense is active before any sense value is read. A null instance makes those
        /// endpoints take their could-not-query branch.
        /// </summary>
        private readonly IConfigSensingValueBroker _senseBroker;

        /// <summary>
        /// The connection manager and system value broker go only to the base constructor.
        /// valBroker goes to the base and is also kept in _valueBroker, so the base and this class
        /// share one broker instance.
        /// </summary>
        [Description("Handles all basic values to control the device.")]
        public ControlController(IControlValueBroker valBroker,
                                 IConfigSensingValueBroker senseBroker,
                                 ISystemValueBroker sysValueBroker,
                                 ITargetConnectionManager connMgr) : base(connMgr, sysValueBroker, valBroker)
        {
            // ControllerName is inherited, and PerformPushOnChange puts it in front of its info
            // log line, so entries from this controller can be told apart.
            this.ControllerName = "ControlController";
            // The inherited Log gets a logger obtained under the name Control. Every control read
            // and stream endpoint writes through it, so this assignment has to come before the
            // debug line that closes the constructor.
            Log = new Ixmeto.Common.Logging.LoggingProvider().GetLogger("Control");
            this._valueBroker = valBroker;
            this._senseBroker = senseBroker;
            // A debug entry for each construction shows in the log how often the framework creates
            // this controller.
            Log.LogDebug("ctor");
        }

        #region ControlRead/Write

        //
        // Voltage
        //

        /// <summary>
        /// Get actual output voltage [V]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Voltage/ActualVoltage")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns actual output voltage [V].")]
        public IActionResult GetActualVoltage()
        {
            // Every control read logs its own name at debug level before the broker is touched, so
            // a request shows in the log even if the broker call throws.
            Log.LogDebug("GetActualVoltage : ");
            // No slave flag is passed: measured output voltage is served to slave devices too,
            // unlike the limit, reference and source endpoints, which pass true. If _valueBroker
            // is null, ?. hands null to the helper instead of throwing.
            return ReturnValueIfConnected(_valueBroker?.GetActualVoltage());
        }

        /// <summary>
        /// Get actual output sense voltage [V]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Voltage/ActualSenseVoltage")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns actual output sense voltage [V].")]
        public IActionResult GetActualSenseVoltage()
        {
            // A sense reading makes sense only while voltage sense is on, so the sensing broker is
            // asked first. The result is deconstructed below into the query's success and whether
            // sense is active.
            Log.LogDebug("GetActualSenseVoltage : ");
            (bool, bool)? sense_enableAndActive = _senseBroker?.GetVoltageSenseActive();
            // Null comes from a missing sensing broker through ?. or from the broker call itself.
            // Either way the request ends in ReturnConnectionOrOperationError and the voltage
            // broker is never asked.
            if (sense_enableAndActive != null)
            {
                // Item one says whether the sense query succeeded, and item two whether sense is
                // active. The order matters because both are plain bools and would swap silently.
                var (successEnable, active) = sense_enableAndActive.Value;
                // A false first flag means the query failed, so the active flag is not trusted,
                // and the caller gets a connection or operation error rather than a 400.
                if (successEnable == true)
                {
                    // The device is read only at this point. With sense off, the actual sense
                    // voltage request is never sent.
                    if (active == true)
                    {
                        // No slave flag here, like the plain voltage read. The three outcomes
                        // trace as follows: (true, true) reads the value, (true, false) gives 400
                        // "Sense is not enabled", and (false, either) gives the connection or
                        // operation error.
                        return ReturnValueIfConnected(_valueBroker?.GetActualSenseVoltage());
                    }
                    else
                    {
                        Log.LogWarning("GetActualSenseVoltage : sense is not enabled.");
                        // Sense being off is a configuration state of the device, not a failed
                        // operation, so it is reported as a 400 with a plain text message and a
                        // warning rather than an error log.
                        return BadRequest("Sense is not enabled");
                    }
                }
                else
                {
                    Log.LogError("GetActualSenseVoltage : query sense active failed.");
                    // The failed query is logged at error level before the shared helper chooses
                    // the status. The endpoint attributes document 502 for a failed device
                    // operation and 504 for no connection.
                    return ReturnConnectionOrOperationError();
                }
            }
            else
            {
                Log.LogError("GetActualSenseVoltage : could not query sense active.");
                // Same error response as a failed query. The log text tells the two cases apart:
                // "could not query" for null and "query sense active failed" for a false flag.
                return ReturnConnectionOrOperationError();
            }
        }

        /// <summary>
        /// Get voltage controller upper and lower limit
        /// </summary>
        /// <returns></returns>
        [HttpGet("Voltage/UpperLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns upper limit value of the voltage controller [V].")]
        public IActionResult GetVoltageUpperLimit()
        {
            Log.LogDebug("GetVoltageUpperLimit :");
            // Passing true matches the checkForSlave flag of the typed overloads in the helper
            // region, which answer 400 with SlaveAccessForbiddenMsg for a slave device. The broker
            // call in the argument runs before the helper is entered, so the device is queried
            // even when the answer will be the slave 400.
            return ReturnValueIfConnected(_valueBroker?.GetVoltageUpperLimit(), true);
        }
        /// <summary>
        /// Lower-limit counterpart of the upper limit above, with no XML summary. The extra
        /// SwaggerResponse(typeof(float)) declares a bare float response for the documentation next
        /// to the wrapped RestResponseObject&lt;float&gt;, and it does not change what the action
        /// returns.
        /// </summary>
        [HttpGet("Voltage/LowerLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns lower limit value of the voltage controller [V].")]
        [SwaggerResponse(typeof(float))]
        public IActionResult GetVoltageLowerLimit()
        {
            Log.LogDebug("GetVoltageLowerLimit : ");
            // Slave-guarded like the upper limit, so a slave device receives neither voltage
            // limit.
            return ReturnValueIfConnected(_valueBroker?.GetVoltageLowerLimit(), true);
        }
        /// <summary>
        /// Get reference voltage [V]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Voltage/ReferenceVoltage")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the current reference voltage value [V].")]
        public IActionResult GetVoltageReference()
        {
            Log.LogDebug("GetVoltageReference :");
            // The route segment ReferenceVoltage maps to the broker's GetActualReferenceVoltage,
            // so a search for the broker method does not match the URL. The value is slave-guarded
            // like the limits.
            return ReturnValueIfConnected(_valueBroker?.GetActualReferenceVoltage(), true);
        }

        /// <summary>
        /// Indicates whether analog reference voltage is enabled
        /// </summary>
        /// <returns></returns>
        [HttpGet("Voltage/ReferenceVoltageControlModulationEnabled")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns wether the reference value is modulated by the analog interface.")]
        public IActionResult IsVoltageControlModulationEnabled()
        {
            Log.LogDebug("IsVoltageControlModulationEnabled :");
            // The response carries a bool, according to the Swagger type. Like the other
            // configuration reads, this call passes the slave flag.
            return ReturnValueIfConnected(_valueBroker?.IsVoltageControlModulationEnabled(), true);
        }

        /// <summary>
        /// Get reference voltage source
        /// </summary>
        /// <returns></returns>
        [HttpGet("Voltage/ReferenceVoltageSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls voltage reference value.")]
        public IActionResult GetVoltageReferenceSource()
        {
            Log.LogDebug("GetVoltageReferenceSource :");
            // The documented result type is ReferenceValueOrigin, which is handled by one of the
            // typed overloads below. In that overload a slave device gets 400, a null or
            // unsuccessful result goes to ReturnConnectionOrOperationError, and otherwise the
            // origin is wrapped in a RestResponseObject and returned with 200.
            return ReturnValueIfConnected(_valueBroker?.GetReferenceVoltageSource(), true);
        }

        /// <summary>
        /// Gets the minimum source.
        /// </summary>
        /// <returns></returns>
        /// <response code="400">G5 in slaveMode.</response>
        [HttpGet("Voltage/MinimumSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls the minimal reference value.")]
        public IActionResult GetVoltageMinimumSource()
        {
            Log.LogDebug("GetVoltageMinimumSource :");
            // Minimum and maximum sources take the same origin-typed path as the reference source.
            // The slave check inside the helper happens after this broker call has already run.
            return ReturnValueIfConnected(_valueBroker?.GetVoltageMinimumSource(), true);
        }

        /// <summary>
        /// Returns the configured MaximumSource.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Voltage/MaximumSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls the mximal reference value.")]
        public IActionResult GetVoltageMaximumSource()
        {
            Log.LogDebug("GetVoltageMaximumSource :");
            // Last member of the voltage group. The current and power groups below repeat the same
            // set of routes with the same slave flags, so a change to one group's pattern usually
            // belongs in all three.
            return ReturnValueIfConnected(_valueBroker?.GetVoltageMaximumSource(), true);
        }

        //
        // Current
        //
        /// <summary>
        /// Returns the Actual Load Current in [A]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Current/ActualCurrent")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns actual output current [A].")]
        public IActionResult GetActualCurrent()
        {
            Log.LogDebug("GetActualCurrent : ");
            // Like voltage and power, actual current is a measurement and passes no slave flag.
            // Only the resistance group's actual value below is slave-guarded among the "Actual"
            // reads.
            return ReturnValueIfConnected(_valueBroker?.GetActualCurrent());
        }

        /// <summary>
        /// Returns Current controller upper and lower limit
        /// </summary>
        /// <returns></returns>
        [HttpGet("Current/UpperLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns upper limit value of the current controller [A].")]
        public IActionResult GetCurrentUpperLimit()
        {
            Log.LogDebug("GetCurrentUpperLimit : ");
            // Current limits, reference and sources mirror the voltage group one for one, each
            // with the slave flag set.
            return ReturnValueIfConnected(_valueBroker?.GetCurrentUpperLimit(), true);
        }
        /// <summary>
        /// Has no XML summary and carries the same extra bare-float SwaggerResponse as the voltage
        /// and power lower limits.
        /// </summary>
        [HttpGet("Current/LowerLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns lower limit value of the current controller [A].")]
        [SwaggerResponse(typeof(float))]
        public IActionResult GetCurrentLowerLimit()
        {
            Log.LogDebug("GetCurrentLowerLimit :");
            // Slave-guarded like its upper-limit counterpart.
            return ReturnValueIfConnected(_valueBroker?.GetCurrentLowerLimit(), true);
        }
        /// <summary>
        /// Returns the Reference Load Current in [A]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Current/ReferenceCurrent")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the reference current value [A]")]
        public IActionResult GetCurrentReference()
        {
            Log.LogDebug("GetCurrentReference : ");
            // The route segment ReferenceCurrent maps to the broker's GetReferenceCurrent, which
            // has no "Actual" prefix, unlike the voltage reference.
            return ReturnValueIfConnected(_valueBroker?.GetReferenceCurrent(), true);
        }

        /// <summary>
        /// Indicates whether analog reference Current is enabled
        /// </summary>
        /// <returns></returns>
        [HttpGet("Current/ReferenceCurrentControlModulationEnabled")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns wether the reference value is modulated by the analog interface.")]
        public IActionResult IsCurrentControlModulationEnabled()
        {
            Log.LogDebug("IsCurrentControlModulationEnabled :");
            // Reports whether the analog interface modulates the current reference. The result is
            // a bool, slave-guarded.
            return ReturnValueIfConnected(_valueBroker?.IsCurrentControlModulationEnabled(), true);
        }

        /// <summary>
        /// Get Reference Current source
        /// </summary>
        /// <returns></returns>
        [HttpGet("Current/ReferenceCurrentSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls current reference value.")]
        public IActionResult GetCurrentReferenceSource()
        {
            Log.LogDebug("GetCurrentReferenceSource :");
            // Origin-typed result, handled by the ReferenceValueOrigin overload below.
            return ReturnValueIfConnected(_valueBroker?.GetReferenceCurrentSource(), true);
        }

        /// <summary>
        /// Gets the Minimum source.
        /// </summary>
        /// <returns></returns>
        /// <response code="400">G5 in slaveMode.</response>
        [HttpGet("Current/MinimumSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls the minimal reference value.")]
        public IActionResult GetCurrentMinimumSource()
        {
            Log.LogDebug("GetCurrentMinimumSource :");
            // The same origin path as the voltage minimum source, now for the current controller.
            return ReturnValueIfConnected(_valueBroker?.GetCurrentMinimumSource(), true);
        }

        /// <summary>
        /// Returns the configured MaximumSource.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Current/MaximumSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls the mximal reference value.")]
        public IActionResult GetCurrentMaximumSource()
        {
            Log.LogDebug("GetCurrentMaximumSource :");
            // Closes the current group. Every source read in it resolves to the
            // ReferenceValueOrigin overload.
            return ReturnValueIfConnected(_valueBroker?.GetCurrentMaximumSource(), true);
        }

        //
        // Power
        //
        /// <summary>
        /// Returns the Actual Load Power in [W]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Power/ActualPower")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns actual output power [W].")]
        public IActionResult GetActualPower()
        {
            Log.LogDebug("GetActualPower :");
            // Actual power is read without the sense check. Only the sense power endpoint below
            // asks the sensing broker.
            return ReturnValueIfConnected(_valueBroker?.GetActualPower());
        }

        /// <summary>
        /// Returns the actual Sense Power in [W]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Power/ActualSensePower")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns actual sense output power [W].")]
        public IActionResult GetActualSensePower()
        {
            // Same three-way gate as GetActualSenseVoltage, keyed on the voltage sense flag, so
            // sense power is available exactly when voltage sense reports active.
            Log.LogDebug("GetActualSensePower : ");
            (bool, bool)? sense_enableAndActive = _senseBroker?.GetVoltageSenseActive();
            if (sense_enableAndActive != null)
            {
                // Deconstructed as success first, active second, matching the voltage sense
                // endpoint.
                var (successEnable, active) = sense_enableAndActive.Value;
                if (successEnable == true)
                {
                    if (active == true)
                    {
                        // The actual sense power is read only after sense is confirmed active. No
                        // slave flag is passed, as with the other measurements.
                        return ReturnValueIfConnected(_valueBroker?.GetActualSensePower());
                    }
                    else
                    {
                        Log.LogWarning("GetActualSensePower : sense is not enabled.");
                        // The same 400 text as the sense voltage endpoint, so a client cannot tell
                        // from the body which of the two routes refused.
                        return BadRequest("Sense is not enabled");
                    }
                }
                else
                {
                    Log.LogError("GetActualSensePower : query sense active failed.");
                    // A failed sense query gives the shared connection or operation error rather
                    // than a 400.
                    return ReturnConnectionOrOperationError();
                }
            }
            else
            {
                Log.LogError("GetActualSensePower : could not query sense active.");
                // A null sense result takes the same path as a failed query; only the log text
                // differs.
                return ReturnConnectionOrOperationError();
            }
        }

        /// <summary>
        /// Returns power controller upper and lower limit
        /// </summary>
        /// <returns></returns>
        [HttpGet("Power/UpperLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns upper limit value of the power controller [W].")]
        public IActionResult GetPowerUpperLimit()
        {
            Log.LogDebug("GetPowerUpperLimit :");
            // Power limits mirror the voltage and current limits and pass the slave flag.
            return ReturnValueIfConnected(_valueBroker?.GetPowerUpperLimit(), true);
        }
        /// <summary>
        /// Lower power limit, with no XML summary and the extra bare-float SwaggerResponse.
        /// </summary>
        [HttpGet("Power/LowerLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns lower limit value of the power controller [W].")]
        [SwaggerResponse(typeof(float))]
        public IActionResult GetPowerLowerLimit()
        {
            Log.LogDebug("GetPowerLowerLimit :");
            // Slave-guarded like the upper power limit.
            return ReturnValueIfConnected(_valueBroker?.GetPowerLowerLimit(), true);
        }

        /// <summary>
        /// Returns the Reference Power in [W]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Power/ReferencePower")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the current reference power value [W].")]
        public IActionResult GetPowerReference()
        {
            Log.LogDebug("GetPowerReference :");
            // The route segment ReferencePower maps to the broker's GetReferencePower, and the
            // value is slave-guarded.
            return ReturnValueIfConnected(_valueBroker?.GetReferencePower(), true);
        }

        /// <summary>
        /// Indicates whether analog reference Power is enabled
        /// </summary>
        /// <returns></returns>
        [HttpGet("Power/ReferencePowerControlModulationEnabled")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns wether the reference value is modulated by the analog interface.")]
        public IActionResult IsPowerControlModulationEnabled()
        {
            Log.LogDebug("IsPowerControlModulationEnabled :");
            // Bool result telling whether the analog interface modulates the power reference, with
            // the slave flag.
            return ReturnValueIfConnected(_valueBroker?.IsPowerControlModulationEnabled(), true);
        }

        /// <summary>
        /// Get Reference Power source
        /// </summary>
        /// <returns></returns>
        [HttpGet("Power/ReferencePowerSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls power reference value.")]
        public IActionResult GetPowerReferenceSource()
        {
            Log.LogDebug("GetPowerReferenceSource :");
            // Origin-typed result for the power reference, handled by the ReferenceValueOrigin
            // overload.
            return ReturnValueIfConnected(_valueBroker?.GetReferencePowerSource(), true);
        }

        /// <summary>
        /// Gets the Minimum source.
        /// </summary>
        /// <returns></returns>
        /// <response code="400">G5 in slaveMode.</response>
        [HttpGet("Power/MinimumSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls the minimal reference value.")]
        public IActionResult GetPowerMinimumSource()
        {
            Log.LogDebug("GetPowerMinimumSource :");
            // Power minimum source, origin-typed and slave-guarded.
            return ReturnValueIfConnected(_valueBroker?.GetPowerMinimumSource(), true);
        }

        /// <summary>
        /// Returns the configured MaximumSource.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Power/MaximumSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls the mximal reference value.")]
        public IActionResult GetPowerMaximumSource()
        {
            Log.LogDebug("GetPowerMaximumSource :");
            // Closes the power group, the last of the three groups that share one route layout.
            return ReturnValueIfConnected(_valueBroker?.GetPowerMaximumSource(), true);
        }

        // Constant Resistance mode
        //
        // Resistance
        //
        /// <summary>
        /// Gets the resistance value of the current load, only set if the device is in "constant resistance mode"
        /// </summary>
        /// <returns></returns>
        /// <response code="400">G5 in slaveMode.</response>
        [HttpGet("Resistance/ActualLoadResistance")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns actual reference resistance[Ω].")]
        public IActionResult GetActualLoadResistance()
        {
            // The resistance group's actual value, documented in Ω.
            Log.LogDebug("GetActualLoadResistance:");
            // Unlike the actual voltage, current and power reads, this actual value passes the
            // slave flag, so a slave device gets 400 here.
            return ReturnValueIfConnected(_valueBroker?.GetActualLoadResistance(), true);
        }

        /// <summary>
        /// Read side of the load resistance upper limit. The matching PUT below no longer changes
        /// anything, so in this controller only this GET reaches the value.
        /// </summary>
        [HttpGet("Resistance/LoadResistance/UpperLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns upper limit of the load resistance reference value in [Ω].")]
        public IActionResult GetLoadResistanceUpperLimit()
        {
            Log.LogDebug("GetLoadResistanceUpperLimit :");
            // Slave-guarded like the other limit reads.
            return ReturnValueIfConnected(_valueBroker?.GetLoadResistanceUpperLimit(), true);
        }

        /// <param name="upperLimit">upper resistance in [Ω]</param>
        /// <returns></returns>
        /// <response code="406">Not available anymore.</response>
        [Obsolete("This method is not longer supported")]
        [HttpPut("Resistance/LoadResistance/UpperLimit/{upperLimit:float}")]
        [SwaggerResponse(HttpStatusCode.NotAcceptable, typeof(IActionResult), Description = "Not available anymore.")]
        [Description("Set a new upper limit value for the load resistance in [Ω].")]
        public IActionResult SetLoadResistanceUpperLimit([Description("upper resistance limit [Ω]")] float upperLimit)
        {
            // The rejected value is still logged at debug level. That log entry is the only trace
            // left by a client that still calls this route.
            Log.LogDebug($"SetLoadResistanceUpperLimit :{upperLimit}");
            // A Deprecation header with value true tells clients the route is retired. It is added
            // before the result is built so that it goes out with the 406.
            Response.Headers.Add("Deprecation", value: "true");
            // Always answers 406, whatever the value or connection state, and the device is never
            // contacted. Because of the :float route constraint, a non-numeric segment never
            // reaches this action, so such a request gets no 406.
            return StatusCode(406, "Not available anymore.");
        }

        /// <summary>
        /// Read side of the lower load resistance limit, with the extra bare-float SwaggerResponse.
        /// </summary>
        [HttpGet("Resistance/LoadResistance/LowerLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns lower limit of the load resistance reference value in [Ω].")]
        [SwaggerResponse(typeof(float))]
        public IActionResult GetLoadResistanceLowerLimit()
        {
            Log.LogDebug("GetLoadResistanceLowerLimit :");
            // Slave-guarded read. It is the only live route to this limit, since the PUT below is
            // retired.
            return ReturnValueIfConnected(_valueBroker?.GetLoadResistanceLowerLimit(), true);
        }

        /// <param name="lowerLimit">lower resistance in [Ω]</param>
        /// <returns></returns>
        /// <response code="406">Not available anymore.</response>
        [Obsolete("This method is not longer supported")]
        [HttpPut("Resistance/LoadResistance/LowerLimit/{lowerLimit:float}")]
        [SwaggerResponse(HttpStatusCode.NotAcceptable, typeof(IActionResult), Description = "Not available anymore.")]
        [Description("Set a new lower limit value for the load resistance [Ω].")]
        public IActionResult SetLoadResistanceLowerLimit([Description("lower resistance limit [Ω]")] float lowerLimit)
        {
            // Logged like the retired upper-limit setter, so log searches cover both retired
            // routes with the same pattern.
            Log.LogDebug($"SetLoadResistanceLowerLimit :{lowerLimit}");
            // Same Deprecation header as the upper-limit setter.
            Response.Headers.Add("Deprecation", value: "true");
            // The same fixed 406 as the upper-limit setter. The :float constraint keeps
            // non-numeric segments from reaching this action.
            return StatusCode(406, "Not available anymore.");
        }

        /// <summary>
        /// Returns the Reference Resistance in [Ω]
        /// </summary>
        /// <returns></returns>
        [HttpGet("Resistance/ReferenceLoadResistance")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the current load resistance reference value [Ω].")]
        public IActionResult GetReferenceLoadResistance()
        {
            Log.LogDebug("GetReferenceLoadResistance :");
            // Reference load resistance in Ω, slave-guarded.
            return ReturnValueIfConnected(_valueBroker?.GetReferenceLoadResistance(), true);
        }

        /// <summary>
        /// Indicates whether analog reference resistance is enabled
        /// </summary>
        /// <returns></returns>
        [HttpGet("Resistance/ReferenceLoadResistanceControlModulationEnabled")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns wether the reference value is modulated by the analog interface.")]
        public IActionResult IsLoadResistanceControlModulationEnabled()
        {
            Log.LogDebug("IsLoadResistanceControlModulationEnabled :");
            // Bool result for analog modulation of the load resistance reference.
            return ReturnValueIfConnected(_valueBroker?.IsLoadResistanceControlModulationEnabled(), true);
        }

        /// <summary>
        /// Get Reference Load Resistance source
        /// </summary>
        /// <returns></returns>
        [HttpGet("Resistance/ReferenceLoadResistanceSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls load resistance reference value.")]
        public IActionResult GetLoadResistanceReferenceSource()
        {
            Log.LogDebug("GetLoadResistanceReferenceSource :");
            // Origin of the load resistance reference, handled by the ReferenceValueOrigin
            // overload.
            return ReturnValueIfConnected(_valueBroker?.GetReferenceLoadResistanceSource(), true);
        }

        /// <summary>
        /// Get Internal Resistance
        /// </summary>
        /// <returns></returns>
        [HttpGet("Resistance/InternalResistance")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the current internal resistance value [mΩ].")]
        public IActionResult GetInternalResistance()
        {
            Log.LogDebug("GetInternalResistance :");
            // Internal resistance is documented in mΩ while load resistance is in Ω. The value is
            // passed through without conversion, so callers must apply the unit from the
            // Description.
            return ReturnValueIfConnected(_valueBroker?.GetInternalResistance(), true);
        }

        /// <summary>
        /// Get Internal Resistance source
        /// </summary>
        /// <returns></returns>
        [HttpGet("Resistance/InternalResistanceSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls internal resistance value.")]
        public IActionResult GetInternalResistanceSource()
        {
            Log.LogDebug("GetInternalResistanceSource :");
            // Origin of the internal resistance value, slave-guarded.
            return ReturnValueIfConnected(_valueBroker?.GetInternalResistanceSource(), true);
        }

        //
        // Conductance
        //
        /// <summary>
        /// Get Load Conductance
        /// </summary>
        /// <returns></returns>
        [HttpGet("Conductance/InternalConductance")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the current internal conductance value [mS].")]
        public IActionResult GetInternalConductance()
        {
            Log.LogDebug("GetInternalConductance :");
            // Conductance is documented in mS and, like internal resistance, is passed through
            // exactly as the broker reports it.
            return ReturnValueIfConnected(_valueBroker?.GetInternalConductance(), true);
        }

        /// <summary>
        /// Get Load Conductance
        /// </summary>
        /// <returns></returns>
        [HttpGet("Conductance/InternalConductance/UpperLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns upper limit of the internal conductance value [mS].")]
        public IActionResult GetInternalConductanceUpperLimit()
        {
            Log.LogDebug("GetInternalConductanceUpperLimit :");
            // Upper conductance limit in mS, slave-guarded.
            return ReturnValueIfConnected(_valueBroker?.GetInternalConductanceUpperLimit(), true);
        }

        /// <summary>
        /// Gets the lower conductance limit.
        /// </summary>
        /// <returns></returns>
        /// <response code="400">G5 in slaveMode.</response>
        [HttpGet("Conductance/InternalConductance/LowerLimit")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the lower limit of the internal conductance value [mS].")]
        public IActionResult GetInternalConductanceLowerLimit()
        {
            Log.LogDebug("GetInternalConductanceLowerLimit :");
            // Lower conductance limit in mS. Unlike the other lower-limit reads, it has no extra
            // bare-float SwaggerResponse.
            return ReturnValueIfConnected(_valueBroker?.GetInternalConductanceLowerLimit(), true);
        }

        /// <summary>
        /// Get Internal Conductance source
        /// </summary>
        /// <returns></returns>
        [HttpGet("Conductance/InternalConductanceSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls internal conductance value.")]
        public IActionResult GetInternalConductanceSource()
        {
            Log.LogDebug("GetInternalConductanceSource :");
            // Origin of the conductance value, handled by the ReferenceValueOrigin overload.
            return ReturnValueIfConnected(_valueBroker?.GetInternalConductanceSource(), true);
        }

        /// <summary>
        /// The result type is ControlMode, documented by the Swagger attribute and matching the
        /// first typed overload in the helper region, which wraps it in
        /// RestResponseObject&lt;ControlMode&gt;.
        /// </summary>
        [HttpGet("ActControlMode")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ControlMode>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns actual controllermode. See the ControlMode description for details. ")]
        public IActionResult GetActualControlMode()
        {
            Log.LogDebug("GetActualControlMode :");
            // Slave-guarded, so a slave device gets 400 before the mode is wrapped.
            return ReturnValueIfConnected(_valueBroker?.GetActualControlMode(), true);
        }

        /// <summary>
        /// Origin of the control mode, using the same origin-typed helper as the other source
        /// reads.
        /// </summary>
        [HttpGet("ControlModeSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls controlmode.")]
        public IActionResult GetControlModeSource()
        {
            Log.LogDebug("GetControlModeSource :");
            // Slave-guarded origin read.
            return ReturnValueIfConnected(_valueBroker?.GetControlModeSource(), true);
        }

        /// <summary>
        /// The result type is ControllerStatus, which has its own typed helper overload.
        /// </summary>
        [HttpGet("ActControllerStatus")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ControllerStatus>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Information about the actual status of the controller.\nE.g. if a limit is reached, or if the controller is controlling a reference value.")]
        public IActionResult GetActControlModeStatus()
        {
            Log.LogDebug("GetActControlModeStatus :");
            // Routing follows the attribute: the URL segment is ActControllerStatus while the
            // action is GetActControlModeStatus and the broker method is GetActControllerStatus.
            // Renaming the method does not change the URL.
            return ReturnValueIfConnected(_valueBroker?.GetActControllerStatus(), true);
        }

        /// <summary>
        /// This flag comes from the control value broker, not the sensing broker, and is not gated
        /// on sense being enabled, unlike the two sense value reads.
        /// </summary>
        [HttpGet("SenseVoltageLimitActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Information wether the sense voltage limit is active.")]
        public IActionResult IsSenseVoltageLimitActive()
        {
            Log.LogDebug("IsSenseVoltageLimitActive :");
            // Bool result, slave-guarded.
            return ReturnValueIfConnected(_valueBroker?.IsSenseVoltageLimitActive(), true);
        }
        /// <summary>
        /// Power counterpart of the sense voltage limit flag, read the same way without a
        /// sense-enabled gate.
        /// </summary>
        [HttpGet("SensePowerLimitActive")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Information wether the sense power limit is active.")]
        public IActionResult IsSensePowerLimitActive()
        {
            Log.LogDebug("IsSensePowerLimitActive :");
            // Slave-guarded bool read.
            return ReturnValueIfConnected(_valueBroker?.IsSensePowerLimitActive(), true);
        }

        /// <summary>
        /// The result type is EutControlMode, handled by its own typed helper overload. The action
        /// name refers to constant resistance, while the route uses EquipmentUnderTest.
        /// </summary>
        [HttpGet("EquipmentUnderTestControlMode")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<EutControlMode>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns actual constant resistance control mode of the equipment under test. See the EutControlMode description for details. ")]
        public IActionResult GetActualConstantResistanceControlMode()
        {
            // The log text names GetActualEutControlMode, the broker method, rather than this
            // action. Search the logs for that string when tracing this route.
            Log.LogDebug("GetActualEutControlMode :");
            // Slave-guarded, so a slave device gets 400.
            return ReturnValueIfConnected(_valueBroker?.GetActualEutControlMode(), true);
        }

        [HttpGet("EquipmentUnderTestControlModeSource")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ReferenceValueOrigin>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Returns the source that controls the control mode of the EUT.")]
        public IActionResult GetEquipmentUnderTestControlModeSource()
        {
            Log.LogDebug("GetEquipmentUnderTestControlModeSource :");
            // Origin of the EUT control mode, using the origin-typed helper.
            return ReturnValueIfConnected(_valueBroker?.GetEquipmentUnderTestControlModeSource(), true);
        }

        #endregion ControlRead/Write

        #region ControlWebsocket
        /// <summary>
        /// general endpoint for the websocket connection.
        /// This is only for the documentation since it is not possible to describe a webSocket in OpenApi.
        /// Reference to the relevant issue: https://github.com/OAI/OpenAPI-Specification/issues/1706
        ///
        /// For details on the websocket usage look in the doc folder.
        /// </summary>
        /// <returns></returns>
        /// <response code="200">See the 'ControlModel' for detailed description.</response>
        /// <response code="400">Is returned if the endpoint is called without a websocket connection.</response>
        [OpenApiIgnore]
        [HttpGet("ws")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(ControlModel), Description = "DataModel  that will be streamed")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "No REST service for this path.")]
        [Description("Address to establish a socket connection to get all the values streamed.\nSee the 'ControlModel' for detailed description.")]
        public IActionResult WebSocketDummyEndpoint()
        {
            // No websocket handling happens in this action. A plain HTTP GET gets
            // ValidationProblem(), a problem-details response, which the XML doc lists as 400.
            return ValidationProblem();
        }

        /// <summary>
        ///  Starts or Stop the Update over websocket.
        /// </summary>
        /// <param name="activate">true: start stream, false: stop stream</param>
        /// <returns></returns>
        /// <response code="200">The Stream was started /stopten</response>
        /// <response code="504">Internal connection error (no connection to the CTR.TC5).</response>
        [OpenApiIgnore]
        [HttpPut("Update/Active/{activate:bool}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Starts or Stops the Update of values via WebSockets.")]
        public IActionResult StartValueUpdate([Description("true: start update, false: stop update")] bool activate)
        {
            // The ControlController: prefix in the stream endpoints' log lines sets them apart
            // from the control reads, which log the bare method name.
            Log.LogDebug($"ControlController:StartValueUpdate :{activate}");
            // The explicit <bool> selects a generic AssignValueAndReturn, not the two non-generic
            // overloads in this class, which accept only ControlMode or EutControlMode setters.
            // DoStartValueUpdate acts as the setter and receives activate.
            return AssignValueAndReturn<bool>(DoStartValueUpdate, activate);

        }

        /// <summary>
        /// Returns whether the values are streamed over the ws or not.
        /// </summary>
        /// <returns></returns>
        /// <response code="200">Successful operation</response>
        /// <response code="500">Error in the backend.</response>
        /// <response code="504">Internal connection error (no connection to the CTR.TC5).</response>
        [OpenApiIgnore]
        [HttpGet("Update/Active")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Returns whether the value update is active or not.")]
        public IActionResult GetValueUpdateActive()
        {
            // IsTaskActive is called once for the log and again for the response, so a concurrent
            // start or stop can make the two differ. _valueBroker is used without ?. here, so this
            // endpoint needs a non-null broker.
            Log.LogDebug($"ControlController:GetValueUpdateActive :{_valueBroker.IsTaskActive()}");
            // Goes through a single-argument ReturnValue, not the two-argument ControlModel
            // overload defined in this class.
            return ReturnValue(_valueBroker.IsTaskActive());
        }

        /// <summary>
        ///  Sets the update interval.
        /// </summary>
        /// <param name="intervalMs">interval in ms</param>
        /// <returns></returns>
        /// <response code="200">Successful operation.</response>
        /// <response code="400">Invalid argument.</response>
        /// <response code="504">Internal connection error (no connection to the CTR.TC5).</response>
        [OpenApiIgnore]
        [HttpPut("Update/Interval/{intervalMs}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("sets the update interval in ms.")]
        public IActionResult SetUpdateIntervalMs([Description("interval in ms")] int intervalMs)
        {
            // The interval is logged before anything is checked. The route has no type constraint,
            // so [ApiController] answers a non-integer segment with its automatic 400 before this
            // line runs.
            Log.LogDebug($"ControlController:SetUpdateIntervalMs :{intervalMs}");
            // All handling of the interval happens in DoSetUpdateIntervalMs, and its result is
            // returned unchanged.
            return DoSetUpdateIntervalMs(intervalMs);
        }

        /// <returns></returns>
        /// <response code="200">Successful operation.</response>
        /// <response code="500">Error in the backend.</response>
        /// <response code="504">Internal connection error (no connection to the CTR.TC5).</response>
        [OpenApiIgnore]
        [HttpGet("Update/Interval")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Returns actual socket stream update interval [ms]")]
        public IActionResult GetUpdateUpdateIntervalMs()
        {
            // UpdateIntervallMs is spelled as the broker declares it. As with IsTaskActive, it is
            // read once for the log and once for the response.
            Log.LogDebug($"ControlController:GetUpdateUpdateIntervalMs :{_valueBroker.UpdateIntervallMs}");
            // The int value goes through a single-argument ReturnValue.
            return ReturnValue(_valueBroker.UpdateIntervallMs);
        }

        /// <summary>
        /// Gets the values that are streamed over the websocket.
        /// </summary>
        /// <returns></returns>
        /// <response code="200">Successful operation</response>
        /// <response code="500">Error in the backend - invalid model values.</response>
        /// <response code="504">Internal connection error (no connection to the CTR.TC5).</response>
        [OpenApiIgnore]
        [HttpGet("Update/Values")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ControlModel>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Stream is not started / running")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend - invalid model values.")]
        [Description("Returns the model that is streamed over the websocket..")]
        public IActionResult GetModelValues()
        {
            Log.LogDebug("ControlController:GetModelValues ");

            // Model values are served only while the update stream runs. Otherwise the caller gets
            // 400 and the broker's model is never requested.
            if (_valueBroker.IsUpdateActive())
            {
                // The broker returns a success flag and the model, which is typed more generally
                // than ControlModel, hence the cast below.
                var (success, values) = _valueBroker.GetModelValues();
                // The as cast yields null when the object is not a ControlModel, so a successful
                // call with the wrong type ends in the 500 branch of ReturnValue rather than an
                // exception. (true, model) gives 200, (true, null) gives 500, and (false,
                // anything) gives the connection or operation error.
                return ReturnValue(success, values as ControlModel);
            }
            else
            {
                // The same 400 response whether the stream was never started or has been stopped.
                return BadRequest("Update stream ist not started.");
            }
        }

        /// <summary>
        /// Sets the pushonchange behaviour.
        /// </summary>
        /// <param name="doPushOnChange">if true: client values are updated when value is set, false: no directly update when value is set</param>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpPut("PushOnChange/{doPushOnChange:bool}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        [Description("Defines the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        public virtual IActionResult SetPushOnChange([Description("push on change behaviour")] bool doPushOnChange)
        {
            // The method is virtual, so a derived controller can replace it. Here it defers
            // entirely to DoSetPushOnChange. The assign helpers read _valueBroker.PushOnChange to
            // decide whether to push after a write.
            Log.LogDebug("ControlController:SetPushOnChange");
            // The base method's result is passed through unchanged, including the documented 501
            // when the service is not available.
            return DoSetPushOnChange(doPushOnChange);
        }

        /// <summary>
        /// Gets the pushonchange behaviour
        /// </summary>
        /// <returns></returns>
        [OpenApiIgnore]
        [HttpGet("PushOnChange")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        [Description("Returns the PushOnChange Behaviour.\ntrue: an update of the stream is triggered after a value is written\nfalse: no additional update of the stream is triggered after a value is written")]
        public virtual IActionResult GetPushOnChange()
        {
            // Virtual like the setter. The read-back value comes from DoGetPushOnChange rather
            // than directly from the broker property.
            Log.LogDebug("ControlController: GetPushOnChange ");
            return DoGetPushOnChange();
        }

        #endregion ControlWebsocket

        #region HelperMethods
        /// <summary>
        /// Maps a broker model read to a response with three outcomes: success with a model gives
        /// 200 with the model wrapped in RestResponseObject, success with a null model gives a
        /// logged 500, and failure goes to ReturnConnectionOrOperationError.
        /// </summary>
        protected IActionResult ReturnValue(bool success, ControlModel model)
        {
            // The success flag is checked before the model, so a failed call never produces a 500,
            // even when its model is null.
            if (success == true)
            {
                if (model != null)
                {
                    var _returnValue = new RestResponseObject<ControlModel>(model);
                    return Ok(_returnValue);
                }
                else
                {
                    // A null model after a successful call points to the backend, not the device,
                    // which is why it is logged as an error and answered with a 500 that has no
                    // body.
                    Log.LogError("ControlController.ReturnValue: invalid model passed.");
                    return StatusCode(500);
                }
            }
            else
            {
                // Leaves the choice between the connection and operation error statuses to the
                // shared helper.
                return ReturnConnectionOrOperationError();
            }
        }

        /// <summary>
        /// Typed overload for ControlMode results. The slave check comes before the result check,
        /// so a slave device gets 400 even when the device read succeeded. Because the result is
        /// computed at the call site, the broker has already been queried by the time this runs.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool, ControlMode)? result, bool checkForSlave = false)
        {
            // The && short-circuits, so IsSlave is called only when the caller asked for the slave
            // check. Reads that pass no flag never pay for that query.
            if (checkForSlave == true && IsSlave() == true)
            {
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            // A null result covers a missing broker, and a false first item covers a failed device
            // operation. Both go to the same error helper, and the value in the second item is
            // ignored.
            if (result != null && result.Value.Item1)
            {
                // The enum is wrapped so that the JSON body has the same RestResponseObject shape
                // as the float and bool reads.
                var _returnValue = new RestResponseObject<ControlMode>(result.Value.Item2);
                return Ok(_returnValue);
            }
            else
            {
                // The shared error helper picks the status. The endpoints document 502 for a
                // failed operation and 504 for no connection.
                return ReturnConnectionOrOperationError();
            }
        }
        /// <summary>
        /// Same checks and order as the ControlMode overload; only the wrapped type differs. An
        /// endpoint with another enum result type needs a matching overload like these, unless one
        /// already fits.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool, ReferenceValueOrigin)? result, bool checkForSlave = false)
        {
            if (checkForSlave == true && IsSlave() == true)
            {
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            // Null and an unsuccessful flag are treated alike, as in the other typed overloads.
            if (result != null && result.Value.Item1)
            {
                var _returnValue = new RestResponseObject<ReferenceValueOrigin>(result.Value.Item2);
                return Ok(_returnValue);
            }
            else
            {
                return ReturnConnectionOrOperationError();
            }
        }
        /// <summary>
        /// ControllerStatus variant with the same slave-first order and the same null handling.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool, ControllerStatus)? result, bool checkForSlave = false)
        {
            if (checkForSlave == true && IsSlave() == true)
            {
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result != null && result.Value.Item1)
            {
                // Wraps the status value for the 200 response.
                var _returnValue = new RestResponseObject<ControllerStatus>(result.Value.Item2);
                return Ok(_returnValue);
            }
            else
            {
                return ReturnConnectionOrOperationError();
            }
        }
        /// <summary>
        /// EutControlMode variant, used by the EUT control mode read.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool, EutControlMode)? result, bool checkForSlave = false)
        {
            if (checkForSlave == true && IsSlave() == true)
            {
                return BadRequest(SlaveAccessForbiddenMsg);
            }
            if (result != null && result.Value.Item1)
            {
                // Wraps the EUT mode in RestResponseObject<EutControlMode>.
                var _returnValue = new RestResponseObject<EutControlMode>(result.Value.Item2);
                return Ok(_returnValue);
            }
            else
            {
                return ReturnConnectionOrOperationError();
            }
        }

        /// <summary>
        /// indicates a delegate  to a single value setter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected delegate bool AssignControlModeValueDelegate(ControlModel.ControlMode value);

        /// <summary>
        /// assigns a value to the corresponding G5 value and returns a recommendable http status code.
        /// </summary>
        /// <param name="assignMethod"></param>
        /// <param name="valueToAssign"></param>
        /// <param name="checkForSlave"></param>
        /// <returns></returns>
        protected IActionResult AssignValueAndReturn(AssignControlModeValueDelegate assignMethod, ControlModel.ControlMode valueToAssign, bool checkForSlave = false)
        {
            // The connection is checked first. Without it the answer is 504 with
            // NoTopConConnectionMsg before any other check, so even a slave device sees 504 while
            // disconnected.
            if (IsConnected() == true)
            {
                // The slave rejection comes before the local-control check, so a slave device
                // under remote control gets 400, not 403.
                if (checkForSlave == true && IsSlave() == true)
                {
                    return BadRequest(SlaveAccessForbiddenMsg);
                }

                // Writes happen only while the device is locally controlled. Otherwise the answer
                // is 403 with RemoteControlledMsg and the setter is never invoked.
                if (TopConDeviceIsLocalControlled() == true)
                {
                    // The setter reports success as a bool. An exception thrown by it is not
                    // caught in this method.
                    var success = assignMethod(valueToAssign);
                    if (success == true)
                    {
                        // A push happens only after a successful write and only when the broker's
                        // PushOnChange is set. The result of PerformPushOnChange is ignored, so
                        // the client gets 200 even if the push failed.
                        if (_valueBroker.PushOnChange == true)
                        {
                            PerformPushOnChange();
                        }
                        return Ok();
                    }
                    else
                    {
                        // A setter that returns false gives 502 with AssignFailedMsg. Traced
                        // through: connected, not a slave, locally controlled, and the setter
                        // returns false gives 502.
                        return StatusCode(502, AssignFailedMsg);
                    }
                }
                else
                {
                    // 403 signals that the device is controlled from elsewhere, not that the
                    // request was malformed.
                    return StatusCode(403, RemoteControlledMsg);
                }
            }
            else
            {
                // The no-connection branch is checked first, so it wins over all other outcomes.
                return StatusCode(504, NoTopConConnectionMsg);
            }
        }

        /// <summary>
        /// indicates a delegate  to a single value setter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected delegate bool AssignResistanceControlModeValueDelegate(ControlModel.EutControlMode value);

        /// <summary>
        /// assigns a value to the corresponding G5 value and returns a recommendable http status code.
        /// </summary>
        /// <param name="assignMethod"></param>
        /// <param name="valueToAssign"></param>
        /// <param name="checkForSlave"></param>
        /// <returns></returns>
        protected IActionResult AssignValueAndReturn(AssignResistanceControlModeValueDelegate assignMethod, ControlModel.EutControlMode valueToAssign, bool checkForSlave = false)
        {
            // Same sequence and statuses as the ControlModel overload; only the delegate type
            // differs, so EUT control mode setters use the same guard order.
            if (IsConnected() == true)
            {
                if (checkForSlave == true && IsSlave() == true)
                {
                    return BadRequest(SlaveAccessForbiddenMsg);
                }

                // Local control is required here as well, and the 403 branch skips the setter.
                if (TopConDeviceIsLocalControlled() == true)
                {
                    var success = assignMethod(valueToAssign);
                    if (success == true)
                    {
                        // Pushes only when the broker's PushOnChange is set, and the push result
                        // is ignored as in the other overload.
                        if (_valueBroker.PushOnChange == true)
                        {
                            PerformPushOnChange();
                        }
                        return Ok();
                    }
                    else
                    {
                        // A failed EUT write gives the same 502 and message as a failed
                        // ControlMode write.
                        return StatusCode(502, AssignFailedMsg);
                    }
                }
                else
                {
                    return StatusCode(403, RemoteControlledMsg);
                }
            }
            else
            {
                return StatusCode(504, NoTopConConnectionMsg);
            }
        }

        #region IIxmetoControllerBase Implementation
        /// <summary>
        /// update the data model values (if needed) and distribute the values via socket stream
        /// </summary>
        /// <returns></returns>
        protected override bool PerformPushOnChange()
        {
            // Starts false, so only a run that reaches the end of the try block reports success.
            bool updateSuccess = false;
            try
            {
                // With the update stream off there is nothing to refresh, and the method still
                // reports success.
                if (_valueBroker.IsUpdateActive() == true)
                {
                    Log.LogInfo($"{ControllerName} - PerformPushOnChange");
                    // Refreshes the broker's values only while the stream is active. The info log
                    // line names the controller through ControllerName.
                    _valueBroker.UpdateValues();
                }
                // Reached both after an update and when the stream is inactive, so true means only
                // that no exception occurred, not that values were pushed.
                updateSuccess = true;
            }
            catch (Exception ex)
            {
                // Any exception is logged at fatal level and swallowed, leaving the result false.
                // The assign helpers in this class do not look at that result.
                Log.LogFatal($"PerformPushOnChange :{ex}");
            }

            return updateSuccess;
        }
        #endregion IIxmetoControllerBase Implementation

        #endregion HelperMethods
    } // end class ControlController
} // end namespace
