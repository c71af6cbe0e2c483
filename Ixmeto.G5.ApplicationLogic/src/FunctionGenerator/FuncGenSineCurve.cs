/*
 * Reports the highest and lowest output of a sine curve around its offset. Input limiting is
 * passed to the amplitude-and-offset helper inherited from the frequency-based base class.
 */
namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using System;
using Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Function generator curve: Sine
/// </summary>
internal class FuncGenSineCurve : FuncGenFrequencyBasedCurve
{
    /// <inheritdoc/>
    internal FuncGenSineCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
        : base(settings, systemConstraints) { }

    /// <inheritdoc/>
    public override float GetMaximalValue()
    {
        // Math.Abs gives the same bound for a negative peak. For example, PeakValue -2 with Offset
        // 1 gives 3.
        return Math.Abs(this.Settings.PeakValue) + this.Settings.Offset;
    }

    /// <inheritdoc/>
    public override float GetMinimalValue()
    {
        // This mirrors the maximum. With the same values, PeakValue -2 and Offset 1 give -1.
        return -Math.Abs(this.Settings.PeakValue) + this.Settings.Offset;
    }

    public override double LimitInputValueToConstraints(double inputValue)
    {
       return this.LimitAmplitudeAndOffsetToConstraints(inputValue);
    }
}
