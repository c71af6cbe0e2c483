/*
 * Holds the obsolete peak sweep parameter set, adding a peak end behaviour to BaseSweepParameters'
 * start, end, mode, sweep time, dwell time and block time; the attribute names the configuration
 * classes that replace it.
 */
using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    [Obsolete("This class is obsolete. Use SteadyPeakSweepConfiguration, TimeStepPeakSweepConfiguration or PeakSweepConfiguration instead.")]
    public class PeakSweepParameters : BaseSweepParameters
    {
        public PeakSweepEndBehavior SweepEndBehavior { get; }

        public PeakSweepParameters(float startValue, float endValue, FunctionGeneratorSweepMode sweepMode, float sweepTime, float dwellTimePerPoint, float blockTime,
            PeakSweepEndBehavior sweepEndBehavior)
            : base(startValue, endValue, sweepMode, sweepTime, dwellTimePerPoint, blockTime)
        {
            SweepEndBehavior = sweepEndBehavior;
        }
    }
}
