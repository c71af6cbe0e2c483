namespace Ixmeto.Common.Data
{
    /// <summary>
    /// A span of values from Min to Max; the default is 0 to 0.
    /// </summary>
    public struct Region
    {
        public Region(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; }

        public double Max { get; }
    }
}
