using System.ComponentModel;
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using NSwag.Annotations;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Logging.Core;
using Ixmeto.Common.Task;
using Ixmeto.Common.Utilities;
using Ixmeto.G5.Api;
using Ixmeto.G5.Api.Constants;
using Ixmeto.G5.IncidentResources;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Helper;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// Controller for unit test requests on the periodic tasks
    /// </summary>
    [OpenApiIgnore]
    public class UnitTestController : IxmetoControllerBase
    {
        /// <summary>
        /// The settings from the web application
        /// </summary>
        private IWebApiSettings WebApiSettings { get; }
        
        /// <summary>
        /// Settings classes that should be announced periodically
        /// </summary>
        private IPeriodicSettingsAnnouncer HmiSettingsAnnouncer { get; }
        
        /// <summary>
        /// Monitors the network status
        /// </summary>
        private INetworkMonitoring NetworkMonitor { get; }
        
        /// <summary>
        /// Monitors the CPU status
        /// </summary>
        private ICpuTempMonitoring CpuMonitoring { get; }

        /// <summary>
        /// Construktor setting the members with the passed values.
        /// </summary>
        /// <param name="connMgr">Reference to the target connection manager.</param>
        /// <param name="sysValueBroker">A System value broker which abstracts the reading and writing of system values.</param>
        /// <param name="valBroker">A value broker which abstracts the reading and writing of settings values.</param>
        /// <param name="settings">Web API settings, needed to check that the deviceuuid is set and updated.</param>
        /// <param name="announcer">Settings classes that need be announced to the device periodically</param>
        /// <param name="networkMonitoring">Monitors the network interface and announces changes</param>
        /// <param name="cpuMonitoring">Monitors the CPU status and announces all current states as well as changes</param>
        public UnitTestController(ITargetConnectionManager connMgr, ISystemValueBroker sysValueBroker, ISettingsValueBroker valBroker, IWebApiSettings settings, IPeriodicSettingsAnnouncer announcer, INetworkMonitoring networkMonitoring, ICpuTempMonitoring cpuMonitoring) : base(connMgr, sysValueBroker, valBroker)
        {
            // All dependencies are stored as given without null checks; the status endpoints above
            // rely on that when they guard with null-conditionals.
            WebApiSettings = settings;
            HmiSettingsAnnouncer = announcer;
            NetworkMonitor = networkMonitoring;
            // ControllerName is set to the class name so the base class can identify this
            // controller, for example in logs.
            ControllerName = nameof(UnitTestController);
            CpuMonitoring = cpuMonitoring;
        }

        #region PeriodicTasks

        /// <summary>
        /// Returns wether the HmiSettingsAnnouncerTask is running or not
        /// </summary>
        [Description("Returns wether the HmiSettingsAnnouncerTask is running or not")]
        [HttpGet("SettingsAnnouncer/Running")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error" )]
        [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult IsSettingsAnnouncerRunning()
        {
            // The null-conditional makes result a nullable bool, so a missing announcer passes
            // null to ReturnValue instead of throwing here.
            var result = HmiSettingsAnnouncer?.IsTaskActive();
            return ReturnValue(result);
        }
        
        /// <summary>
        /// Returns wether the HmiSettingsAnnouncerTask is actively setting its values to the G5 device.
        /// </summary>
        [Description("Returns wether the HmiSettingsAnnouncerTask is actively setting its values to the G5 device.")]
        [HttpGet("SettingsAnnouncer/Active")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error" )]
        [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult IsSettingsAnnouncerActive()
        {
            // AnnouncingActive differs from IsTaskActive: the task can be running while not
            // currently writing values to the device, so both are reported separately.
            var result = HmiSettingsAnnouncer?.AnnouncingActive;
            return ReturnValue(result);
        }
        
        /// <summary>
        /// Returns wether the NetworkMonitoring is running or not
        /// </summary>
        [Description("Returns wether the HmiSettingsAnnouncerTask is running or not")]
        [HttpGet("NetworkMonitoring/Running")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error" )]
        [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult IsNetworkMonitoringRunning()
        {
            // Like the announcer check, a null NetworkMonitor yields a null result rather than an
            // exception; how ReturnValue answers null decides the response.
            var result = NetworkMonitor?.IsTaskActive();
            return ReturnValue(result);
        }        
        /// <summary>
        /// Returns wether the CpuMonitoring is running or not
        /// </summary>
        [Description("Returns wether the CpuMonitoring is running or not")]
        [HttpGet("CpuMonitoring/Running")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<bool>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error" )]
        [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ActionResult), Description = "Error in the backend.")]
        public IActionResult IsCpuMonitoringRunning()
        {
            // Unlike the other endpoints there is no null-conditional here, so a null
            // CpuMonitoring throws instead of passing null to ReturnValue.
            var running = CpuMonitoring.IsTaskActive();
            return ReturnValue(running);
        }
        #endregion

        /// <summary>
        /// Returning false opts this controller out of push-on-change behaviour of the base class;
        /// these endpoints only answer status queries.
        /// </summary>
        protected override bool PerformPushOnChange()
        {
            return false;
        }
    }
}
