/*
 * Square wave as the sign of the sine at each sample: 1 or -1, and 0 where the sine is exactly
 * zero, as at sample 0.
 */
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;

namespace Ixmeto.G5.WebAPI.SimServices.FuncGen;

public class GeneratorSquare : GeneratorBase
{
    public GeneratorSquare(FuncGenModel model) : base(model)
    {
    }

    protected override float CalculateCurveValue(int samplePoint)
    {
        return Math.Sign(Math.Sin(AngleIncrement * samplePoint));
    }
}
