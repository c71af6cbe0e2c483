/*
 * Bounds a triangle curve by its absolute peak value on either side of the offset. Like the square
 * curve it has a symmetry-based parent, and it limits inputs through the amplitude-and-offset
 * helper.
 */
namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using System;
using Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Function generator curve: Triangle
/// </summary>
internal class FuncGenTriangleCurve : FuncGenSymmetryCurve
{
    /// <inheritdoc/>
    internal FuncGenTriangleCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
        : base(settings, systemConstraints) { }

    /// <inheritdoc/>
    public override float GetMaximalValue()
    {
        // PeakValue -4 with Offset 2 gives 6, the same as PeakValue 4.
        return Math.Abs(this.Settings.PeakValue) + this.Settings.Offset;
    }

    /// <inheritdoc/>
    public override float GetMinimalValue()
    {
        return -Math.Abs(this.Settings.PeakValue) + this.Settings.Offset;
    }

    public override double LimitInputValueToConstraints(double inputValue)
    {
        // Symmetry is not limited here; LimitSymmetryToConstraints clamps it to 0..100 separately.
        return this.LimitAmplitudeAndOffsetToConstraints(inputValue);
    }
}
