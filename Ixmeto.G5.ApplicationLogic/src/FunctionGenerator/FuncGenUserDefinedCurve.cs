/*
 * Limits inputs for a user-defined, point-based curve by rejecting negative values only.
 */
namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Function generator curve: User defined
/// </summary>
internal class FuncGenUserDefinedCurve : FuncGenPointBasedCurve
{
    /// <inheritdoc/>
    internal FuncGenUserDefinedCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
        : base(settings, systemConstraints) { }

    public override double LimitInputValueToConstraints(double inputValue)
    {
        // A negative input becomes 0, so -3.5 gives 0. No upper limit is applied, so 250 stays
        // 250.
        if (0 > inputValue) { return 0; }

        return inputValue;
    }
}
