namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    /// Point with an x and a y value.
    /// </summary>
    public struct Point
    {
        /// <summary>
        /// X value of the point
        /// </summary>
        public float XValue { get; }

        /// <summary>
        /// Y value of the point
        /// </summary>
        public float YValue { get; }

        /// <summary>
        /// Creates a new point
        /// </summary>
        /// <param name="xValue">X value</param>
        /// <param name="yValue">Y value</param>
        public Point(float xValue, float yValue)
        {
            // Both values are get-only, so a point cannot change after construction; build a new
            // one instead.
            XValue = xValue;
            // As a struct, default(Point) is (0, 0), which is also what an empty array of points
            // holds.
            YValue = yValue;
        }
    }
}
