using System;
using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency
{
    /// <summary>
    /// The frequency settings service.
    /// </summary>
    public interface IFrequencySettingsService : IDisposable
    {
        /// <summary>
        /// Gets the nominal frequencies
        /// </summary>
        /// <returns>The <see cref="List{AcGridNominalFrequencyItemDto}"/>.</returns>
        List<AcGridNominalFrequencyItemDto> GetNominalFrequencies();

        /// <summary>
        /// Gets the frequency tolerances related to nominal values.
        /// </summary>
        /// <param name="nominalFrequencyValue">The nominal frequency value.</param>
        /// <returns>The <see cref="List{AcGridFrequencyToleranceItemDto}"/></returns>
        List<AcGridFrequencyToleranceItemDto> GetFrequencyTolerancesRelatedToNominalValues(float nominalFrequencyValue);

        /// <summary>
        /// Queries the all presets.
        /// </summary>
        /// <returns>The list of <see cref="IAcGridTolerance{AcGridFrequencyStandard}"/>.</returns>
        List<IAcGridTolerance<AcGridFrequencyStandard>> QueryAllPresets();


        /// <summary>
        /// Queries the specific frequency preset.
        /// </summary>
        /// <param name="nominalValue">The nominal value.</param>
        /// <param name="frequencyStandard">The frequency standard.</param>
        /// <returns>The list of <see cref="IAcGridTolerance{AcGridFrequencyStandard}"/>.</returns>
        List<IAcGridTolerance<AcGridFrequencyStandard>> QuerySpecificFrequencyPreset(float nominalValue, AcGridFrequencyStandard frequencyStandard);

        /// <summary>
        /// Refresh the service.
        /// </summary>
        void RefreshService(AcGridMode activeAcGridMode);
    }
}
