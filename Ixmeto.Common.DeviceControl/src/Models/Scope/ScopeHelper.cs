using System;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    /// <summary>
    /// Klasse stellt verschiedene benötigte Funktionen zur Verfügung.
    /// </summary>
    public class ScopeHelper
    {
        /// <summary>
        /// Get the time delay which the DSP is able to process with respect to the requested value and the scope record duration
        /// Convert time delay value to integer value to determine later the exact delay in float value.
        /// </summary>
        /// <param name="requestedTriggerDelayInMs"> time delay in [msec] </param>
        /// <param name="scopeRecordDurationInMs"> record duration in [msec] </param>
        /// <param name="numberOfScopeSamplingPoints"> </param>
        /// <returns> Returns the nearest sampling point index and its time in [msec] </returns>
        public (int NearestIndex, float NearestTimeInMs) GetNearestTriggerDelayTimeInMs(float requestedTriggerDelayInMs, double scopeRecordDurationInMs, int numberOfScopeSamplingPoints)
        {
            // Calculates the delta time between each point
            double timePerPoint = scopeRecordDurationInMs / numberOfScopeSamplingPoints;
            // Calculate number of point rounded to integer
            int numberOfPoints = Convert.ToInt32(requestedTriggerDelayInMs / timePerPoint);
            // Check higher boundary
            if (numberOfPoints >= numberOfScopeSamplingPoints)
            {
                // reduce to nearest integer value
                numberOfPoints = (numberOfScopeSamplingPoints - 1);
            }
            // Only the upper bound is clamped; a negative requested delay gives a negative index
            // and time, and a zero sample count makes timePerPoint infinite.
            int nearestIndex = numberOfPoints;
            // calculate return value
            float nearestTimeInMs = Convert.ToSingle(numberOfPoints * timePerPoint);
            // Example: 10 ms record over 4096 points gives about 0.00244 ms per point, so a 1 ms
            // request rounds to index 410 and about 1.001 ms; Convert.ToInt32 rounds halves to
            // even.
            return (nearestIndex, nearestTimeInMs);
        }
    }
}
