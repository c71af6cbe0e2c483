using System;

using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Adds the sweep mode, dwell mode, dwell periods and sweep time on top of the time-step
    /// configuration.
    /// </summary>
    public class FrequencySweepConfiguration : TimeStepFrequencySweepConfiguration
    {
        /// <summary>
        /// Gets the sweep mode.
        /// </summary>
        /// <value>
        /// The sweep mode.
        /// </value>
        public FunctionGeneratorSweepMode SweepMode { get; }
        /// <summary>
        /// Gets the dwell mode. Available only when <see cref="SweepMode"/> is <see cref="FunctionGeneratorSweepMode.Steady"/> .
        /// </summary>
        /// <value>
        /// The dwell mode.
        /// </value>
        public FunctionGeneratorSweepDwellMode DwellMode { get; }

        /// <summary>
        /// Gets the dwell time periods per point. Available only when <see cref="DwellMode"/> is <see cref="FunctionGeneratorSweepDwellMode.Periods"/>.
        /// </summary>
        /// <value>
        /// The dwell periods per point.
        /// </value>
        public UInt16 DwellPeriodsPerPoint { get; }
        /// <summary>
        /// This declaration hides any SweepTime member of the same name in the base classes.
        /// </summary>
        public float SweepTime { get; }

        /// <summary>
        /// The points per sweep, dwell time per point, block time and sweep end behavior go to the
        /// base class; the remaining arguments are kept here.
        /// </summary>
        public FrequencySweepConfiguration(float startValue, float endValue, FunctionGeneratorSweepMode sweepMode, UInt16 pointsPerSweep, FunctionGeneratorSweepDwellMode dwellMode, float dwellTimePerPoint, UInt16 dwellPeriodsPerPoint, float sweepTime, float blockTime, FrequencySweepEndBehavior sweepEndBehavior)
            : base(startValue, endValue, pointsPerSweep, dwellTimePerPoint, blockTime, sweepEndBehavior)
        {
            SweepMode = sweepMode;
            DwellMode = dwellMode;
            DwellPeriodsPerPoint = dwellPeriodsPerPoint;
            SweepTime = sweepTime;
        }

    }
}
