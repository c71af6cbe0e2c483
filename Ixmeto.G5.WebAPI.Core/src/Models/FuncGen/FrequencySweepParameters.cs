using Newtonsoft.Json;
using Ixmeto.G5.WebAPI.Core.Enums;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    /// <summary>
    /// Parameters that define the frequency sweep behaviour.
    /// </summary>
    [Description("Parameters that define the frequency sweep behaviour.")]
    public class FrequencySweepParameters
    {

        /// <summary>
        /// Start value for the sweep.
        /// </summary>
        [JsonProperty("StartValue")]
        [Description("Start value for the sweep in [Hz]")]
        public float StartValue { get; set; }

        /// <summary>
        /// End value for the sweep.
        /// </summary>
        [JsonProperty("EndValue")]
        [Description("End value for the sweep in [Hz]")]
        public float EndValue { get; set; }

        /// <summary>
        /// Defines the behavior of the sweep when it is finished.
        /// </summary>
        [JsonProperty("SweepEndBehaviour")]
        [Description("Behaviour when the sweep ends.")]
        public FrequencySweepEndBehaviorEnum SweepEndBehaviour { get; set; }

        /// <summary>
        /// Defines the sweep mode.
        /// </summary>
        [JsonProperty("SweepMode")]
        [Description("Defines how the frequency is changed.")]
        public FunctionGeneratorSweepModeEnum SweepMode { get; set; }

        /// <summary>
        /// Defines the time how long the sweep should take.
        /// </summary>
        [JsonProperty("SweepTime")]
        [Description("Total duration of the sweep. in [s]")]
        public float SweepTime { get; set; }

        /// <summary>
        /// Defines the time to dwell between the single points.
        /// </summary>
        [JsonProperty("DwellTimePerPoint")]
        [Description("Defines the time between two points in a sweep in [s].")]
        public float DwellTimePerPoint { get; set; }

        /// <summary>
        /// Defines the block time.
        /// </summary>
        [JsonProperty("BlockTime")]
        [Description("Defines the block time [s].")]
        public float BlockTime { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FrequencySweepParameters()
        {
            // The default constructor gives an all-zero sweep: start, end and every time value are
            // zero. This acts as "not configured", not as a usable sweep.
            StartValue = 0;
            EndValue = 0;
            // Stay and Linear are set by name, so this default does not depend on the numeric
            // value behind either enum.
            SweepEndBehaviour = FrequencySweepEndBehaviorEnum.Stay;
            SweepMode = FunctionGeneratorSweepModeEnum.Linear;
            SweepTime = 0;
            DwellTimePerPoint = 0;
            BlockTime = 0;
        }

        /// <summary>
        /// Non-default constructor
        /// </summary>
        public FrequencySweepParameters(float startValue, float endValue, FrequencySweepEndBehaviorEnum endBehavior, FunctionGeneratorSweepModeEnum sweepMode, float sweepTime, float dwellTimePerPoint, float blockTime)
        {
            // The values are stored as given, with no checks. A start above the end, a zero or
            // negative time, or a dwell time longer than SweepTime is accepted.
            StartValue = startValue;
            EndValue = endValue;
            SweepEndBehaviour = endBehavior;
            SweepMode = sweepMode;
            // SweepTime, DwellTimePerPoint and BlockTime are all in seconds, while the start and
            // end values are in Hz.
            SweepTime = sweepTime;
            DwellTimePerPoint = dwellTimePerPoint;
            BlockTime = blockTime;
        }
    }
}
