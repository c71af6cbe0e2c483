/*
 * Turns grid frequency settings into DTOs, so that a nominal frequency becomes one
 * AcGridNominalFrequencyItemDto and tolerance presets become lists of
 * AcGridFrequencyToleranceItemDto. Nominal values are classified as 50 Hz, 60 Hz or Others by
 * AlmostEquals comparisons. A legacy list is always five unsupported placeholder entries, followed
 * by two supported entries only when the nominal frequency is near 50 or 60 Hz. An extended list
 * mirrors the given presets one to one. The class keeps no state beyond constants, so its methods
 * can be called in any order.
 */
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;
using System.Collections.Generic;


namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency;

/// <summary>
/// Creates data transfer objects for frequency presets
/// </summary>
internal class FrequencyPresetsDtoFactory : IFrequencyPresetsDtoFactory
{
    /// <summary>
    /// Tolerance used only for the legacy 50/60 Hz check, which is wider than the float.Epsilon
    /// used by the other classifications.
    /// </summary>
    private const float Delta = 0.01f;
    private const bool IsExtendedModeFalse = false;
    private const bool IsExtendedModeTrue = true;

    public AcGridNominalFrequencyItemDto CreateNominalFrequencyDto(float nominalAcInputFrequency)
    {
        // A value matched as neither 50 nor 60 falls through to Others, and the given value is
        // kept unchanged in every case.
        if (nominalAcInputFrequency.AlmostEquals(50f, float.Epsilon))
        {
            return new AcGridNominalFrequencyItemDto(CommonGridFrequencyStandards.Frequency50Hz, nominalAcInputFrequency);
        }

        if (nominalAcInputFrequency.AlmostEquals(60f, float.Epsilon))
        {
            return new AcGridNominalFrequencyItemDto(CommonGridFrequencyStandards.Frequency60Hz, nominalAcInputFrequency);
        }

        return new AcGridNominalFrequencyItemDto(CommonGridFrequencyStandards.Others, nominalAcInputFrequency);
    }

    public List<AcGridFrequencyToleranceItemDto> CreateLegacyModeFrequencyToleranceDtoList(float nominalFrequency)
    {
        // Order matters because the five placeholders come first and the supported presets are
        // appended to that same list instance.
        var legacyFrequencyTolerances = CreateUnsupportedLegacyFrequencyTolerances();
        return AppendSupportedLegacyTolerances(legacyFrequencyTolerances, nominalFrequency);
    }

    /// <summary>
    /// Produces one DTO per preset in input order, each flagged as extended mode and sharing the
    /// one isSupported flag, and an empty preset list gives an empty result.
    /// </summary>
    public List<AcGridFrequencyToleranceItemDto> CreateExtendedModeFrequencyToleranceDtoList(IList<IAcGridTolerance<AcGridFrequencyStandard>> acGridFrequencyPresets, bool isSupported)
    {
        var acGridFrequencyTolerances = new List<AcGridFrequencyToleranceItemDto>();
        foreach (var preset in acGridFrequencyPresets)
        {
            var acGridFrequencyTolerance = CreateAcGridFrequencyToleranceItemDto(preset, IsExtendedModeTrue, isSupported);
            acGridFrequencyTolerances.Add(acGridFrequencyTolerance);
        }

        return acGridFrequencyTolerances;
    }

    /// <summary>
    /// Placeholders for the five standards that legacy mode does not support, with all limits zero,
    /// mapped to Others, not extended and not supported.
    /// </summary>
    private List<AcGridFrequencyToleranceItemDto> CreateUnsupportedLegacyFrequencyTolerances()
    {
        return new List<AcGridFrequencyToleranceItemDto>
        {
            new (AcGridFrequencyStandard.Fundamental, CommonGridFrequencyStandards.Others,0, 0, 0, false, false),
            new (AcGridFrequencyStandard.Family1, CommonGridFrequencyStandards.Others, 0, 0, 0, false, false),
            new (AcGridFrequencyStandard.Family2, CommonGridFrequencyStandards.Others, 0, 0, 0, false, false),
            new (AcGridFrequencyStandard.Family3a, CommonGridFrequencyStandards.Others, 0, 0, 0, false, false),
            new (AcGridFrequencyStandard.Family3b, CommonGridFrequencyStandards.Others, 0, 0, 0, false, false)
        };
    }

    /// <summary>
    /// Mutates and returns the list it is given. Near 50 Hz it adds a ±0.5 band (49.5 to 50.5) and
    /// a ±1 band (49 to 51), and near 60 Hz the same bands around 60. Any other nominal adds
    /// nothing, leaving only the placeholders.
    /// </summary>
    private List<AcGridFrequencyToleranceItemDto> AppendSupportedLegacyTolerances(List<AcGridFrequencyToleranceItemDto> legacyFrequencyTolerances, float nominalFrequency)
    {
        if (nominalFrequency.AlmostEquals(50, Delta))
        {
            legacyFrequencyTolerances.Add(new AcGridFrequencyToleranceItemDto(AcGridFrequencyStandard.Predefined_1, CommonGridFrequencyStandards.Frequency50Hz, 49.5f, 50f, 50.5f, false, true));
            legacyFrequencyTolerances.Add(new AcGridFrequencyToleranceItemDto(AcGridFrequencyStandard.Predefined_2, CommonGridFrequencyStandards.Frequency50Hz, 49, 50f, 51, false, true));
        }
        else if (nominalFrequency.AlmostEquals(60, Delta))
        {
            legacyFrequencyTolerances.Add(new AcGridFrequencyToleranceItemDto(AcGridFrequencyStandard.Predefined_1, CommonGridFrequencyStandards.Frequency60Hz, 59.5f, 60f, 60.5f, false, true));
            legacyFrequencyTolerances.Add(new AcGridFrequencyToleranceItemDto(AcGridFrequencyStandard.Predefined_2, CommonGridFrequencyStandards.Frequency60Hz, 59, 60f, 61, false, true));
        }

        return legacyFrequencyTolerances;
    }

    private AcGridFrequencyToleranceItemDto CreateAcGridFrequencyToleranceItemDto(IAcGridTolerance<AcGridFrequencyStandard> preset, bool isExtendedModeTrue, bool isSupported)
    {
        CommonGridFrequencyStandards commonGridFrequency;
        // Same three-way classification as CreateNominalFrequencyDto, applied to the preset's own
        // nominal value.
        if (preset.NominalValue.AlmostEquals(50f, float.Epsilon))
        {
            commonGridFrequency = CommonGridFrequencyStandards.Frequency50Hz;
        }
        else if (preset.NominalValue.AlmostEquals(60f, float.Epsilon))
        {
            commonGridFrequency = CommonGridFrequencyStandards.Frequency60Hz;
        }
        else
        {
            commonGridFrequency = CommonGridFrequencyStandards.Others;
        }

        // Minimum and maximum come from the default values of Limit1's lower and upper limits,
        // while the caller's mode and support flags pass through unchanged.
        return new AcGridFrequencyToleranceItemDto(preset.Standard, commonGridFrequency, preset.Limit1.LowerLimit.ValueLimit.DefaultValue, preset.NominalValue, preset.Limit1.UpperLimit.ValueLimit.DefaultValue, isExtendedModeTrue, isSupported);
    }
}
