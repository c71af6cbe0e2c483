namespace Ixmeto.G5.ApplicationLogic.SolarArraySimulation
{
    /// <summary>
    /// Result of a curve calculation; both arrays are trimmed to NumberOfPointsCreated, so their
    /// lengths equal that count.
    /// </summary>
    public class SASCurve
    {
        /// <summary>
        /// Get or set MPP-voltage [V]
        /// </summary>
        public float MppVoltage { get; set; }

        /// <summary>
        /// Get or set MPP-current [A]
        /// </summary>
        public float MppCurrent { get; set; }

        /// <summary>
        /// Get or set OpenCircuitVoltage [V]
        /// </summary>
        public float OpenCircuitVoltage { get; set; }

        /// <summary>
        /// Get or set ShortCircuitCurrent [A]
        /// </summary>
        public float ShortCircuitCurrent { get; set; }

        /// <summary>
        /// Get or set VoltageArray
        /// </summary>
        public double[] VoltageArray { get; set; }

        /// <summary>
        /// Get or set CurrentArray
        /// </summary>
        public double[] CurrentArray { get; set; }

        /// <summary>
        /// Number of points created
        /// </summary>
        public uint NumberOfPointsCreated { get; set; }
    }
}
