using System;

using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Kept so existing callers still compile; the obsolete message names the configuration classes
    /// that replace it.
    /// </summary>
    [Obsolete("This class is obsolete. Use SteadyFrequencySweepConfiguration, PeriodsStepFrequencySweepConfiguration, TimeStepFrequencySweepConfiguration or FrequencySweepConfiguration instead.")]
    public class FrequencySweepParameters : BaseSweepParameters
    {
        /// <summary>
        /// Frequency sweep brings the function generator into a defined status at the end of the sweep.
        /// </summary>
        public FrequencySweepEndBehavior SweepEndBehavior { get; }

        /// <summary>
        /// The sweep end behavior is the only value this class adds to the base parameters.
        /// </summary>
        public FrequencySweepParameters(float startValue, float endValue, FunctionGeneratorSweepMode sweepMode, float sweepTime, float dwellTimePerPoint, float blockTime, FrequencySweepEndBehavior sweepEndBehavior) 
            : base(startValue, endValue, sweepMode, sweepTime, dwellTimePerPoint, blockTime)
        {
            SweepEndBehavior = sweepEndBehavior;
        }
    }
}
