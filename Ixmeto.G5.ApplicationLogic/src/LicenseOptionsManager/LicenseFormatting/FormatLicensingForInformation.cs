/*
 * Builds the license list for the administrator's overview. It starts from licenses whose flags
 * mark them as once activated, takes out the master, base and eval entries, and puts back at most
 * one base license and at most one master license, chosen by validity, duration and user level.
 * The formatting helper then sets each entry's display string and sorts the list by license
 * option.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting
{
    /// <summary>
    /// To allocate everything which is formatting relevant for the license overview dialog of the Administrator.
    /// </summary>
    public sealed class FormatLicensingForInformation : IFormatLicensingForInformation
    {
        private const int UnlimitedLicenseDuration = 0;

        /// <summary>
        /// It's a <see cref="IFormattingHelper"/>, which helps accessing the license data for formatting.       
        /// </summary>
        private IFormattingHelper FormattingHelper { get; set; }

        /// <summary>
        /// Needs a <see cref="IFormattingHelper"/>.
        /// </summary>
        public FormatLicensingForInformation(IFormattingHelper formattingHelper)
        {
            FormattingHelper = formattingHelper;
        }

        /// <summary>
        /// This is for configurating the visibility of the <see cref="LicensingData"/> for the <see cref="Common.UserLevelType.Administrator"/> with <see cref="Common.UserLevelType.Factory"/>.
        /// </summary>
        public List<LicensingData> ConfigureLicenseVisibility(Common.UserLevelType currentUserLevel, List<LicensingData> allDefinedLicenses)
        {
            // FilterOnceActivatedLicenses returns a new list with no null entries, so removing a
            // null SingleOrDefault result does nothing; SingleOrDefault throws if the filtered
            // list holds two entries with the same option.
            List<LicensingData> configuredListOFLicensingData = FormattingHelper.FilterOnceActivatedLicenses(allDefinedLicenses);
            configuredListOFLicensingData.Remove(configuredListOFLicensingData.SingleOrDefault((l) => l.LicenseOption == Common.LicenseOption.MasterMode));
            configuredListOFLicensingData.Remove(configuredListOFLicensingData.SingleOrDefault((l) => l.LicenseOption == Common.LicenseOption.BaseLicense));
            configuredListOFLicensingData.Remove(configuredListOFLicensingData.SingleOrDefault((l) => l.LicenseOption == Common.LicenseOption.EvalLicense));

            // The base or eval entry is replaced by the single visible one chosen from all defined
            // licenses, not only from the flagged ones.
            List<LicensingData> validBaseLicense = LicenseFilter.FilterForVisibleBaseLicenses(allDefinedLicenses);
            configuredListOFLicensingData.AddRange(validBaseLicense);

            List<LicensingData> validMasterLicense = FilterForVisibleMasterLicenses(allDefinedLicenses, currentUserLevel);
            configuredListOFLicensingData.AddRange(validMasterLicense);

            // AdaptAlternativeTypeString writes the display string into each entry in place and
            // returns a new list sorted by LicenseOption.
            configuredListOFLicensingData = FormattingHelper.AdaptAlternativeTypeString(configuredListOFLicensingData);

            return configuredListOFLicensingData;
        }
        
        /// <summary>
        /// Returns a list of zero or one entry: a valid master license if one qualifies, otherwise
        /// an invalid one.
        /// </summary>
        private List<LicensingData> FilterForVisibleMasterLicenses(List<LicensingData> licenses, Common.UserLevelType currentUserLevel)
        {
            List<LicensingData> visibleMasterLicenses = new List<LicensingData>();

            LicensingData validMasterLicense = FilterForVisibleValidMasterLicense(licenses, currentUserLevel);
            if (validMasterLicense == null)
            {
                validMasterLicense = FilterForVisibleInvalidMasterLicense(licenses, currentUserLevel);
            }

            if(validMasterLicense != null)
            {
                visibleMasterLicenses.Add(validMasterLicense);
            }

            return visibleMasterLicenses;    
        }

        private LicensingData FilterForVisibleValidMasterLicense(List<LicensingData> licenses, Common.UserLevelType currentUserLevel)
        {
            List<LicensingData> validMasterLicenses = LicenseFilter.FilterForValidMasterLicenses(licenses);

            // A valid master license is shown only at Factory level and only when none of the
            // valid master licenses is permanent (ActivationDuration 0); otherwise null sends the
            // caller on to the invalid-master search.
            if(validMasterLicenses.Any() && (!LicenseFilter.FilterForPermanentLicenses(validMasterLicenses).Any()) && (currentUserLevel == Common.UserLevelType.Factory)) 
            {
                return validMasterLicenses.First();
            }
            return null;
        }

        private LicensingData FilterForVisibleInvalidMasterLicense(List<LicensingData> licenses, Common.UserLevelType currentUserLevel)
        {
            List<LicensingData> invalidMasterLicenses = LicenseFilter.FilterForInvalidMasterLicenses(licenses);  

            if (invalidMasterLicenses.Any())
            {
                // For example, with invalid masters A (date status not expired) and B (expired),
                // Factory sees B and other levels see A; when no entry is expired, every level
                // sees the first.
                LicensingData mostImportantLicense = invalidMasterLicenses.Where((l) => l.DateStatus.Contains(Resources.Resources.StringResources.LicenseExpired)).FirstOrDefault();
                if(mostImportantLicense != null && (currentUserLevel == Common.UserLevelType.Factory))
                {
                    return mostImportantLicense;
                }
                return invalidMasterLicenses.First();
            }
            return null;
        }
    }
}
