using Ixmeto.G5.WebAPI.Core.Models.FuncGen;

namespace Ixmeto.G5.WebAPI.SimServices.FuncGen;

public class SineGenerator : GeneratorBase
{
    public SineGenerator(FuncGenModel model) : base(model)
    {
    }

    protected override float CalculateCurveValue(int samplePoint)
    {
        // The rectified variant folds the sine into the range 0 to 1.
        return Model.BaseFunction == FuncGenModel.BaseFunctionType.RectifiedSine ? (float)Math.Abs(Math.Sin(AngleIncrement * samplePoint)) : (float)Math.Sin(AngleIncrement * samplePoint);
    }
}
