/*
 * Builds the display DTOs for frequency choices. It creates one item for a given nominal
 * frequency, a legacy-mode tolerance list derived from a nominal frequency, and an extended-mode
 * tolerance list from device presets. Being internal, it is visible only inside this assembly.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency
{
    internal interface IFrequencyPresetsDtoFactory
    {
        AcGridNominalFrequencyItemDto CreateNominalFrequencyDto(float nominalAcInputFrequency);

        System.Collections.Generic.List<AcGridFrequencyToleranceItemDto> CreateLegacyModeFrequencyToleranceDtoList(
            float nominalFrequency);

        /// <summary>
        /// Takes the presets as IAcGridTolerance items keyed by frequency standard, together with a
        /// flag saying whether the mode is supported.
        /// </summary>
        System.Collections.Generic.List<AcGridFrequencyToleranceItemDto> CreateExtendedModeFrequencyToleranceDtoList(
            System.Collections.Generic.IList<Base.System.AcGridSettings.IAcGridTolerance<Base.System.AcGridSettings.AcGridFrequencyStandard>> acGridFrequencyPresets,
            bool isSupported);
    }
}
