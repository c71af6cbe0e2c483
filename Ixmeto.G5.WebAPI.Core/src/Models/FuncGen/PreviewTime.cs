using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    /// <summary>Defines the preview window.</summary>
    [Description("Defines the preview window")]
    public class PreviewTime
    {
        /// <summary>Start time in [s]</summary>
        [JsonProperty(nameof(StartTime))]
        [Description("Start time in [s]")]
        public float StartTime { get; set; }

        /// <summary>Duration of the preview [s]</summary>
        [JsonProperty(nameof(Duration))]
        [Description("Duration of the preview [s]")]
        public float Duration { get; set; }
    }

    /// <summary>
    /// <para>Values for one point on the envelope.</para>
    /// <para>Point contain a time and an amplitude value.</para>
    /// </summary>
    [Description("Values for 'one' envelope point")]
    public struct PreviewValue
    {
        /// <summary>
        /// PreviewValue is a struct, so assigning it copies both fields and an unset instance holds
        /// 0 and 0.
        /// </summary>
        public PreviewValue(float time, float amplitude)
        {
            Time = time;
            Amplitude = amplitude;
        }

        /// <summary>Time in [s]</summary>
        [JsonProperty(nameof(Time))]
        [Description("Time in [s]")]
        public float Time { get; set; }

        /// <summary>Amplitude value</summary>
        [JsonProperty(nameof(Amplitude))]
        [Description("Amplitude value")]
        public float Amplitude { get; set; }
    }

}
