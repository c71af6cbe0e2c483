/*
 * Abstract base for a named data series described by a time region and a value region, from which
 * concrete types produce sampled points. Only derived types may replace Time and Value.
 */
using System.Collections.Generic;

namespace Ixmeto.Common.Data
{
    public abstract class DataDescription
    {
        public string Name { get; set; }

	    private Region _time;

        public Region Time
        {
            get => _time;
            protected set => _time = value;
        }

        private Region _value;

        public Region Value
        {
            get => _value;
            protected set => _value = value;
        }

	    protected DataDescription(Region time, Region value)
        {
            _time = time;
            _value = value;
        }

        protected DataDescription()
        {
        }

        /// <summary>
        /// Passes the full Time region to the abstract overload. The count is only a suggestion
        /// that the overriding type interprets.
        /// </summary>
        public IEnumerable<DataPoint> GetDataPoints(uint countSuggestion)
        {
            return GetDataPoints(countSuggestion, Time);
        }

        public abstract IEnumerable<DataPoint> GetDataPoints(uint countSuggestion, Region reducedTime);
    }
}
