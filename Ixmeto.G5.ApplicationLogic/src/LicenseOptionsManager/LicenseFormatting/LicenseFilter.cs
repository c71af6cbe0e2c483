/*
 * Static LINQ filters split licenses by option (base and eval, master mode, the rest), by validity
 * and by ActivationDuration, where 0 marks a permanent license and any other value a temporary
 * one. Each filter returns a new list and leaves its input untouched. The visible-base methods
 * combine these filters to pick at most one base license: a valid temporary one first, otherwise
 * an invalid one, preferring a temporary one.
 */
using Ixmeto.G5.Common;
using System.Collections.Generic;
using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting
{
    public static class LicenseFilter
    {
        public static List<LicensingData> FilterForRegularLicenses(List<LicensingData> listOfAllLicenses)
        {
            // Regular licenses are every option except base, eval and master mode, and only the
            // valid ones.
            return listOfAllLicenses.Where((l) => l.LicenseOption != LicenseOption.BaseLicense && 
                                                                l.LicenseOption != LicenseOption.EvalLicense && 
                                                                l.LicenseOption != LicenseOption.MasterMode && 
                                                                l.IsLicenseValid).ToList();
        }

        public static List<LicensingData> FilterForBaseLicenses(List<LicensingData> licenses)
        {
            return licenses.Where((l) => l.LicenseOption == LicenseOption.BaseLicense ||
                                         l.LicenseOption == LicenseOption.EvalLicense).ToList();
        }
        public static List<LicensingData> FilterForValidBaseLicenses(List<LicensingData> licenses)
        {
            return licenses.Where((l) =>(l.LicenseOption == LicenseOption.BaseLicense || l.LicenseOption == LicenseOption.EvalLicense) &&
                                         l.IsLicenseValid).ToList();
        }

        public static List<LicensingData> FilterForInvalidBaseLicenses(List<LicensingData> licenses)
        {
            return licenses.Where((l) =>
            (l.LicenseOption == LicenseOption.BaseLicense ||
            l.LicenseOption == LicenseOption.EvalLicense) &&
            !l.IsLicenseValid).ToList();
        }

        public static List<LicensingData> FilterForValidMasterLicenses(List<LicensingData> licenses)
        {
            return licenses.Where((l) => l.LicenseOption == LicenseOption.MasterMode && l.IsLicenseValid).ToList();
        }

        public static List<LicensingData> FilterForInvalidMasterLicenses(List<LicensingData> licenses)
        {
            return licenses.Where((l) => l.LicenseOption == LicenseOption.MasterMode && !l.IsLicenseValid).ToList();
        }

        public static List<LicensingData> FilterForTemporaryLicenses(List<LicensingData> licenses)
        {
            // ActivationDuration 0 means permanent here, matching FilterForPermanentLicenses
            // below, so the two always split the input between them.
            return licenses.Where((l) => l.ActivationDuration != 0).ToList();
        }
        public static List<LicensingData> FilterForPermanentLicenses(List<LicensingData> licenses)
        {
            return licenses.Where((l) => l.ActivationDuration == 0).ToList();
        }

        /// <summary>
        /// Returns zero or one entry. For example, with a valid permanent base license P and an
        /// invalid temporary one T, the valid search returns null because P is permanent, and the
        /// invalid search returns null because a valid one exists, so the list is empty.
        /// </summary>
        public static List<LicensingData> FilterForVisibleBaseLicenses(List<LicensingData> licenses)
        {
            List<LicensingData> validBaseLicenses = new List<LicensingData>();

            LicensingData validBaseLicense = FilterForVisibleValidBaseLicense(licenses);
            if (validBaseLicense == null)
            {
                validBaseLicense = FilterForVisibleInvalidBaseLicense(licenses);
            }
            if (validBaseLicense != null)
            {
                validBaseLicenses.Add(validBaseLicense);
            }

            return validBaseLicenses;
        }

        /// <summary>
        /// This function filters a valid temporary base license. If a valid permanent base license is available, it returns <see langword="null"/>.
        /// </summary>
        public static LicensingData FilterForVisibleValidBaseLicense(List<LicensingData> licenses)
        {
            List<LicensingData> validBaseLicenses = FilterForValidBaseLicenses(licenses);
            // With valid entries [temporary T1, temporary T2] this returns T1; adding any valid
            // permanent entry makes it return null.
            if (validBaseLicenses.Any() && (!FilterForPermanentLicenses(validBaseLicenses).Any()))
            {
                return validBaseLicenses.First();
            }
            return null;
        }

        /// <summary>
        /// This function filters the most important invalid license, regarding the settings of the options configuration dialog. First it looks about a temporary used base license and if not, it returns the first base license. 
        /// If there are no base license, this functions returns <see langword="null"/>. 
        /// </summary>
        public static LicensingData FilterForVisibleInvalidBaseLicense(List<LicensingData> licenses)
        {
            // Any valid base or eval entry, permanent or temporary, suppresses the invalid pick.
            if(FilterForValidBaseLicenses(licenses).Any())
            {
                return null;
            }
            
            List<LicensingData> invalidBaseLicenses = FilterForInvalidBaseLicenses(licenses);
            if (invalidBaseLicenses.Any())
            {
                // Among invalid entries the first temporary one wins; for example [permanent P,
                // temporary T] returns T, and [P] alone returns P.
                List<LicensingData> invalidTemporaryBaseLicenses = FilterForTemporaryLicenses(invalidBaseLicenses);
                if (invalidTemporaryBaseLicenses.Any())
                {
                    return invalidTemporaryBaseLicenses.First();
                }
                return invalidBaseLicenses.First();
            }
            return null;
        }
    }
}
