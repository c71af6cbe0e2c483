/*
 * Holds a device's component information list, serialized to JSON under "ComponentsInfo", starting
 * empty on construction.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    [Description("Contains Information about all components of the device.")]
    public class DeviceInfoModel
    {
        [JsonProperty("ComponentsInfo")]
        [Description("List of all components information of the device.")]
        public ComponentInfoList ComponentsInfo { get; }

        public DeviceInfoModel()
        {
            // The property is get-only, so this list instance stays fixed and callers fill it in
            // place.
            ComponentsInfo = new ComponentInfoList();
        }
    }
}
