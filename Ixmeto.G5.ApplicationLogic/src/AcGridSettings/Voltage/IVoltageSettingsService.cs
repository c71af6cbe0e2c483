using System;
using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage
{
    /// <summary>
    /// The voltage settings service.
    /// </summary>
    public interface IVoltageSettingsService : IDisposable
    {
        /// <summary>
        /// Gets the nominal voltages.
        /// </summary>
        /// <returns>The <see cref="List{AcGridNominalVoltageItemDto}"/>.</returns>
        List<AcGridNominalVoltageItemDto> GetNominalVoltages();

        /// <summary>
        /// Gets the voltage tolerances.
        /// </summary>
        /// <param name="nominalVoltageValue">The nominal voltage value.</param>
        /// <returns>The <see cref="List{AcGridVoltageToleranceItemDto}"/>.</returns>
        List<AcGridVoltageToleranceItemDto> GetVoltageTolerances(float nominalVoltageValue);

        /// <summary>
        /// Queries the specific voltage preset.
        /// </summary>
        /// <param name="nominalValue">The nominal value.</param>
        /// <param name="voltageStandard">The nominal voltage.</param>
        /// <returns>The <see cref="List{IAcGridTolerance}"/>.</returns>
        List<IAcGridTolerance<AcGridVoltageStandard>> QuerySpecificVoltagePreset(float nominalValue, AcGridVoltageStandard voltageStandard);

        /// <summary>
        /// Queries all preset tolerances from voltage.
        /// </summary>
        /// <returns>The <see cref="List{IAcGridTolerance}"/>.</returns>
        List<IAcGridTolerance<AcGridVoltageStandard>> QueryAll();

        /// <summary>
        /// Refresh the service.
        /// </summary>
        void RefreshService(AcGridMode activeAcGridMode);
    }
}
