namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Function generator curve:
///     Frequency and Symmetry based curves
/// </summary>
internal abstract class FuncGenSymmetryCurve : FuncGenFrequencyBasedCurve
{
    /// <inheritdoc/>
    protected FuncGenSymmetryCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
        : base(settings, systemConstraints)
    {
    }

    /// <summary>Limits the input symmetry to the system constraints.</summary>
    /// <returns>The limited symmetry.</returns>
    internal float LimitSymmetryToConstraints(float symmetryValue)
    {
        float newSymmetry = symmetryValue;
        // Symmetry is a percentage pinned to 0–100, so -5 becomes 0 and 120 becomes 100.
        if (symmetryValue < 0)
        {
            newSymmetry = 0;
        }
        else if (100 < symmetryValue)
        {
            newSymmetry = 100;
        }
        // NaN fails both comparisons and is returned unchanged.
        return newSymmetry;
    }
}
