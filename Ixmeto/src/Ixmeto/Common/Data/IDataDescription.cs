using System;
using System.Collections.Generic;

namespace Ixmeto.Common.Data
{
	/// <summary>
	/// Describes a set of data points over time
	/// </summary>
	public interface IDataDescription : IDisposable
	{
		string Name { get; set; }

		Region Time { get; }
		Region Value { get; }

		uint DataPointCount { get; }
		/// <summary>
		/// Enumerates all DataPoints in this dataset
		/// </summary>
		/// <param name="countSuggestion">Suggested number of points to return</param>
		IEnumerable<DataPoint> GetDataPoints(uint countSuggestion);

		/// <summary>
		/// Enumerates all DataPoints in this dataset
		/// </summary>
		/// <param name="countSuggestion">Suggested number of points to return</param>
		/// <param name="reducedTime">Time region of the enumeration</param>
		IEnumerable<DataPoint> GetDataPoints( UInt32 countSuggestion, Region reducedTime);

		DataPoint GetDataPointAt( double time );

        /// <summary>
        /// Declared alongside Dispose from IDisposable; implementers must provide both.
        /// </summary>
        void Release();
	}
}
