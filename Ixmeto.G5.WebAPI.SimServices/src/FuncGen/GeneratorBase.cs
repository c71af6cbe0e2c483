/*
 * Base for function generators that sample a curve at fixed cycle steps over a preview window;
 * subclasses supply the normalized curve shape through CalculateCurveValue, and this class scales
 * it by PeakValue and shifts it by Offset. Generate returns bare values, GenerateOptimized pairs
 * each value with its sample time, and GenerateEnvelopeValues gives constant upper and lower
 * bounds for the same times.
 */
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;

namespace Ixmeto.G5.WebAPI.SimServices.FuncGen;

public abstract class GeneratorBase
{
    protected FuncGenModel Model { get; set; }

    /// <summary>
    /// Truncates toward zero: a duration of 2 with a cycle time of 0.5 gives 4 samples.
    /// </summary>
    private int NumberOfPreviewSamples => (int)(Model.PreviewTimeSettings.Duration / Model.CycleTime);

    /// <summary>
    /// Phase step per sample; with a cycle time of 0.01 and a period of 0.1 it is π/5, so ten
    /// samples per period.
    /// </summary>
    protected float AngleIncrement => (float)(2 * Math.PI * Model.CycleTime / Model.PeriodTime);

    protected GeneratorBase(FuncGenModel model)
    {
        Model = model;
    }

    public List<float> Generate()
    {
        var curveValues = new List<float>(NumberOfPreviewSamples);
        float curveValue = 0.0f;
        float pkValue = 0;

        for (var samplePoint = 0; samplePoint < NumberOfPreviewSamples; samplePoint++)
        {
            // Zero repetitions means the curve never stops; otherwise only samples inside the
            // first BaseFunctionRepetition periods are computed, and later samples repeat the last
            // computed value. With ten samples per period and two repetitions, samples 0 to 19 are
            // computed and the rest hold the value of sample 19.
            if (Model.BaseFunctionRepetition == 0 || AngleIncrement * samplePoint < 2 * Math.PI * Model.BaseFunctionRepetition)
            {
                curveValue = CalculateCurveValue(samplePoint);
                pkValue = Model.PeakValue * curveValue + Model.Offset;
            }

            curveValues.Add(pkValue);
        }
        
        return curveValues;
    }

    public List<PreviewValue> GenerateOptimized()
    {
        var previewValues = new List<PreviewValue>(NumberOfPreviewSamples);
        float curveValue = 0.0f;
        float pkValue = 0;

        for (var samplePoint = 0; samplePoint < NumberOfPreviewSamples; samplePoint++)
        {
            if (Model.BaseFunctionRepetition == 0 || AngleIncrement * samplePoint < 2 * Math.PI * Model.BaseFunctionRepetition)
            {
                curveValue = CalculateCurveValue(samplePoint);
                pkValue = Model.PeakValue * curveValue + Model.Offset;
            }

            // add the time as parameter
            previewValues.Add(new PreviewValue(samplePoint * Model.CycleTime, pkValue));
        }
        
        return previewValues;
    }

    /// <summary>
    /// Envelope spans from offset minus peak value (the offset for the rectified sine, which has no
    /// negative half) up to offset plus peak value at every sample time.
    /// </summary>
    public List<EnvelopeValue> GenerateEnvelopeValues()
    {
        var envelopeValues = new List<EnvelopeValue>(NumberOfPreviewSamples);
        var lower = Model.BaseFunction == FuncGenModel.BaseFunctionType.RectifiedSine ? Model.Offset : Model.Offset - Model.PeakValue;

        for (var samplePoint = 0; samplePoint < NumberOfPreviewSamples; samplePoint++)
        {
            // add the time as parameter
            envelopeValues.Add(new EnvelopeValue(samplePoint * Model.CycleTime, lower, Model.PeakValue + Model.Offset));
        }

        return envelopeValues;
    }

    protected abstract float CalculateCurveValue(int samplePoint);
}
