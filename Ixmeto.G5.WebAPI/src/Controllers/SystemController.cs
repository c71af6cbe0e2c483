/*
 * Serves the G5 device's status over HTTP: connection settings, error and warning flags,
 * incidents, device role and name, system and safety states, license checks, active-interface
 * details, firmware update state and CPU temperature, plus obsolete switches for the WebSocket
 * value stream. Most actions write a debug line, ask the injected system value broker, connection
 * manager or settings for a value, and pass it to a ReturnValue or ReturnValueIfConnected helper.
 * That helper either wraps the value in a RestResponseObject with 200 or turns it into an error
 * status. The typed helpers near the end of the class cover payload types that need their own
 * overload. The active-interface actions first call IsActiveInterfaceSupported and then
 * IsConnected to choose between the value, 501 and 504. The broker, settings and logger are set in
 * the constructor and read by the actions, and PerformPushOnChange is the hook the base class
 * calls to push an extra stream update.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core;
using Ixmeto.G5.WebAPI.Core.Enums;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using static Ixmeto.G5.WebAPI.Core.Models.SystemModel;
using Ixmeto.G5.WebAPI.Helper;
using DeviceRole = Ixmeto.G5.WebAPI.Core.Models.SystemModel.DeviceRole;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// Read-only status endpoints for the G5 device under api/System, plus the legacy
    /// value-streaming switches. Most handlers ask the system value broker for a value and wrap it
    /// in a RestResponseObject, or map a failed read to a connection or operation error.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public class SystemController : IxmetoControllerBase
    {
        /// <summary>
        /// Injected settings, which the code here treats as possibly null. IsRcu, IsTopConSimulated
        /// and GetHmiModuleType each test for null before reading ModuleType or UseSimValues, so
        /// missing settings give false or 500 rather than an exception. There is no setter, so the
        /// value is fixed once the constructor has run.
        /// </summary>
        private IWebApiSettings WebApiSettings { get; }

        /// <summary>
        /// This field is readonly and assigned once in the constructor. Some actions reach the
        /// broker through ?. and others call it directly. With a null broker, the first kind passes
        /// null on to a helper, while the second kind throws, except inside
        /// IsActiveInterfaceSupported, where the exception is caught.
        /// </summary>
        private readonly ISystemValueBroker _valueBroker;

        /// <summary>
        /// Dependencies come from dependency injection. The base constructor receives the
        /// connection manager and the broker before this body runs, and the actions later read the
        /// connection state through the ConnectionManager member and IsConnected.
        /// </summary>
        [System.ComponentModel.Description("Handles various task related to the system, like errors, connection etc.")]
        public SystemController(IWebApiSettings settings, ISystemValueBroker valueBroker, ITargetConnectionManager connMgr)
            : base(connMgr, valueBroker, valueBroker)
        {
            // ControllerName is put in front of the log lines and warnings written by the shared
            // ReturnValue helpers. Keep it in step with the class name so the logs stay
            // searchable.
            ControllerName = "SystemController";
            // ASP.NET Core creates a controller instance per request by default. So this logger,
            // and the ctor info line written below, are created and logged once for every request
            // to any route of this controller.
            Log = new LoggingProvider().GetLogger("System");
            // The same broker is also handed to the base class twice. This field is the typed
            // handle that the system-specific reads go through.
            _valueBroker = valueBroker;
            // Settings are stored exactly as injected, with no null check here. The null handling
            // happens in each reader instead.
            this.WebApiSettings = settings;
            Log.LogInfo("ctor");
        }


        #region Connection


        [System.ComponentModel.Description("Ip address of the G5 device to connect the RCU.\n" +
                                           "Note: this endpoint is only valid for RCU modules.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.MethodNotAllowed, typeof(IActionResult), Description = "Only valid for RCU modules.")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("ConnectionSettings/G5TargetIpAddress")]
        public IActionResult GetG5IpAddress()
        {
            // The debug labels end in a colon with nothing after it. They only mark that the
            // action was entered, and the value read is not logged.
            Log.LogDebug("GetG5IpAddress :");
            // The G5 target address only means something on an RCU module, which reaches the
            // device over the network. Every other module type gets 405 before the connection
            // manager is asked at all.
            if (!this.IsRcu())
            {
                // The refusal is written at fatal level, so each call from a non-RCU client leaves
                // a fatal entry before the 405 is returned with a plain text body.
                Log.LogFatal($"GetG5IpAddress method not allowed.");
                return StatusCode(405, "Method only valid for RCU modules.");
            }

            // The address comes from the connection manager, not from the value broker. So this
            // read does not depend on the broker being present.
            var result = this.ConnectionManager
                             .GetG5TargetIpAddress();
            // The false argument is passed as the slave-check flag, following the checkForSlave
            // pattern of the ReturnValue helpers further down. ReturnValue is used here rather
            // than ReturnValueIfConnected.
            return ReturnValue(result, false);
        }

        [System.ComponentModel.Description("Port number of the G5 device to connect the RCU.\n" +
                                           "Note: this endpoint is only valid for RCU modules.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.MethodNotAllowed, typeof(IActionResult), Description = "Only valid for RCU modules.")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation failed.")]
        [HttpGet("ConnectionSettings/G5TargetPortNumber")]
        public IActionResult GetG5PortNumber()
        {
            Log.LogDebug("GetG5PortNumber :");
            // This is the same RCU-only gate as the address read. A non-RCU module gets 405
            // instead of a port number.
            if (!this.IsRcu())
            {
                Log.LogFatal($"GetG5PortNumber method not allowed.");
                return StatusCode(405, "Method only valid for RCU modules.");
            }

            // Like the address, the port is taken from the connection manager and not from the
            // broker.
            var portData = this.ConnectionManager
                                .GetG5TargetPortNumber();
            // This uses the same ReturnValue call with the slave check off as the address read, so
            // both RCU settings are reported the same way.
            return ReturnValue(portData, false);
        }


        [System.ComponentModel.Description("Returns whether the HMI is connected to the G5 device")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("ConnectedToG5Device")]
        public IActionResult IsConnectedToTopConDevice()
        {
            Log.LogDebug("IsConnectedToTopConDevice :");
            // This answers straight from the connection manager and never goes through
            // ReturnValueIfConnected. It always gives 200 with true or false, even when there is
            // no connection.
            return Ok(new RestResponseObject<bool>(this.ConnectionManager.IsConnectedToTopConDevice()));
        }
        #endregion

        #region System
        [System.ComponentModel.Description("Returns whether the G5 device has errors")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("G5DeviceHasErrors")]
        public IActionResult HasTopConErrors()
        {
            Log.LogDebug("HasTopConErrors :");
            // The null-conditional passes null on when the broker is missing. The base ReturnValue
            // overload then decides the status. The false argument turns off the slave check, so
            // slave devices may read this too.
            return this.ReturnValueIfConnected(this._valueBroker?.GetErrorStatus(), false);
        }

        [System.ComponentModel.Description("Returns whether the G5 device has warnings")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("G5DeviceHasWarnings")]
        public IActionResult HasTopConWarnings()
        {
            Log.LogDebug($"HasTopConWarnings : ");
            // Warnings and errors are separate broker reads. A client that needs both makes two
            // requests, and the two flags may come from different moments.
            return this.ReturnValueIfConnected(this._valueBroker?.GetWarningStatus(), false);
        }

        [System.ComponentModel.Description("Returns a list of pending incident items of the G5 device")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<IncidentList>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("Incidents")]
        public IActionResult GetIncidents()
        {
            // The incidents are serialised to JSON only so the whole list can be written to the
            // debug log. This runs on every request, whatever the log level, so large lists cost
            // time here.
            var incidents = this._valueBroker.ReadIncidents();
            var msg       = Newtonsoft.Json.JsonConvert.SerializeObject(incidents);
            Log.LogDebug("GetIncidents :" + msg);
            // The IncidentList overload below gives 500 when the list is null. It gives a
            // connection or operation error when the list is there but the device is not
            // connected.
            return ReturnValueIfConnected(incidents);
        }

        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns an example of a list of incident items. Use this only for testing purposes.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<IncidentList>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("IncidentsExample")]
        public IActionResult GetIncidentsExample()
        {
            // ReadIncidentsExample is called without ?., so a missing broker throws before any
            // status is chosen. The example list still goes through the IncidentList overload, so
            // without a device link even the test data comes back as a connection or operation
            // error.
            var incidents = this._valueBroker.ReadIncidentsExample();
            var msg       = Newtonsoft.Json.JsonConvert.SerializeObject(incidents);
            Log.LogDebug("GetIncidents :" + msg);
            // The debug line reuses the "GetIncidents" label, so example data and real incidents
            // show up the same in the log.
            return ReturnValueIfConnected(incidents);
        }

        [System.ComponentModel.Description("Returns whether the G5 device is in Voltage ON state or not.")]
        [ProducesResponseType(typeof(RestResponseObject<bool>), 200)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("G5DeviceVoltageOn")]
        public IActionResult IsTopConVoltageOn()
        {
            Log.LogDebug("IsTopConVoltageOn :");
            // As with the error flag, a null broker becomes a null argument and not an exception.
            // No local fallback value is supplied, so the helper alone decides what a null or
            // failed read returns.
            return this.ReturnValueIfConnected(this._valueBroker?.GetVoltageOnStatus(), false);
        }


        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns whether the G5 device is simulated or really connected.")]
        [ProducesResponseType(typeof(RestResponseObject<bool>), 200)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [HttpGet("TopConSimulation")]
        public IActionResult IsTopConSimulated()
        {
            Log.LogDebug("IsTopConSimulated :");
            // The first item says whether settings are there at all. The second is UseSimValues,
            // and it is false whenever the settings are missing. For example, with no settings the
            // result is (false, false). With settings and simulation on it is (true, true).
            return ReturnValue(new ValueTuple<bool, bool>(this.WebApiSettings != null, this.WebApiSettings != null && this.WebApiSettings.UseSimValues), false);
        }

        [System.ComponentModel.Description("Returns whether the G5 device is configured as master or slave.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<DeviceRole>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("G5DeviceRole")]
        public IActionResult GetTopConDeviceRole()
        {
            Log.LogDebug("GetTopConDeviceRole : ");
            // No false argument is passed here, so the checkForSlave default of the tuple overload
            // below applies. That overload takes no slave flag, so the slave check never runs for
            // this read.
            return this.ReturnValueIfConnected(this._valueBroker?.GetTopConDeviceRole());
        }

        [System.ComponentModel.Description("Returns the user defined name of the G5 device.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<DeviceRole>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("G5DeviceName")]
        public IActionResult GetTopConDeviceName()
        {
            Log.LogDebug("GetTopConDeviceName : ");
            // The name is read through ?. with the slave check switched off. As with the other
            // flag reads, a missing broker becomes a null argument for the helper.
            return this.ReturnValueIfConnected(this._valueBroker?.GetTopConDeviceName(), false);
        }

        //obsolete
        [System.Obsolete("use HmiModuleType instead")]
        [System.ComponentModel.Description("Deprecated: use /HmiModuleType")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<HmiWebApiSettings.HmiModuleType>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("ModuleType")]
        public IActionResult GetModuleType()
        {
            Log.LogDebug("GetModuleType : ");
            // The old route stays up and marks itself deprecated with a header. The body stays the
            // same as /HmiModuleType, so old clients keep working.
            Response.Headers.Add("Deprecation", "true");
            // The Deprecation header is added before the call, so it is also on the 500 that
            // GetHmiModuleType returns when settings are missing, not only on a successful reply.
            return GetHmiModuleType();
        }

        [System.ComponentModel.Description("Returns configured ModuleType (HMI, RCU.i, RCU, Industrial)")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<HmiWebApiSettings.HmiModuleType>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("HmiModuleType")]
        public IActionResult GetHmiModuleType()
        {
            Log.LogDebug("GetHmiModuleType : ");
            // ModuleType is read through a null-conditional, so missing settings give null here.
            // That null becomes a 500 and not a connection error.
            var typeValue = this.WebApiSettings?.ModuleType;
            // A non-null value here is a real module type. The overload it goes to repeats the
            // null check, so the response path does not depend on this test alone.
            if (typeValue != null)
            {
                // checkForSlave stays false by default, so the module type is reported even when
                // the device is a slave.
                return this.ReturnValue(typeValue);
            }

            // This is reached when the ?. read yields null. The status code is returned with an
            // empty body and no log line.
            return StatusCode(500);
        }

        [System.ComponentModel.Description("Returns wether its an Industrial or Performance device")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<G5ProductTypeEnum>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("G5ProductType")]
        public IActionResult GetG5ProductType()
        {
            Log.LogDebug("GetG5ProductType : ");
            // The tuple only counts when Success is true. A null or failed read falls back to
            // ReturnConnectionOrOperationError, so the caller gets a 504 or 502 depending on the
            // connection.
            return this.ReturnValueIfConnected(this._valueBroker?.GetTopConProductType());
        }

        [System.ComponentModel.Description("Returns the actual system state of the G5 device.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<G5SystemState>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("G5SystemState")]
        public IActionResult GetTopConSystemState()
        {
            Log.LogDebug("GetTopConSystemState : ");
            // A null broker yields a null tuple. The nullable-tuple overloads for system state
            // further down map both that case and a failed read to a connection or operation
            // error, and do not give 500.
            return this.ReturnValueIfConnected(this._valueBroker?.GetTopConSystemState());
        }

        [System.ComponentModel.Description("Indicates if the device output voltage is higher than 'residual voltage level'.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<ResidualVoltageState>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("Safety/ResidualVoltageState")]
        public IActionResult GetResidualVoltageState()
        {
            Log.LogDebug("GetResidualVoltageState : ");
            // The residual voltage state follows the same tuple rule as the system state. Only a
            // non-null result whose success flag is true reaches the client as 200.
            return this.ReturnValueIfConnected(this._valueBroker?.GetResidualVoltageState());

        }

        [System.ComponentModel.Description("Discharge dc output and DAB load at voltage off.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("Safety/ResidualVoltageLevel")]
        public IActionResult GetResidualVoltageLevel()
        {
            Log.LogDebug("GetResidualVoltageLevel : ");
            // The level read passes false for the slave check, so a slave-configured device still
            // reports its residual voltage level.
            return this.ReturnValueIfConnected(this._valueBroker?.GetResidualVoltageLevel(), false);
        }

        [System.ComponentModel.Description("Discharge dc output and DAB load at voltage off.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("Safety/DischargeOutputAtVoltageOffEnabled")]
        public IActionResult IsDischargeOutputAtVoltageOffEnabled()
        {
            Log.LogDebug("IsDischargeOutputAtVoltageOffEnabled : ");
            // This read is treated like the other boolean safety reads: it goes through ?. and the
            // slave check is off.
            return this.ReturnValueIfConnected(this._valueBroker?.IsDischargeOutputAtVoltageOffEnabled(), false);
        }

        [System.ComponentModel.Description("Indicates if the measurement of the output voltage is active.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("OutputMeasurement/MeasurementActive")]
        public IActionResult IsOutputMeasurementActive()
        {
            Log.LogDebug("IsOutputMeasurementActive ");
            // The measurement flags go through the same ReturnValueIfConnected path as the safety
            // flags, with a null broker handed on as null.
            return this.ReturnValueIfConnected(this._valueBroker?.IsOutputMeasurementActive(), false);
        }


        [System.ComponentModel.Description("Indicates if the measurement of the output voltage is enabled at voltage off.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("OutputMeasurement/MeasurementAtVoltageOffEnabled")]
        public IActionResult IsMeasurementAtVoltageOffEnabled()
        {
            // The logged label IsOutputMeasurementEnabled differs from the action name
            // IsMeasurementAtVoltageOffEnabled, so search the log for the label.
            Log.LogDebug("IsOutputMeasurementEnabled ");
            return this.ReturnValueIfConnected(this._valueBroker?.IsMeasurementAtVoltageOffEnabled(), false);
        }


        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns wether the top con device is remote controlled (e.g. by G5.Control) or local via the HMI.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("LocalControlled")]
        public IActionResult IsLocalControlled()
        {
            Log.LogDebug("IsLocalControlled : ");
            // This read is hidden from the API description by OpenApiIgnore but is still routed.
            // It uses the same connection-gated helper as the visible flags.
            return this.ReturnValueIfConnected(this._valueBroker?.IsLocalControlled(), false);
        }


        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns whether a HMI firmware update is active / ongoing.")]
        [ProducesResponseType(typeof(RestResponseObject<bool>), 200)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [HttpGet("HmiFwUpdate/InProgress")]
        public IActionResult IsFwUpdateInProgress()
        {
            Log.LogDebug("IsFwUpdateInProgress :");
            // Unlike most reads here, this one skips the connection check. That lets the update
            // state still be reported while the device link is down.
            return ReturnValue(this._valueBroker?.IsFwUpdateOngoing(), false);
        }


        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns the progress in percent of an ongoing fw update.")]
        [ProducesResponseType(typeof(RestResponseObject<int>), 200)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [HttpGet("HmiFwUpdate/Progress")]
        public IActionResult GetFwUpdateProgress()
        {
            Log.LogDebug("GetFwUpdateProgress :");
            // Progress goes through ReturnValueIfConnected, while the InProgress flag goes through
            // ReturnValue. So the two HmiFwUpdate reads use different helpers and can answer
            // differently when the device link is down.
            return this.ReturnValueIfConnected(this._valueBroker?.GetFwUpdateProgress(), false);
        }


        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns detail infos of an ongoing fw update.")]
        [ProducesResponseType(typeof(RestResponseObject<string>), 200)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [HttpGet("HmiFwUpdate/Info")]
        public IActionResult GetFwUpdateInfo()
        {
            Log.LogDebug("GetFwUpdateInfo :");
            // The update info string uses the connection-gated helper, like the progress value.
            return this.ReturnValueIfConnected(this._valueBroker?.GetFwUpdateInfo(), false);
        }


        [System.ComponentModel.Description("Returns whether the TFE license on the device is valid or not.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/TfeLicenseValid")]
        public IActionResult IsTfeOptionValid()
        {
            Log.LogDebug("IsTfeLicenseValid :");
            // The license reads call the broker with no null-conditional, unlike the reads above.
            // A missing broker throws here instead of giving an error status.
            return this.ReturnValueIfConnected(this._valueBroker.IsTfeOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the AAP license on the device is valid or not.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/AapLicenseValid")]
        public IActionResult IsAapOptionValid()
        {
            Log.LogDebug("IsAapOptionValid :");
            // Each license action is the same pattern: a direct broker call, then
            // ReturnValueIfConnected with the slave check off. Only the broker method and the
            // route differ.
            return this.ReturnValueIfConnected(this._valueBroker.IsAapOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the base license (to enable the output) is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/BaseLicenseValid")]
        public IActionResult IsBaseOptionValid()
        {
            // The logged label IsBaseLicenseValid differs from the broker method
            // IsBaseOptionValid, which matters when matching log lines to calls.
            Log.LogDebug("IsBaseLicenseValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsBaseOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the SASControl license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/SasLicenseValid")]
        public IActionResult IsSasOptionValid()
        {
            Log.LogDebug("IsSasOptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsSasOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the EterCat license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/EtherCatLicenseValid")]
        public IActionResult IsEtherCatOptionValid()
        {
            Log.LogDebug("IsEtherCatOptionValid :");
            // The route and the broker method spell EtherCat the same way. Only the human-readable
            // description differs.
            return this.ReturnValueIfConnected(this._valueBroker.IsEtherCatOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the FuncGen Sweep license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/SweepLicenseValid")]
        public IActionResult IsSweepOptionValid()
        {
            Log.LogDebug("IsSweepOptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsSweepOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the Q1 license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/Q1LicenseValid")]
        public IActionResult IsQ1OptionValid()
        {
            Log.LogDebug("IsQ1OptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsQ1OptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the Q4 license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/Q4LicenseValid")]
        public IActionResult IsQ4OptionValid()
        {
            Log.LogDebug("IsQ4OptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsQ4OptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the Q+ license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/QPlusLicenseValid")]
        public IActionResult IsQPlusOptionValid()
        {
            Log.LogDebug("IsQPlusOptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsQPlusOptionValid(), false);
        }


        [System.ComponentModel.Description("Returns whether the BatSim license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/BatSimLicenseValid")]
        public IActionResult IsBatSimOptionValid()
        {
            Log.LogDebug("IsBatSimOptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsBatSimOptionValid(), false);
        }


        [System.ComponentModel.Description("Returns whether the BatControl license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/BatControlLicenseValid")]
        public IActionResult IsBatControlOptionValid()
        {
            Log.LogDebug("IsBatControlOptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsBatControlOptionValid(), false);
        }


        [System.ComponentModel.Description("Returns whether the CapSim license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/CapSimLicenseValid")]
        public IActionResult IsCapSimOptionValid()
        {
            Log.LogDebug("IsCapSimOptionValid :");
            return this.ReturnValueIfConnected(this._valueBroker.IsCapSimOptionValid(), false);
        }


        [System.ComponentModel.Description("Returns whether the SCPI license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/SCPILicenseValid")]
        public IActionResult IsSCPILicenseValid()
        {
            Log.LogDebug("IsSCPILicenseValid :");
            // The action is named IsSCPILicenseValid but calls the broker's IsSCPIOptionValid. The
            // route uses the License spelling.
            return this.ReturnValueIfConnected(this._valueBroker.IsSCPIOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the EV Charging license is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/EVSELicenseValid")]
        public IActionResult IsEVSELicenseValid()
        {
            Log.LogDebug("IsEVSELicenseValid :");
            // The EV charging license is read through IsEVSEOptionValid and exposed under the
            // EVSELicenseValid route.
            return this.ReturnValueIfConnected(this._valueBroker.IsEVSEOptionValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the Base License Light is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/BaseLicenseLightValid")]
        public IActionResult IsBaseLicenseLightValid()
        {
            Log.LogDebug("IsBaseLicenseLightValid :");
            // Here, unlike most license reads, the broker method and the action share the same
            // License name.
            return this.ReturnValueIfConnected(this._valueBroker.IsBaseLicenseLightValid(), false);
        }

        [System.ComponentModel.Description("Returns whether the Batcontrol RT License is valid.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Licensing/BatControlRtLicenseValid")]
        public IActionResult IsBatControlRtLicenseValid()
        {
            Log.LogDebug("IsBatControlRtLicenseValid :");
            // This is the last license read. It has the same direct call and the same failure
            // behaviour on a null broker as the others.
            return this.ReturnValueIfConnected(this._valueBroker.IsBatControlRtLicenseValid(), false);
        }

        [System.ComponentModel.Description("Returns a boolean whether the Active Interface is supported by the G5 device or not.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("ActiveInterfaceSupported")]
        public IActionResult ActiveInterfaceSupported()
        {
            Log.LogDebug("ActiveInterfaceSupported :");
            // This action passes the broker's raw ActiveInterfaceSupported result to
            // ReturnValueIfConnected. The private IsActiveInterfaceSupported below makes the same
            // call but folds its Supported and Success flags into one bool.
            return this.ReturnValueIfConnected(this._valueBroker.ActiveInterfaceSupported(), false);
        }

        [System.ComponentModel.Description("Returns a boolean whether the HMI/WebAPI owns the active interface or not.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [HttpGet("ActiveInterface")]
        public IActionResult OwnsActiveInterface()
        {
            Log.LogDebug("OwnsActiveInterface :");
            // This endpoint has three results. Supported gives the ownership value. Connected but
            // not supported gives 501. Not connected gives 504. The order matters, because
            // IsActiveInterfaceSupported also returns false when there is no connection or the
            // read throws.
            if (this.IsActiveInterfaceSupported())
            {
                // The support check and the ownership read are two separate broker calls, so
                // support is read again on every request before ownership is fetched.
                return this.ReturnValueIfConnected(this._valueBroker.OwnsActiveInterface(), false);
            }
            else if (this.IsConnected())
            {
                // 501 tells the client that this device's firmware has no active interface, which
                // is different from the link being down.
                return StatusCode(501);
            }

            Log.LogWarning(ControllerName + " - OwnsActiveInterface: No connection to the G5 device.");
            // NoTopConConnectionMsg is the shared body for each 504 that the active-interface
            // actions send when both the support check and IsConnected fail.
            return StatusCode(504, NoTopConConnectionMsg);
        }

        [System.ComponentModel.Description("Returns active interface access mode configured on the G5 device.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<ActiveInterfaceAccessMode>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("ActiveInterface/AccessMode")]
        public IActionResult GetActiveInterfaceAccessMode()
        {
            Log.LogDebug("GetActiveInterfaceAccessMode :");
            // This makes the same three-way choice as OwnsActiveInterface: the mode, 501 when
            // connected but not supported, or 504 when not connected.
            if (this.IsActiveInterfaceSupported())
            {
                // No ?. is needed here. On a null broker the earlier IsActiveInterfaceSupported
                // call would catch the NullReferenceException and return false, so this line runs
                // only with a broker present.
                var result = this._valueBroker.GetActiveInterfaceAccessMode();
                // A failed access-mode read gives 500 straight away. It does not go through
                // ReturnConnectionOrOperationError.
                if (result.Success)
                {
                    // The slave check is turned off, so slaves may read the access mode.
                    return ReturnValue(result.Mode, false);
                }

                // 500 here means the device reported support but the mode read did not succeed. No
                // body is sent.
                return StatusCode(500);
            }
            else if (this.IsConnected())
            {
                // 501 is sent with no body, unlike the 504 below, which carries the connection
                // message.
                return StatusCode(501);
            }

            Log.LogWarning(ControllerName + " - GetActiveInterfaceAccessMode: No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }

        [System.ComponentModel.Description("Returns more information about the active interface")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<ActiveInterfaceInfo>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("ActiveInterface/Information")]
        public IActionResult GetActiveInterfaceInformation()
        {
            Log.LogDebug("GetActiveInterfaceInformation :");
            if (this.IsActiveInterfaceSupported())
            {
                // Because the support check above already called the broker, the broker is present
                // at this point. The null test that follows only guards the shape of the returned
                // value.
                var result = this._valueBroker?.GetActiveInterfaceInfo();
                if (result != null)
                {
                    // The Success flag decides whether the info is returned or a connection or
                    // operation error is sent.
                    return this.ReturnValueIfConnected(result.Value.Success, result.Value.Info);
                }

                return StatusCode(500);
            }
            else if (this.IsConnected())
            {
                // Same 501 meaning as in the ownership and access-mode actions: the link is up,
                // but the device does not support the active interface.
                return StatusCode(501);
            }

            Log.LogWarning(ControllerName + " - GetActiveInterfaceInformation: No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }


        [System.ComponentModel.Description("Returns information about all the connected interfaces of the G5 device")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<List<ActiveInterfaceInfo>>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("ActiveInterface/ConnectedInterfaces")]
        public IActionResult GetConnectedInterfaces()
        {
            Log.LogDebug(" GetConnectedInterfaces :");
            if (this.IsActiveInterfaceSupported())
            {
                // A null tuple means the broker itself is missing, and that gives 500. A tuple
                // whose success is false is mapped to a connection or operation error.
                var result = this._valueBroker?.GetConnectedInterfaces();
                if (result != null)
                {
                    // On success the list is wrapped as it is, so an empty list gives 200 with an
                    // empty array.
                    return ReturnValueIfConnected(result.Value.Success, result.Value.ConnectedInterfaces);
                }
                else
                {
                    return StatusCode(500);
                }
            }
            else if (this.IsConnected())
            {
                return StatusCode(501);
            }

            Log.LogWarning(ControllerName + " - GetConnectedInterfaces: No connection to the G5 device.");
            return StatusCode(504, NoTopConConnectionMsg);
        }

        /// <summary>
        /// This overload is needed because RestResponseObject is generic over the payload type.
        /// Each return type gets its own success-gated wrapper.
        /// </summary>
        protected IActionResult ReturnValueIfConnected(bool success, ActiveInterfaceInfo info)
        {
            // Only the success flag is tested. The info is wrapped even when it is null, so a
            // successful read can return 200 with a null payload.
            if (success)
            {
                var result = new RestResponseObject<ActiveInterfaceInfo>(info);
                return Ok(result);
            }

            // No retry is made. ReturnConnectionOrOperationError alone picks the status for a
            // failed read.
            return ReturnConnectionOrOperationError();
        }

        /// <summary>
        /// This overload accepts the nullable tuple straight from a ?. broker call, so callers need
        /// not unwrap it. For example, null gives the error path, (false, any type) gives the error
        /// path, and (true, t) gives 200 with t.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool Success, G5ProductTypeEnum Type)? result)
        {
            // Comparing to true with == handles both a null tuple and a failed read in one test.
            if (result?.Success == true)
            {
                // result.Value cannot throw here, because Success == true is never true for a null
                // tuple.
                var value = new RestResponseObject<G5ProductTypeEnum>(result.Value.Type);
                return Ok(value);
            }

            return ReturnConnectionOrOperationError();
        }


        /// <summary>
        /// The list overload is used by GetConnectedInterfaces. With success true, a null list
        /// would be wrapped as null, and an empty list as an empty array.
        /// </summary>
        protected IActionResult ReturnValueIfConnected(bool success, List<ActiveInterfaceInfo> list)
        {
            if (success)
            {
                var result = new RestResponseObject<List<ActiveInterfaceInfo>>(list);
                return Ok(result);
            }

            return ReturnConnectionOrOperationError();
        }

        protected IActionResult ReturnValue(HmiWebApiSettings.HmiModuleType? typeValue, bool checkForSlave = false)
        {
            // The slave check runs before the null check. With checkForSlave on, a slave gets 400
            // even when a valid value exists.
            if (checkForSlave && this.IsSlave())
            {
                // The refusal is logged at debug level and answered with 400 carrying
                // SlaveAccessForbiddenMsg. The value is not looked at at all.
                Log.LogDebug("\t " + ControllerName + " - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }

            if (typeValue != null)
            {
                // typeValue.Value unwraps the nullable enum. The log line that follows prints
                // result.Result, which is that same unwrapped value.
                var result = new RestResponseObject<HmiWebApiSettings.HmiModuleType>(typeValue.Value);
                Log.LogDebug($"\t{ControllerName} ReturnValue - return {result.Result}");
                return Ok(result);
            }

            // The interpolation {500} just writes the number 500 into the log line, to mirror the
            // status returned below it.
            Log.LogDebug($"\t{ControllerName} ReturnValue - return {500}");
            return StatusCode(500);
        }

        /// <summary>
        /// This has the same three steps as the module-type overload: optional slave refusal with
        /// 400, the value with 200, or 500 when the mode is null.
        /// </summary>
        protected IActionResult ReturnValue(ActiveInterfaceAccessMode? accessMode, bool checkForSlave = false)
        {
            if (checkForSlave && this.IsSlave())
            {
                Log.LogDebug("\t " + ControllerName + " - return Request not valid when G5 device is configured as slave.");
                return BadRequest(SlaveAccessForbiddenMsg);
            }

            if (accessMode != null)
            {
                var result = new RestResponseObject<ActiveInterfaceAccessMode>(accessMode.Value);
                Log.LogDebug($"\t{ControllerName} ReturnValue - return {result.Result}");
                return Ok(result);
            }

            Log.LogDebug($"\t{ControllerName} ReturnValue - return {500}");
            return StatusCode(500);
        }


        /// <summary>
        /// Success is checked before the model. A failed read is reported as a connection problem
        /// even when it also comes with no model. A null model after a successful read is treated
        /// as a backend fault and gives 500.
        /// </summary>
        protected IActionResult ReturnValue(bool success, SystemModel model)
        {
            // For example, (false, anything) gives the connection or operation error, (true,
            // model) gives 200, and (true, null) gives 500 after an error log line.
            if (!success)
            {
                return ReturnConnectionOrOperationError();
            }
            if (model != null)
            {
                var result = new RestResponseObject<SystemModel>(model);
                return Ok(result);
            }

            Log.LogError("SystemController.ReturnValue: invalid model passed.");
            return StatusCode(500);
        }

        /// <summary>
        /// This follows the same rule as the product-type overload: only a non-null tuple with
        /// success true yields 200 with the role.
        /// </summary>
        protected IActionResult ReturnValueIfConnected((bool success, DeviceRole  role)? result)
        {
            if (result?.success == true)
            {
                var role = new RestResponseObject<DeviceRole>(result.Value.role);
                return Ok(role);
            }

            return ReturnConnectionOrOperationError();
        }

        protected IActionResult ReturnValueIfConnected((bool success, G5SystemState state)? result)
        {
            // The null test here is written differently from the role overload, but both accept
            // the same inputs. A null tuple and success false both go to the error path.
            if (result != null && result.Value.success)
            {
                var state = new RestResponseObject<G5SystemState>(result.Value.state);
                return Ok(state);
            }

            return ReturnConnectionOrOperationError();
        }

        protected IActionResult ReturnValueIfConnected((bool success, ResidualVoltageState state)? result)
        {
            // HasValue is a third way of writing the same null test. All three tuple overloads
            // treat null and false alike.
            if (result.HasValue && result.Value.success)
            {
                var state = new RestResponseObject<ResidualVoltageState>(result.Value.state);
                return Ok(state);
            }

            return ReturnConnectionOrOperationError();
        }

        protected IActionResult ReturnValueIfConnected(IncidentList obj)
        {
            // A null list is treated as a backend fault and gives 500 no matter the connection.
            // The connection is checked only when a list exists. So a list that was filled while
            // disconnected is still refused.
            if (obj != null)
            {
                if(this.IsConnected())
                {
                    // The list is wrapped as it is, so an empty incident list gives 200 with an
                    // empty array, not an error.
                    var result = new RestResponseObject<IncidentList>(obj);
                    return Ok(result);
                }

                return this.ReturnConnectionOrOperationError();
            }

            // typeof(IncidentList) puts the full type name into the fatal log line, which marks
            // where the null came from.
            Log.LogFatal($"ReturnValue Invalid {typeof(IncidentList)} argument passed");
            return StatusCode(500);
        }


        /// <summary>
        /// This is false when no settings were injected, so RCU-only endpoints then answer 405.
        /// </summary>
        protected bool IsRcu()
        {
            // Defaulting to false means that missing settings count as a non-RCU module, so the
            // RCU-only actions answer 405.
            var result = false;
            if (this.WebApiSettings != null)
            {
                // Only the exact HmiModuleType.Rcu value counts. Every other module type value
                // gives false.
                result = this.WebApiSettings.ModuleType == HmiWebApiSettings.HmiModuleType.Rcu;
            }

            return result;
        }

        /// <summary>
        /// Every active-interface action calls this before reading anything else. Because it
        /// returns false on any exception, including a null broker, those actions fall through to
        /// IsConnected and then 501 or 504, and the request does not fail.
        /// </summary>
        private bool IsActiveInterfaceSupported()
        {
            try
            {
                // Both flags must be true, so a successful read that reports "not supported" and a
                // failed read are treated alike. Exceptions are logged and count as not supported,
                // so callers go on to their own connection check.
                var val = this._valueBroker.ActiveInterfaceSupported();
                if (val.Supported == true && val.Success == true)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Only e.Message is logged, not the stack trace. PerformPushOnChange logs the
                // whole exception.
                Log.LogError("IsActiveInterfaceSupported caught exception " + e.Message);
                return false;
            }
        }

        #endregion

        #region OBSOLETE

        [OpenApiIgnore]
        [System.ComponentModel.Description("Address to establish a socket connection to get all the values streamed.\n" +
                                           "See the 'SystemModel' for detailed description.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(SystemModel), Description = "DataModel  that will be streamed")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "No REST service for this path.")]
        [HttpGet("ws")]
        public IActionResult WebSocketDummyEndpoint()
        {
            // The ws path is served by the WebSocket middleware. This action exists only to
            // document the route, and a plain REST GET always gets a validation problem, which is
            // a 400.
            return ValidationProblem();
        }

        [OpenApiIgnore]
        [System.ComponentModel.Description("Starts or Stops the Update of values via WebSockets.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpPut("Update/Active/{activate:bool}")]
        public IActionResult StartValueUpdate([System.ComponentModel.Description("true: start update, false: stop update")] bool activate)
        {
            Log.LogDebug($"SystemController:StartValueUpdate :{activate}");
            // AssignValueAndReturn runs DoStartValueUpdate with activate. Both false arguments go
            // to the base helper unchanged.
            return AssignValueAndReturn(DoStartValueUpdate, activate, false, false);
        }

        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns whether the value update is active or not.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("Update/Active")]
        public IActionResult GetValueUpdateActive()
        {
            // IsTaskActive is called twice, once for the log and once for the reply. If the task
            // starts or stops in between, the logged value and the returned value can differ.
            Log.LogDebug($"SystemController:GetValueUpdateActive :{this._valueBroker.IsTaskActive()}");
            // The stream state is reported through ReturnValue and not ReturnValueIfConnected, so
            // it does not go through the connection-gated helpers.
            return ReturnValue(this._valueBroker.IsTaskActive());
        }

        [OpenApiIgnore]
        [System.ComponentModel.Description("sets the update interval in ms.")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpPut("Update/Interval/{intervalMs}")]
        public IActionResult SetUpdateIntervalMs([System.ComponentModel.Description("interval in ms")] int intervalMs)
        {
            Log.LogDebug($"SystemController:SetUpdateIntervalMs :{intervalMs}");
            // This action adds only the log line. Any checking of intervalMs, including zero or
            // negative values, is left to DoSetUpdateIntervalMs.
            return DoSetUpdateIntervalMs(intervalMs);
        }


        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns actual socket stream update interval [ms]")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(StatusCodes.Status500InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        [HttpGet("Update/Interval")]
        public IActionResult GetUpdateUpdateIntervalMs()
        {
            // UpdateIntervallMs is read once for the log and again for the reply. A change made
            // between the two reads would show different numbers.
            Log.LogDebug($"SystemController:GetUpdateUpdateIntervalMs :{this._valueBroker.UpdateIntervallMs}");
            return ReturnValue(this._valueBroker.UpdateIntervallMs);
        }


        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns the model that is streamed over the websocket..")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<SystemModel>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Stream is not started / running")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Update/Values")]
        public IActionResult GetModelValues()
        {
            Log.LogDebug($"SystemController:GetModelValues ");
            // The model is only meaningful while the stream task is filling it, so with no active
            // update this returns 400 and not stale values.
            if (this._valueBroker.IsUpdateActive() == true)
            {
                var result = this._valueBroker.GetModelValues();
                // The broker gives back an untyped value, and the "as" cast turns a wrong type
                // into null. ReturnValue(bool, SystemModel) then reports that as 500.
                var model  = result.Item2 as SystemModel;
                return ReturnValue(result.Item1, model);
            }

            // The message string is sent as the 400 body exactly as written.
            return BadRequest("Update stream ist not started.");
        }

        [OpenApiIgnore]
        [System.ComponentModel.Description("Defines the PushOnChange Behaviour.\n" +
                                           "true: an update of the stream is triggered after a value is written\n" +
                                           "false: no additional update of the stream is triggered after a value is written")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "Invalid argument.")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        [HttpPut("PushOnChange/{doPushOnChange:bool}")]
        public virtual IActionResult SetPushOnChange([System.ComponentModel.Description("push on change behaviour")] bool doPushOnChange)
        {
            Log.LogDebug($"SystemController:SetPushOnChange");
            // The method is virtual, so a derived controller can replace the push-on-change
            // setting. The default passes the flag straight to DoSetPushOnChange.
            return DoSetPushOnChange(doPushOnChange);
        }

        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns the PushOnChange Behaviour.\n" +
                                           "true: an update of the stream is triggered after a value is written\n" +
                                           "false: no additional update of the stream is triggered after a value is written")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.NotImplemented, typeof(IActionResult), Description = "service is not available for this controller")]
        [HttpGet("PushOnChange")]
        public virtual IActionResult GetPushOnChange()
        {
            Log.LogDebug("SystemController: GetPushOnChange ");
            // This is virtual like the setter. The default returns whatever DoGetPushOnChange
            // reports, without touching the broker here.
            return DoGetPushOnChange();
        }

        #endregion

        #region Internal information
        [OpenApiIgnore]
        [System.ComponentModel.Description("Returns the current CPU temperature")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [HttpGet("Internal/CpuTemperature")]
        public IActionResult GetCpuTemperature()
        {
            Log.LogDebug("GetHmiCpuTemperature :");
            // The broker is called without ?., so a missing broker throws. The logged label is the
            // broker method name, not the action name.
            return ReturnValue(this._valueBroker.GetHmiCpuTemperature());
        }


        #endregion

        #region IxmetoControllerBase

        /// <summary>
        /// This is called by the base class after a write when push on change is on. It triggers an
        /// extra stream update, but only when the update task is running.
        /// </summary>
        protected override bool PerformPushOnChange()
        {
            // result starts false so that an exception in the try block leaves it false.
            var result = false;
            try
            {
                if (this._valueBroker.IsUpdateActive())
                {
                    Log.LogInfo($"{ControllerName} - PerformPushOnChange");
                    // UpdateValues is called from inside the write path that triggered push on
                    // change. If it throws, the catch below logs the exception and the method
                    // returns false.
                    this._valueBroker.UpdateValues();
                }

                // A stream that is not active still counts as success, because there was nothing
                // to push. Only an exception gives false.
                result = true;
            }
            catch (Exception e)
            {
                // Concatenating the exception writes its full text, including the stack trace, at
                // fatal level. The GET prefix is part of the log label only.
                Log.LogFatal("GET PerformPushOnChange :" + e);
            }

            return result;
        }
        #endregion
    }
}
