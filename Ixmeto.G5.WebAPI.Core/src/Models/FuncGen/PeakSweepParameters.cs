/*
 * Holds the peak sweep settings: start and end values, the behaviour when the sweep ends, the
 * sweep mode, and three durations in seconds, each serialized under its own property name.
 * FuncGenModel refers to it through a nullable property that its SetDefaultValues resets to null.
 * The parameterless constructor yields a zeroed sweep with Stay end behaviour and Linear mode. The
 * seven-argument constructor copies each argument to its property without checks.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Ixmeto.G5.WebAPI.Core.Enums;
namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    /// <summary>
    /// Parameters that define the behaviour of the PeakSweep.
    /// </summary>
    [Description("Parameters that define the peak sweep behaviour.")]
    public class PeakSweepParameters
    {
        [JsonProperty(nameof(StartValue))]
        [Description("Start value for the sweep in [Hz]")]
        public float StartValue { get; set; }

        [JsonProperty(nameof(EndValue))]
        [Description("End value for the sweep in [Hz]")]
        public float EndValue { get; set; }

        [JsonProperty(nameof(SweepEndBehaviour))]
        [Description("Behaviour when the sweep ends.")]
        public PeakSweepEndBehaviorEnum SweepEndBehaviour { get; set; }

        [JsonProperty(nameof(SweepMode))]
        [Description("Defines how the peak value is changed.")]
        public FunctionGeneratorSweepModeEnum SweepMode { get; set; }

        [JsonProperty(nameof(SweepTime))]
        [Description("Total duration of the sweep. in [s]")]
        public float SweepTime { get; set; }

        [JsonProperty(nameof(DwellTimePerPoint))]
        [Description("Defines the time between two points in a sweep in [s].")]
        public float DwellTimePerPoint { get; set; }

        [JsonProperty(nameof(BlockTime))]
        [Description("Defines the block time [s].")]
        public float BlockTime { get; set; }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing and then sets only the
        /// properties present in the JSON, so any missing field keeps the default assigned here.
        /// </summary>
        public PeakSweepParameters()
        {
            StartValue = 0f;
            EndValue = 0f;
            SweepEndBehaviour = PeakSweepEndBehaviorEnum.Stay;
            SweepMode = FunctionGeneratorSweepModeEnum.Linear;
            SweepTime = 0f;
            DwellTimePerPoint = 0f;
            BlockTime = 0f;
        }

        /// <summary>
        /// Arguments are stored as given with no range checks, so a sweepTime of 0 or an endValue
        /// below startValue passes through unchanged.
        /// </summary>
        public PeakSweepParameters(float startValue, float endValue, PeakSweepEndBehaviorEnum endBehavior,
            FunctionGeneratorSweepModeEnum sweepMode, float sweepTime, float dwellTimePerPoint, float blockTime)
        {
            StartValue = startValue;
            EndValue = endValue;
            SweepEndBehaviour = endBehavior;
            SweepMode = sweepMode;
            SweepTime = sweepTime;
            DwellTimePerPoint = dwellTimePerPoint;
            BlockTime = blockTime;
        }
    }
}
