using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Common base for sweep configurations, holding the start value, end value and block time; it
    /// cannot be changed once built.
    /// </summary>
    public abstract class BaseSweepConfiguration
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
        /// Gets the block time.
        /// </summary>
        /// <value>
        /// The block time.
        /// </value>
        public float BlockTime { get; }

        /// <summary>
        /// The values are stored as given; this constructor checks neither their order nor their
        /// sign.
        /// </summary>
        protected BaseSweepConfiguration(float startValue, float endValue, float blockTime)
        {
            StartValue = startValue;
            EndValue = endValue;
            BlockTime = blockTime;
        }

    }
}
