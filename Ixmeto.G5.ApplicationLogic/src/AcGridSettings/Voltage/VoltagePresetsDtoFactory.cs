/*
 * Builds the voltage DTO lists and the single nominal-voltage DTO handed to AC grid settings.
 * Legacy mode gets fixed one-entry lists whose numbers are zero. Extended mode copies each given
 * tolerance preset into a DTO. A nominal voltage is snapped to an entry of a fixed table, with 0
 * as the fallback.
 */
namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage
{
    using System.Collections.Generic;
    using Ch.Ixmeto.Common.Extensions;
    using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;
    using Ixmeto.G5.Resources.Resources;

    public class VoltagePresetsDtoFactory : IVoltagePresetsDtoFactory
    {
        /// <inheritdoc />
        public List<AcGridVoltageToleranceItemDto> CreateLegacyModeVoltageToleranceDtoList()
        {
            // Legacy mode reuses the supported legacy list, so both calls return a new one-entry
            // list on each call.
            return CreateSupportedLegacyTolerances();
        }

        /// <inheritdoc />
        public List<AcGridVoltageToleranceItemDto> CreateSupportedLegacyTolerances()
        {
            // Legacy mode offers a single Predefined_1 entry whose limits and nominal are all zero.
            return new List<AcGridVoltageToleranceItemDto>{
                new AcGridVoltageToleranceItemDto(AcGridVoltageStandard.Predefined_1,
                    0,
                    0,
                    0,
                    true)
            };
        }

        /// <inheritdoc />
        public AcGridNominalVoltageItemDto CreateNominalVoltageDto(float nominalAcInputVoltage)
        {
            // Entries are tried in table order and the first match wins. For example, 400 returns
            // a DTO holding the table's 400F.
            foreach (var commonVoltage in commonVoltages)
            {
                // The actual tolerance here is whatever AlmostEquals does with float.Epsilon.
                if (nominalAcInputVoltage.AlmostEquals(commonVoltage, float.Epsilon))
                {
                    return new AcGridNominalVoltageItemDto(commonVoltage);
                }
            }

            // An input that matches no entry, for example 230, yields 0. That is the same result
            // as matching the table's own 0F entry.
            return new AcGridNominalVoltageItemDto(0);
        }

        /// <inheritdoc />
        public List<AcGridVoltageToleranceItemDto> CreateExtendedModeVoltageToleranceDtoList(IList<IAcGridTolerance<AcGridVoltageStandard>> acGridVoltagePresets, bool isSupported)
        {
            var acGridVoltageTolerances = new List<AcGridVoltageToleranceItemDto>();
            // Each input preset gives one DTO, in the input order, and all of them get the same
            // isSupported flag. An empty preset list gives an empty result.
            foreach (var acGridVoltagePreset in acGridVoltagePresets)
            {
                // Only Limit1 is read. Its lower and upper default values become the DTO's minimum
                // and maximum.
                acGridVoltageTolerances.Add(new AcGridVoltageToleranceItemDto(
                    acGridVoltagePreset.Standard,
                    acGridVoltagePreset.Limit1.LowerLimit.ValueLimit.DefaultValue,
                    acGridVoltagePreset.NominalValue,
                    acGridVoltagePreset.Limit1.UpperLimit.ValueLimit.DefaultValue,
                    isSupported));
            }

            return acGridVoltageTolerances;
        }

        /// <inheritdoc />
        public List<AcGridNominalVoltageItemDto> CreateLegacyNominalVoltageDtos()
        {
            return new List<AcGridNominalVoltageItemDto>{new AcGridNominalVoltageItemDto(0)};
        }

        /// <summary>
        /// The trailing 0F entry lets a zero input match explicitly.
        /// </summary>
        private readonly float[] commonVoltages = { 380F, 400F, 415F, 440F, 480F, 0F };
    }
}
