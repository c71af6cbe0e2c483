/*
 * A sample at one time holding an average, a min/max region and the number of raw values it
 * summarizes, all read-only from outside.
 */
using System;

namespace Ixmeto.Common.Data
{
    public class DataPoint
    {
	    private readonly Region _value;

        public double Time { get;  private set; }

        public Region Value => _value;

        public double Average { get;  private set; }

        public UInt32 Count { get; private set; } = 0;

        public DataPoint(double time, double average, double min, double max, UInt32 count)
        {
            Time = time;
            Average = average;
            _value = new Region(min, max);
            Count = count;
        }

        /// <summary>
        /// A single raw value becomes a point with count 1 whose average, minimum and maximum all
        /// equal that value.
        /// </summary>
        public DataPoint(double time, double value) : this(time, value, value, value, 1)
        {
        }
    }
}
