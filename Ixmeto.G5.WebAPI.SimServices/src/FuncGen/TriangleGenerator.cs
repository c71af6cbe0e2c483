/*
 * Triangle wave from -1 to 1 driven by Frequency times elapsed time, not by the base class angle
 * step.
 */
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;

namespace Ixmeto.G5.WebAPI.SimServices.FuncGen;

public class TriangleGenerator : GeneratorBase
{
    public TriangleGenerator(FuncGenModel model) : base(model)
    {
    }

    protected override float CalculateCurveValue(int samplePoint)
    {
        var interm = (float)(Model.Frequency * Model.CycleTime * samplePoint);
        // For x = Frequency·CycleTime·samplePoint: x = 0 gives 0, 0.25 gives 1, 0.5 gives 0 and
        // 0.75 gives -1.
        return 1 - 4 * (float)Math.Abs(Math.Round(interm - .25f) - (interm - .25f));
    }
}
