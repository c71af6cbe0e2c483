/*
 * Pairs a nominal AC input frequency with the common grid frequency it was classified as, while
 * the internal setters let only this assembly change either value after construction.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency;

/// <summary>
/// Data container on the settings describing the nominal grid frequency
/// </summary>
public class AcGridNominalFrequencyItemDto
{
    public CommonGridFrequencyStandards CommonGridFrequency { get; internal set; }
    public float NominalAcInputFrequency { get; internal set; }

    public AcGridNominalFrequencyItemDto(CommonGridFrequencyStandards commonGridFrequency, float nominalAcinputFrequency)
    {
        CommonGridFrequency = commonGridFrequency;
        NominalAcInputFrequency = nominalAcinputFrequency;
    }
}
