using Newtonsoft.Json;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    /// <summary>
    /// Values for 'one' envelope point
    /// </summary>
    [Description("Values for 'one' envelope point")]
    public struct EnvelopeValue
    {

        /// <summary>
        /// Creates a new EnvelopeValue
        /// </summary>
        public EnvelopeValue(float time, float lower, float upper)
        {
            // The arguments come as time, lower, upper, but the properties are declared as Time,
            // Upper, Lower. Passing them by position in property order swaps the bounds.
            Time                    = time;
            Upper                   = upper;
            // Nothing checks that lower is at most upper. An inverted pair is stored as given.
            Lower                   = lower;
        }

        /// <summary>
        /// Time of Envelope
        /// </summary>
        [JsonProperty("Time")]
        [Description("Time in [s]")]
        public float Time { get; set; }

        /// <summary>
        /// Upper envelope value
        /// </summary>
        [JsonProperty("Upper")]
        [Description("Upper envelope value")]
        public float Upper { get; set; }

        /// <summary>
        /// Lower envelope value
        /// </summary>
        [JsonProperty("Lower")]
        [Description("Lower envelope value")]
        public float Lower { get; set; }
    }
}
