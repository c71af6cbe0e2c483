using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Older base for sweep parameters; each value is set once in the constructor and cannot be
    /// changed afterwards.
    /// </summary>
    public abstract class BaseSweepParameters
    {
        /// <summary>
        /// Gets the start value.
        /// </summary>
        /// <value>
        /// The start value.
        /// </value>
        public float StartValue { get; }

        /// <summary>
        /// Gets the end value.
        /// </summary>
        /// <value>
        /// The end value.
        /// </value>
        public float EndValue { get; }
        /// <summary>
        /// Gets the sweep mode.
        /// </summary>
        /// <value>
        /// The sweep mode.
        /// </value>
        public FunctionGeneratorSweepMode SweepMode { get; }
        /// <summary>
        /// Gets the sweep time.
        /// </summary>
        /// <value>
        /// The sweep time.
        /// </value>
        public float SweepTime { get; }
        /// <summary>
        /// Gets the dwell time per point.
        /// </summary>
        /// <value>
        /// The dwell time per point.
        /// </value>
        public float DwellTimePerPoint { get; }
        /// <summary>
        /// Gets the block time.
        /// </summary>
        /// <value>
        /// The block time.
        /// </value>
        public float BlockTime { get; }

        /// <summary>
        /// Values are stored unchecked; for example, a start value larger than the end value is
        /// accepted as it is.
        /// </summary>
        protected BaseSweepParameters(float startValue, float endValue, FunctionGeneratorSweepMode sweepMode, float sweepTime, float dwellTimePerPoint, float blockTime)
        {
            StartValue = startValue;
            EndValue = endValue;
            SweepMode = sweepMode;
            SweepTime = sweepTime;
            DwellTimePerPoint = dwellTimePerPoint;
            BlockTime = blockTime;
        }

    }
}
