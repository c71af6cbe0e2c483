/*
 * Holds the numeric limits for a system: voltage, current, power, frequency, function generator
 * and sweep bounds, in hertz or seconds where the property docs say so. All values are set through
 * one positional constructor. The six voltage, current and power limits also have public setters
 * and can change afterwards, while the rest are read-only. GetPseudoOfflineConstraints builds one
 * fixed set from literal values.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public class SystemConstraintsConfiguration
    {
        /// <summary>
        /// Setters let these six limits change after construction; every property below has a
        /// getter only.
        /// </summary>
        public float MaximalSystemVoltage { get; set; }
        public float MinimalSystemVoltage { get; set; }
        public float MaximalSystemCurrent { get; set; }
        public float MinimalSystemCurrent { get; set; }
        public float MaximalSystemPower { get; set; }
        public float MinimalSystemPower { get; set; }

        /// <summary>
        /// [Hz]
        /// </summary>
        public float MaximalSystemFrequency { get; }
        /// <summary>
        /// [Hz]
        /// </summary>
        public float MinimalSystemFrequency { get; }
        /// <summary>
        /// [Hz]
        /// </summary>
        public float MaximalAapInputFilterFrequency { get; }
        /// <summary>
        /// [Hz]
        /// </summary>
        public float MinimalAapInputFilterFrequency { get; }

        /// <summary>
        /// [s]
        /// </summary>
        public float FuncGenCycleTimeInSeconds { get; }
        public uint FuncGenMaximumDatapoints { get; }

        public ushort SweepMaximalPointsPerSweep { get; }
        public ushort SweepMinimalPointsPerSweep { get; }
        public ushort SweepMinimalPointsPerDecade { get; }

        public ushort SweepMinimalDwellPeriodsPerPoint { get; }
        public ushort SweepMaximalDwellPeriodsPerPoint { get; }

        /// <summary>
        /// [s]
        /// </summary>
        public float SweepMaximalSweepTime { get; }

        /// <summary>
        /// [s]
        /// </summary>
        public float SweepMaximalDwellTimePerPoint { get; }

        /// <summary>
        /// [s]
        /// </summary>
        public float SweepMaximalBlockTime { get; }

        /// <summary>
        /// [s]
        /// </summary>
        public float SweepMinimalTime { get; }

        /// <summary>
        /// Parameters are positional and many share a type, so swapping two floats or two ushorts
        /// still compiles; the argument order must match the assignments below.
        /// </summary>
        public SystemConstraintsConfiguration(
            float maximalSystemVoltage,
            float minimalSystemVoltage,
            float maximalSystemCurrent,
            float minimalSystemCurrent,
            float maximalSystemPower,
            float minimalSystemPower,
            float maximalSystemFrequency,
            float minimalSystemFrequency,
            float maximalAapInputFilterFrequency,
            float minimalAapInputFilterFrequency,
            float funcGenCycleTimeInSeconds,
            uint funcGenMaximumDatapoints,
            ushort sweepMaximalPointsPerSweep,
            ushort sweepMinimalPointsPerSweep,
            ushort sweepMinimalPointsPerDecade,
            ushort sweepMinimalDwellPeriodsPerPoint,
            ushort sweepMaximalDwellPeriodsPerPoint,
            float sweepMaximalSweepTime,
            float sweepMaximalDwellTimePerPoint,
            float sweepMaximalBlockTime,
            float sweepMinimalTime)
        {
            MaximalSystemVoltage = maximalSystemVoltage;
            MinimalSystemVoltage = minimalSystemVoltage;
            MaximalSystemCurrent = maximalSystemCurrent;
            MinimalSystemCurrent = minimalSystemCurrent;
            MaximalSystemPower = maximalSystemPower;
            MinimalSystemPower = minimalSystemPower;
            MaximalSystemFrequency = maximalSystemFrequency;
            MinimalSystemFrequency = minimalSystemFrequency;
            MaximalAapInputFilterFrequency = maximalAapInputFilterFrequency;
            MinimalAapInputFilterFrequency = minimalAapInputFilterFrequency;

            FuncGenCycleTimeInSeconds = funcGenCycleTimeInSeconds;
            FuncGenMaximumDatapoints = funcGenMaximumDatapoints;

            // Sweep point and dwell counts are ushort, so none of them can go above 65535.
            SweepMaximalPointsPerSweep = sweepMaximalPointsPerSweep;
            SweepMinimalPointsPerSweep = sweepMinimalPointsPerSweep;
            SweepMinimalPointsPerDecade = sweepMinimalPointsPerDecade;

            SweepMinimalDwellPeriodsPerPoint = sweepMinimalDwellPeriodsPerPoint;
            SweepMaximalDwellPeriodsPerPoint = sweepMaximalDwellPeriodsPerPoint;

            SweepMaximalSweepTime = sweepMaximalSweepTime;
            SweepMaximalDwellTimePerPoint = sweepMaximalDwellTimePerPoint;
            SweepMaximalBlockTime = sweepMaximalBlockTime;
            SweepMinimalTime = sweepMinimalTime;
        }

        /// <summary>
        /// Builds a new instance on every call, so a caller that changes its settable limits does
        /// not affect other callers.
        /// </summary>
        public static SystemConstraintsConfiguration GetPseudoOfflineConstraints()
        {
            // Arguments map in parameter order: voltage 0 to 500, current -108 to 108, power
            // -18000 to 18000. 10e3f is 10 × 10³ = 10000 Hz for both frequency maxima, each with a
            // 0.1 Hz minimum. The function generator cycle is 20.833333E-06 s with at most 1000
            // data points. Sweeps allow 2 to 65535 points (ushort.MaxValue), at least 1 per
            // decade, and 1 to 1000 dwell periods per point. Maximal sweep time is 600 s, dwell
            // time per point 600 s, block time 36000 s, and minimal time 0.001 s.
            return new SystemConstraintsConfiguration(
                500,
                0,
                108,
                -108,
                18000,
                -18000,
                10e3f,
                0.1f,
                10e3f,
                0.1f,
                20.833333E-06f,
                1000,
                65535,
                2,
                1,
                1,
                1000,
                600,
                600,
                36000,
                0.001f);
        }
    }
}
