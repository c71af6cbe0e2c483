/*
 * Gives the upper and lower bound of a square curve, each one peak away from the offset. Input
 * limiting is handed to the inherited amplitude-and-offset helper.
 */
namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using System;
using Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Function generator curve: Square
/// </summary>
internal class FuncGenSquareCurve : FuncGenSymmetryCurve
{
    /// <inheritdoc/>
    internal FuncGenSquareCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
        : base(settings, systemConstraints){}

    /// <inheritdoc/>
    public override float GetMaximalValue()
    {
        return Math.Abs(this.Settings.PeakValue) + this.Settings.Offset;
    }

    /// <inheritdoc/>
    public override float GetMinimalValue()
    {
        // This mirrors the maximum. For example, PeakValue 5 with Offset -1 gives -6.
        return -Math.Abs(this.Settings.PeakValue) + this.Settings.Offset;
    }

    public override double LimitInputValueToConstraints(double inputValue)
    {
        // Only amplitude and offset are limited here; the symmetry clamp is a separate inherited
        // method.
        return this.LimitAmplitudeAndOffsetToConstraints(inputValue);
    }
}
