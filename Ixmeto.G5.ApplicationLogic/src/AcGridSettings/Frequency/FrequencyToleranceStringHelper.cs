/*
 * Turns a grid frequency standard into the text shown for it, either in extended mode or in legacy
 * mode. Extended mode maps each standard to a fixed resource string. Legacy mode also takes the
 * minimum, nominal and maximum input frequency. When the nominal lies inside the limits, the two
 * predefined standards are shown as their deviation from the nominal. Otherwise they are shown as
 * raw minimum and maximum limits. The IncorrectConfiguration flag records which of these two
 * predefined outcomes the last legacy call produced, so callers read it right after that call.
 */
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency
{
    public class FrequencyToleranceStringHelper : IFrequencyToleranceStringHelper
    {
        /// <summary>
        /// Written only on the Predefined_1 and Predefined_2 legacy paths: false after a deviation
        /// string, true after a min/max string. Every other standard and every extended-mode call
        /// leave the previous value in place.
        /// </summary>
        public bool IncorrectConfiguration { get; set; }

        /// <summary>
        /// Ignores any frequency values: Predefined_1 always shows the plus-minus prefix with the
        /// 0.5 Hz resource, and Predefined_2 the prefix with the 1 Hz resource.
        /// </summary>
        public string GetExtendedModeItemString(AcGridFrequencyStandard acGridFrequencyStandard)
        {
            string item;

            switch (acGridFrequencyStandard)
            {
                case AcGridFrequencyStandard.VDE_AR_N_4105:
                    item = StringResources.AcGridSettingsNormVDEARN4105 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category1:
                    item = StringResources.AcGridSettingsNormIEEE1547Category1 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category2:
                    item = StringResources.AcGridSettingsNormIEEE1547Category2 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category3:
                    item = StringResources.AcGridSettingsNormIEEE1547Category3 ?? "";
                    break;
                case AcGridFrequencyStandard.UserDefined:
                    item = StringResources.UserDefined ?? "";
                    break;
                case AcGridFrequencyStandard.Predefined_1:
                    item = StringResources.AcGridSettingsPlusMinusDeviation + StringResources.AcGridCommonDevicationFrequencyZeroPointFiveHertz;
                    break;
                case AcGridFrequencyStandard.Predefined_2:
                    item = StringResources.AcGridSettingsPlusMinusDeviation + StringResources.AcGridCommonDevicationFrequencyOneHertz;
                    break;
                // Any standard not listed here, including values outside the enum, falls back to
                // the Unknown resource.
                default:
                    item = StringResources.Unknown;
                    break;
            }

            return item;
        }

        /// <summary>
        /// The commonGridFrequencyStandards argument takes no part in choosing the string.
        /// </summary>
        public string GetLegacyModeItemString(
            AcGridFrequencyStandard acGridFrequencyStandard,
            CommonGridFrequencyStandards commonGridFrequencyStandards,
            float minimumAcInputFrequency, 
            float nominalAcInputFrequency, 
            float maximumAcInputFrequency)
        {
            // This requires minimum ≤ nominal ≤ maximum, limits included. Example: 49.5/50/50.5
            // takes the deviation path, while 59/50/61 takes the tolerance path. Because
            // comparisons with NaN are false, a NaN in any of the three values also goes to the
            // tolerance path.
            if (minimumAcInputFrequency <= nominalAcInputFrequency && nominalAcInputFrequency <= maximumAcInputFrequency) // normal case (default case)
            {
                return GetLegacyDeviation(acGridFrequencyStandard, minimumAcInputFrequency, nominalAcInputFrequency, maximumAcInputFrequency);
            }

            // we must handle specific discrepancy cases (e.g. nominal input frequency is not within limit bandwidth)
            return GetLegacySpecificFrequencyTolerance(
                    acGridFrequencyStandard,
                    minimumAcInputFrequency,
                    maximumAcInputFrequency);
        }

        /// <summary>
        /// Covers the legacy case where the nominal frequency lies within its limits. Only the two
        /// predefined standards compute text from the numbers; all other standards map to fixed
        /// resources.
        /// </summary>
        private string GetLegacyDeviation(
            AcGridFrequencyStandard acGridFrequencyStandard,
            float minimumAcInputFrequency, 
            float nominalAcInputFrequency, 
            float maximumAcInputFrequency)
        {
            string item;

            switch (acGridFrequencyStandard)
            {
                case AcGridFrequencyStandard.VDE_AR_N_4105:
                    item = StringResources.AcGridSettingsNormVDEARN4105 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category1:
                    item = StringResources.AcGridSettingsNormIEEE1547Category1 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category2:
                    item = StringResources.AcGridSettingsNormIEEE1547Category2 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category3:
                    item = StringResources.AcGridSettingsNormIEEE1547Category3 ?? "";
                    break;
                // Uses the AcGridSettingsUserDefined resource, whereas the other two switches use
                // UserDefined for this case.
                case AcGridFrequencyStandard.UserDefined:
                    item = StringResources.AcGridSettingsUserDefined ?? "";
                    break;
                case AcGridFrequencyStandard.Predefined_1:
                    item = GetDeviationFromNominalFrequencyValue(minimumAcInputFrequency, nominalAcInputFrequency, maximumAcInputFrequency);
                    break;
                case AcGridFrequencyStandard.Predefined_2:
                    item = GetDeviationFromNominalFrequencyValue(minimumAcInputFrequency, nominalAcInputFrequency, maximumAcInputFrequency);
                    break;
                default:
                    item = StringResources.Unknown;
                    break;
            }

            return item;
        }

        /// <summary>
        /// The deviations are measured from the nominal frequency, so they are non-negative when
        /// the caller has checked the ordering. Numbers are formatted with the current culture.
        /// </summary>
        private string GetDeviationFromNominalFrequencyValue(float minimumAcInputFrequency, float nominalAcInputFrequency, float maximumAcInputFrequency)
        {
            float lowerDeviation = nominalAcInputFrequency - minimumAcInputFrequency;
            float upperDeviation = maximumAcInputFrequency - nominalAcInputFrequency;

            IncorrectConfiguration = false;

            // Equal deviations give a single plus-minus value. Example: 49.5/50/50.5 gives lower
            // 0.5 and upper 0.5, which prints as the prefix, then 0.5, then the hertz unit. The
            // comparison goes through AlmostEquals with float.Epsilon as the tolerance.
            if (lowerDeviation.AlmostEquals(upperDeviation, float.Epsilon))
            {
                return $"{StringResources.AcGridSettingsPlusMinusDeviation}{lowerDeviation}{StringResources.UnitHertz}";
            }

            // Unequal deviations print the upper one first. Example: 49/50/50.5 gives "+0.5" and
            // the hertz unit, then "/-1" and the hertz unit.
            return $"+{upperDeviation}{StringResources.UnitHertz}/-{lowerDeviation}{StringResources.UnitHertz}";

        }

        /// <summary>
        /// Covers the legacy case where the nominal frequency lies outside its limits. The nominal
        /// is not passed on, so the text can show only the limits.
        /// </summary>
        private string GetLegacySpecificFrequencyTolerance(
            AcGridFrequencyStandard acGridFrequencyStandard,
            float minimumAcInputFrequency,
            float maximumAcInputFrequency)
        {
            string item;

            switch (acGridFrequencyStandard)
            {
                case AcGridFrequencyStandard.VDE_AR_N_4105:
                    item = StringResources.AcGridSettingsNormVDEARN4105 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category1:
                    item = StringResources.AcGridSettingsNormIEEE1547Category1 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category2:
                    item = StringResources.AcGridSettingsNormIEEE1547Category2 ?? "";
                    break;
                case AcGridFrequencyStandard.IEEE_1547_Category3:
                    item = StringResources.AcGridSettingsNormIEEE1547Category3 ?? "";
                    break;
                case AcGridFrequencyStandard.UserDefined:
                    item = StringResources.UserDefined ?? "";
                    break;
                case AcGridFrequencyStandard.Predefined_1:
                    item = GetSpecificFrequencyTolerance(minimumAcInputFrequency, maximumAcInputFrequency);
                    break;
                case AcGridFrequencyStandard.Predefined_2:
                    item = GetSpecificFrequencyTolerance(minimumAcInputFrequency, maximumAcInputFrequency);
                    break;
                default:
                    item = StringResources.Unknown;
                    break;
            }

            return item;
        }

        /// <summary>
        /// Marks the configuration as incorrect and shows both limits. Example: 59 and 61 give
        /// MinimumShort, a space, 59 and the hertz unit, then a slash, then MaximumShort, a space,
        /// 61 and the hertz unit.
        /// </summary>
        private string GetSpecificFrequencyTolerance(float minimumAcInputFrequency, float maximumAcInputFrequency)
        {
            IncorrectConfiguration = true;

            return $"{StringResources.MinimumShort} {minimumAcInputFrequency}{StringResources.UnitHertz}/{StringResources.MaximumShort} {maximumAcInputFrequency}{StringResources.UnitHertz}";
        }
    }
}
