/*
 * Defines immutable sweep settings for the function generator; every property is get-only and set
 * once in a constructor. Two abstract bases split sweeps into stepped ones, which add a point
 * count, and steady ones, which add a total sweep time. Both sit on top of
 * BaseSweepConfiguration's start value, end value and block time. Concrete classes add how long
 * each point lasts, as a time or a number of periods, and an end behaviour typed for frequency or
 * peak sweeps. PeakSweepConfiguration extends the time-stepped peak sweep with a sweep mode and a
 * sweep time.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Carries the point count and dwell time from its base plus its own SweepTime. Its constructor
    /// places sweepMode between endValue and pointsPerSweep, unlike the base's argument order.
    /// </summary>
    public class PeakSweepConfiguration : TimeStepPeakSweepConfiguration
    {
        public FunctionGeneratorSweepMode SweepMode { get; }

        public float SweepTime { get; }

        public PeakSweepConfiguration(float startValue, float endValue,  FunctionGeneratorSweepMode sweepMode, ushort pointsPerSweep, float dwellTimePerPoint, float sweepTime,
            float blockTime, PeakSweepEndBehavior sweepEndBehavior) : base(startValue, endValue, pointsPerSweep, dwellTimePerPoint,
            blockTime, sweepEndBehavior)
        {
            SweepMode = sweepMode;
            SweepTime = sweepTime;
        }
    }

    /// <summary>
    /// Dwell is a whole number of periods per point (ushort, 0 to 65535) rather than a time as in
    /// TimeStepFrequencySweepConfiguration.
    /// </summary>
    public class PeriodsStepFrequencySweepConfiguration : StepSweepConfiguration
    {
        public ushort DwellPeriodsPerPoint { get; }

        public FrequencySweepEndBehavior SweepEndBehavior { get; }

        public PeriodsStepFrequencySweepConfiguration(float startValue, float endValue, ushort pointsPerSweep,
            ushort dwellPeriodsPerPoint,
            float blockTime, FrequencySweepEndBehavior sweepEndBehavior) : base(startValue, endValue,
            pointsPerSweep, blockTime)
        {
            SweepEndBehavior = sweepEndBehavior;
            DwellPeriodsPerPoint = dwellPeriodsPerPoint;
        }
    }

    public class SteadyFrequencySweepConfiguration : SteadySweepConfiguration
    {
        public FrequencySweepEndBehavior SweepEndBehavior { get; }

        public SteadyFrequencySweepConfiguration(float startValue, float endValue, float sweepTime, float blockTime,
            FrequencySweepEndBehavior sweepEndBehavior) : base(startValue,
            endValue, sweepTime, blockTime)
        {
            SweepEndBehavior = sweepEndBehavior;
        }
    }

    public class SteadyPeakSweepConfiguration : SteadySweepConfiguration
    {
        public PeakSweepEndBehavior SweepEndBehavior { get; }

        public SteadyPeakSweepConfiguration(float startValue, float endValue, float sweepTime, float blockTime,
            PeakSweepEndBehavior sweepEndBehavior) : base(startValue, endValue, sweepTime,
            blockTime)
        {
            SweepEndBehavior = sweepEndBehavior;
        }
    }

    /// <summary>
    /// Same shape as TimeStepPeakSweepConfiguration but typed with a frequency end behaviour.
    /// </summary>
    public class TimeStepFrequencySweepConfiguration : StepSweepConfiguration
    {
        public float DwellTimePerPoint { get; }

        public FrequencySweepEndBehavior SweepEndBehavior { get; }

        public TimeStepFrequencySweepConfiguration(float startValue, float endValue, ushort pointsPerSweep,
            float dwellTimePerPoint, float blockTime, FrequencySweepEndBehavior sweepEndBehavior) : base(
            startValue, endValue, pointsPerSweep, blockTime)
        {
            SweepEndBehavior = sweepEndBehavior;
            DwellTimePerPoint = dwellTimePerPoint;
        }
    }

    public class TimeStepPeakSweepConfiguration : StepSweepConfiguration
    {
        public float DwellTimePerPoint { get; }

        public PeakSweepEndBehavior SweepEndBehavior { get; }

        public TimeStepPeakSweepConfiguration(float startValue, float endValue, ushort pointsPerSweep,
            float dwellTimePerPoint, float blockTime, PeakSweepEndBehavior sweepEndBehavior) : base(startValue,
            endValue, pointsPerSweep, blockTime)
        {
            DwellTimePerPoint = dwellTimePerPoint;
            SweepEndBehavior = sweepEndBehavior;
        }
    }

    /// <summary>
    /// PointsPerSweep is a ushort, so at most 65535 points; the constructor does not reject 0.
    /// </summary>
    public abstract class StepSweepConfiguration : BaseSweepConfiguration
    {
        public ushort PointsPerSweep { get; }

        protected StepSweepConfiguration(float startValue, float endValue, ushort pointsPerSweep, float blockTime) :
            base(startValue, endValue, blockTime)
        {
            PointsPerSweep = pointsPerSweep;
        }
    }

    /// <summary>
    /// Steady sweeps are given by a total SweepTime instead of points; the constructor checks no
    /// value.
    /// </summary>
    public abstract class SteadySweepConfiguration : BaseSweepConfiguration
    {
        public float SweepTime { get; }

        protected SteadySweepConfiguration(float startValue, float endValue, float sweepTime, float blockTime) : base(
            startValue, endValue, blockTime)
        {
            SweepTime = sweepTime;
        }
    }
}
