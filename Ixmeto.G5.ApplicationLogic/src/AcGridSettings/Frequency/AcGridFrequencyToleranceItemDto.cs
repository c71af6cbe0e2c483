/*
 * Holds one read-only frequency tolerance preset: which standard it belongs to, which common grid
 * frequency it maps to, its minimum, nominal and maximum AC input frequency, and whether it is an
 * extended-mode entry and is supported. The constructor sets every value and there are no setters,
 * so FrequencyPresetsDtoFactory creates a new instance for each preset it reports.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;


namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency;

/// <summary>
/// Data container on a preset for grid frequency tolerance
/// </summary>
public class AcGridFrequencyToleranceItemDto
{
    public AcGridFrequencyStandard AcGridFrequencyStandardTolerance { get; }
    public CommonGridFrequencyStandards CommonGridFrequencyStandards { get; }
    public float MinimumAcInputFrequency { get; }
    public float NominalValue { get; }
    public float MaximumAcInputFrequency { get; }
    public bool IsExtendedMode { get; }
    public bool IsSupported { get; }

    /// <summary>
    /// Arguments are taken positionally as minimum, nominal, maximum, so swapping the float
    /// arguments silently produces an inverted band.
    /// </summary>
    public AcGridFrequencyToleranceItemDto(AcGridFrequencyStandard acGridFrequencyStandardTolerance, CommonGridFrequencyStandards commonGridFrequencyStandards, float minimumAcInputFrequency, float nominalValue, float maximumAcInputFrequency, bool isExtendedMode, bool isSupported)
    {
        AcGridFrequencyStandardTolerance = acGridFrequencyStandardTolerance;
        CommonGridFrequencyStandards = commonGridFrequencyStandards;
        NominalValue = nominalValue;
        MinimumAcInputFrequency = minimumAcInputFrequency;
        MaximumAcInputFrequency = maximumAcInputFrequency;
        IsExtendedMode = isExtendedMode;
        IsSupported = isSupported;
    }
}
