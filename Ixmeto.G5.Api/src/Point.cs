namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Defines the <see cref="Point" />
    /// </summary>
    public class Point
    {

        /// <summary>
        /// Gets the X-Value class of this <see cref="Point" />.
        /// </summary>
        public float XValue { get; set; }

        /// <summary>
        /// Gets the Y-Value class of this <see cref="Point" />.
        /// </summary>
        public float YValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Point"/> class.
        /// </summary>
        /// <param name="xValue">The x value.</param>
        /// <param name="yValue">The y value.</param>
        public Point(float xValue, float yValue)
        {
            // Both coordinates stay settable after construction, so a Point shared between callers
            // can be changed by either.
            XValue = xValue;
            YValue = yValue;
        }
    }
}
