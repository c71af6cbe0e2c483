/*
 * Serves read-only HTTP GET endpoints that fetch the G5 device's component information, the WebAPI
 * version and a serial number through the injected device-info value broker. For device info, the
 * broker returns a success flag with a model. On success, the model's component list is wrapped in
 * a RestResponseObject. On failure, the base class's connection-or-operation error result is
 * returned. The version and serial number values go straight to the base ReturnValue with false as
 * its second argument. Push-on-change is switched off for this controller.
 */
using System.ComponentModel;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Helper;

namespace Ixmeto.G5.WebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DeviceInfoController : IxmetoControllerBase
    {
        /// <summary>
        /// This is the same broker instance that is also passed to the base constructor, kept here
        /// with its device-info type so its specific getters can be called.
        /// </summary>
        private readonly IDeviceInfoValueBroker _valueBroker;

        public DeviceInfoController(IDeviceInfoValueBroker valBroker, ISystemValueBroker sysValueBroker, ITargetConnectionManager connMgr) : base(connMgr, sysValueBroker, valBroker)
        {
            ControllerName = nameof(DeviceInfoController);

            // The logger is created with the "DeviceInfo" category and assigned to the inherited
            // Log before anything logs.
            Log = new LoggingProvider().GetLogger("DeviceInfo");
            _valueBroker = valBroker;
            Log.LogInfo("ctor");
        }

        /// <response code="200">Successful operation</response>
        /// <response code="502">Operation on the G5 device failed.</response>
        /// <response code="504">Internal connection error (no connection to the CTR.TC5).</response>
        /// <remarks>See the ComponentInfoList description for more details.</remarks>
        [Description("Returns all inforamtion about the G5 device.\nSee the ComponentInfoList description for more details.")]
        [HttpGet("Infos")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ComponentInfoList>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        public IActionResult GetDeviceInfo()
        {
            // The result is a tuple: Item1 flags whether the read succeeded, and Item2 carries the
            // model whose ComponentsInfo is returned.
            var res = _valueBroker.GetDeviceInfo();
            if (res.Item1)
            {
                // If the read succeeded but ComponentsInfo is null, the local overload below
                // answers 500 rather than taking the connection/operation error path.
                var data = res.Item2.ComponentsInfo;
                // Binds to the ComponentInfoList overload declared in this class, since the
                // argument's static type matches it exactly.
                return ReturnValue(data);
            }
            Log.LogFatal("Incidents: error while reading the data.");
            // The base helper picks the error response, which the attributes document as 504 for
            // no connection or 502 for a failed operation.
            return ReturnConnectionOrOperationError();
        }

        /// <response code="200">Successful operation</response>
        /// <response code="504">Internal connection error.</response>
        /// <remarks>Returns the version of the WebAPI.</remarks>
        [Description("Returns the version of the WebAPI.")]
        [HttpGet("ApiVersion")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error.")]
        public IActionResult GetWebApiVersion()
        {
            var res = _valueBroker.GetWebApiVersion();
            return ReturnValue(res, false);
        }

        /// <response code="200">Successful operation</response>
        /// <response code="504">Internal connection error (no connection to the CTR.TC5).</response>
        /// <response code="502">Operation on the G5 device failed.</response>
        /// <remarks>Returns the serialnumber of the G5 device.</remarks>
        [Description("Returns the serialnumber of the G5 device.")]
        [HttpGet("TopConDevice/SerialNumber")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        public IActionResult GetTopConSerialNumber()
        {
            var res = _valueBroker.GetTopConSerialNumber();
            return ReturnValue(res, false);
        }

        /// <summary>
        /// Always returns false, so this controller does not request change pushes.
        /// </summary>
        protected override bool PerformPushOnChange()
        {
            return false;
        }

        /// <summary>
        /// Non-null data is wrapped in RestResponseObject and returned with 200 OK. Null logs a
        /// fatal message naming DeviceInfoModel and returns a bare 500 with no body.
        /// </summary>
        protected IActionResult ReturnValue(ComponentInfoList obj)
        {
            if (obj != null)
            {
                var dataObj = new RestResponseObject<ComponentInfoList>(obj);
                return Ok(dataObj);
            }
            Log.LogFatal($"GET Invalid {typeof(DeviceInfoModel)} Model");
            return StatusCode(500);
        }
    }
}
