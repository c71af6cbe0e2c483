using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    /// <summary>
    /// Base for frequency-defined curves; it adds clamping of a frequency to the system's minimum
    /// and maximum.
    /// </summary>
    internal abstract class FuncGenFrequencyBasedCurve : FuncGenBaseCurve
    {
        protected FuncGenFrequencyBasedCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
            : base(settings, systemConstraints)
        { }

        /// <summary>
        /// Limit a frequency value to the constraints defined in the system constraints
        /// </summary>
        /// <param name="frequencyValue">The frequency value to be limited to the constraints</param>
        /// <returns>The frequency value limited to the constraints</returns>
        internal float LimitFrequencyToConstraints(float frequencyValue)
        {
            // Both checks are strict, so a value equal to a limit is returned unchanged. Example:
            // with limits 1 and 1000, 0.5 becomes 1 and 2000 becomes 1000. NaN fails both
            // comparisons and is returned as is.
            float limitedFrequencyValue = frequencyValue;

            // hold the operation frequency between the min and max system frequency
            if (frequencyValue < SystemConstraints.GetMinimalSystemFrequency())
            {
                limitedFrequencyValue = SystemConstraints.GetMinimalSystemFrequency();
            }
            else if (SystemConstraints.GetMaximalSystemFrequency() < frequencyValue)
            {
                limitedFrequencyValue = SystemConstraints.GetMaximalSystemFrequency();
            }

            return limitedFrequencyValue;
        }
    }
}
