using System.Collections.Generic;
using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting
{
    /// <summary>
    /// To format the <see cref="LicensingData"/> for output on the HMI for <see cref="Common.UserLevelType.Operator"/> and <see cref="Common.UserLevelType.ServiceEngineer"/>.
    /// </summary>
    public class FormatLicensingRelevantForAllUsers : IFormatLicensingRelevantForAllUsers
    {      
        /// <summary>
        /// It's a <see cref="IFormattingHelper"/>, which helps accessing the license data for formatting.       
        /// </summary>
        private IFormattingHelper FormattingHelper { get; set; }

        /// <summary>
        /// Needs a <see cref="IFormattingHelper"/>.
        /// </summary>
        public FormatLicensingRelevantForAllUsers(IFormattingHelper formattingHelper)
        {
            FormattingHelper = formattingHelper;
        }

        /// <summary>
        /// This function is for the configurating the visibility of the <see cref="LicensingData"/> for the <see cref="Common.UserLevelType.Operator"/> and the <see cref="Common.UserLevelType.ServiceEngineer"/>.
        /// </summary>
        /// <param name="allDefinedLicenses"> is a <see cref="List{T}"/> of <see cref="LicensingData"/>, which contains all licenses are defined.</param>
        /// <returns> <see cref="List{T}"/> of <see cref="LicensingData"/>, which contains a filtered <see cref="List{T}"/> of <see cref="LicensingData"/> for the users with <see cref="Common.UserLevelType.Operator"/> and <see cref="Common.UserLevelType.ServiceEngineer"/> .</returns>
        public List<LicensingData> ConfigureLicenseVisibility(List<LicensingData> allDefinedLicenses)
        {
            return GetAllUserRelevantLicenses(allDefinedLicenses);
        }

        /// <summary>
        /// This function is for the <see cref="Common.UserLevelType.Operator"/> and <see cref="Common.UserLevelType.ServiceEngineer"/>.
        /// </summary>
        /// <param name="allDefinedLicenses"> is a <see cref="List{T}"/> of <see cref="LicensingData"/>, which contains all licenses are defined.</param>
        public List<string> GetAllDefinedLicensesRelevantForAllUsers(List<LicensingData> allDefinedLicenses)
        {
            return ConfigureLicenseVisibility(allDefinedLicenses).Select(licensingData => licensingData.OptionsNumberAlternativeTypeString).ToList();
        }

        private List<LicensingData> GetAllUserRelevantLicenses(List<LicensingData> listOfLicensingData)
        {
            List<LicensingData> adaptedLicenses = FormattingHelper.AdaptAlternativeTypeString(listOfLicensingData);
            List<LicensingData> specialLicenses = AdaptUserRelevantSpecialLicenses(adaptedLicenses);
            List<LicensingData> regularLicenses = LicenseFilter.FilterForRegularLicenses(adaptedLicenses);

            regularLicenses.AddRange(specialLicenses);
            return regularLicenses;
        }

        /// <summary>
        /// Gets the adapted valid list of user-relevant <see cref="LicensingData"/> for <see cref="Common.UserLevelType.Operator"/> and <see cref="Common.UserLevelType.ServiceEngineer"/>
        /// </summary>
        /// <returns>A adapted valid list of user-relevant <see cref="LicensingData"/></returns>
        private List<LicensingData> AdaptUserRelevantSpecialLicenses(List<LicensingData> listOfAllLicenses)
        {
            List<LicensingData> adaptedLicensingData = TransformUserRelevantMasterModeToSlaveOnly(listOfAllLicenses);
            adaptedLicensingData.AddRange(TransformUserRelevantBaseToRental(listOfAllLicenses));
            
            return adaptedLicensingData;
        }

        /// <summary>
        /// Gets the adapted user-relevant <see cref="LicensingData"/> for <see cref="Common.UserLevelType.Operator"/> and <see cref="Common.UserLevelType.ServiceEngineer"/>.
        /// </summary>
        private List<LicensingData> TransformUserRelevantMasterModeToSlaveOnly(List<LicensingData> listOfAllLicenses)
        {
            List<LicensingData> userReleventMasterMode = new List<LicensingData>();

            foreach (var license in listOfAllLicenses)
            {
                if (license.LicenseOption == Common.LicenseOption.MasterMode && !(license.IsLicenseValid))
                {
                    license.OptionsNumberAlternativeTypeString = Resources.Resources.StringResources.SlaveOnly;
                    userReleventMasterMode.Add(license);                    
                }
            }

            return userReleventMasterMode;
        }

        /// <summary>
        /// Gets the adapted user-relevant <see cref="LicensingData"/> for <see cref="Common.UserLevelType.Operator"/> and <see cref="Common.UserLevelType.ServiceEngineer"/>.
        /// </summary>
        private List<LicensingData> TransformUserRelevantBaseToRental(List<LicensingData> listOfAllLicenses)
        {
            List<LicensingData> userRelevantBaseToRental = new List<LicensingData>();

            List<LicensingData> allVisibleBaseLicenses = LicenseFilter.FilterForVisibleBaseLicenses(listOfAllLicenses);

            List<LicensingData> validBaseLicenses = LicenseFilter.FilterForValidBaseLicenses(allVisibleBaseLicenses);
            validBaseLicenses.ForEach((x) => x.OptionsNumberAlternativeTypeString = Resources.Resources.StringResources.RentalLicense);
            userRelevantBaseToRental.AddRange(validBaseLicenses);

            List<LicensingData> baseLicUser = LicenseFilter.FilterForInvalidBaseLicenses(allVisibleBaseLicenses);

            List<LicensingData> invalidPermanentLicenses = LicenseFilter.FilterForPermanentLicenses(baseLicUser);
            invalidPermanentLicenses.ForEach((x) => x.OptionsNumberAlternativeTypeString = Resources.Resources.StringResources.RentalLicenseInvalid);
            userRelevantBaseToRental.AddRange(invalidPermanentLicenses);

            List<LicensingData> temporaryLicnses = LicenseFilter.FilterForTemporaryLicenses(baseLicUser);
            List<LicensingData> temporaryInvalidLicenses = temporaryLicnses.Where((l) => l.DateStatus.Contains(Resources.Resources.StringResources.LicenseInvalid)).ToList();
            temporaryInvalidLicenses.ForEach((x) => x.OptionsNumberAlternativeTypeString = Resources.Resources.StringResources.RentalLicenseInvalid);
            userRelevantBaseToRental.AddRange(temporaryInvalidLicenses);

            List<LicensingData> expiredLicnses = temporaryLicnses.Except(temporaryInvalidLicenses).ToList();
            expiredLicnses.ForEach((x) => x.OptionsNumberAlternativeTypeString = Resources.Resources.StringResources.RentalLicenseExpired);
            userRelevantBaseToRental.AddRange(expiredLicnses);
            return userRelevantBaseToRental;
        }
    }
}
