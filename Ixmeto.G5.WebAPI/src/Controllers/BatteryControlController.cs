/*
 * Serves two read-only HTTP GET endpoints under api/BatteryControl that return the charge counter
 * and energy counter values from a battery value broker. The constructor passes the connection
 * manager and both brokers to the base class, sets the controller name and a "BatteryControl"
 * logger, and also keeps the battery broker for its own calls. Each endpoint logs the request,
 * then passes the broker's value to the inherited ReturnValueIfConnected, which builds the action
 * result. The Swagger attributes list OK, GatewayTimeout, BadGateway and BadRequest as the
 * documented responses.
 */
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public class BatteryControlController : IxmetoControllerBase
    {
        /// <summary>
        /// Held here as well as in the base class so the endpoints can call battery-specific
        /// getters that the base class does not know about.
        /// </summary>
        IBatteryControlValueBroker _batValueBroker;

        [Description("Interface to control battery simulation use cases with the G5 device.")]
        public BatteryControlController(ISystemValueBroker systemValueBroker, IBatteryControlValueBroker batValueBroker, ITargetConnectionManager connMgr) : base(connMgr, systemValueBroker, batValueBroker)
        {
            ControllerName = "BatteryControlController";
            Log = new Ixmeto.Common.Logging.LoggingProvider().GetLogger("BatteryControl");
            _batValueBroker = batValueBroker;

            Log.LogDebug("BatteryControlController.ctor");
        }

        /// <summary>
        /// Get the actual charge counter value
        /// </summary>
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(Helper.RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Get the actual charge counter value")]
        [HttpGet("ChargeCounter")]
        public IActionResult GetChargeCounter()
        {
            Log.LogInfo("GetChargeCounter : ");
            // With a null broker, the null-conditional call gives null instead of throwing, and
            // that null is what ReturnValueIfConnected receives.
            return ReturnValueIfConnected(_batValueBroker?.GetChargeCounter(), true);
        }

        /// <summary>
        /// Get the actual energy counter value
        /// </summary>
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(Helper.RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(System.Net.HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, typeof(IActionResult), Description = "G5 device is configured as slave.")]
        [Description("Get the actual energy counter value")]
        [HttpGet("EnergyCounter")]
        public IActionResult GetEnergyCounter()
        {
            Log.LogInfo("GetEnergyCounter : ");
            // Same pattern as GetChargeCounter, reading the energy counter instead.
            return ReturnValueIfConnected(_batValueBroker?.GetEnergyCounter(), true);
        }

        /// <summary>
        /// Overrides the base hook with a constant true for this controller, with no condition.
        /// </summary>
        protected override bool PerformPushOnChange()
        {
            return true;
        }
    }
}
