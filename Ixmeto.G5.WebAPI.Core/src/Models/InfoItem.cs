using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    ///  Object that contains one information key value pair.
    /// </summary>
    [Description("Object that contains one information key value pair.")]
    public class InfoItem
    {
        /// <summary>
        /// Name of the information object.
        /// </summary>
        [JsonProperty("Key")]
        [Description("Name of the information object.")]
        public string Key { get; set; }

        /// <summary>
        /// Value of the information object.
        /// </summary>
        [JsonProperty("Value")]
        [Description("Value of the information object.")]
        public string Value { get; set; }
    }
}
