/*
 * Builds the display DTOs for voltage choices. It gives a single nominal-voltage item, the fixed
 * legacy lists of nominal voltages and tolerances, and an extended-mode tolerance list from device
 * presets plus a support flag.
 */
using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage
{
    public interface IVoltagePresetsDtoFactory
    {
        AcGridNominalVoltageItemDto CreateNominalVoltageDto(float nominalAcInputVoltage);

        /// <summary>
        /// Unlike its frequency counterpart, the legacy tolerance list takes no nominal value.
        /// </summary>
        List<AcGridVoltageToleranceItemDto> CreateLegacyModeVoltageToleranceDtoList();

        List<AcGridVoltageToleranceItemDto> CreateExtendedModeVoltageToleranceDtoList(
                                                            IList<IAcGridTolerance<AcGridVoltageStandard>> acGridVoltagePresets,
                                                            bool isSupported);

        /// <summary>
        /// Returns the full legacy set of nominal-voltage items, with no input.
        /// </summary>
        List<AcGridNominalVoltageItemDto> CreateLegacyNominalVoltageDtos();
    }
}
