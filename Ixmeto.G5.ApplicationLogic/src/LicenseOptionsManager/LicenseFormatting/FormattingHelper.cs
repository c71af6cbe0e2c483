/*
 * Prepares license data for display and selects licenses by their flags. One method writes the
 * display string into each entry and sorts the entries by option; another keeps only the entries
 * that pass a composed flag predicate. The predicates are Func properties, and the flag filter
 * chains them, checking first that an entry is defined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.G5.ApplicationLogic.Base;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting
{
    /// <summary>
    /// This Class contains all helping functions for <see cref="FormatLicensingRelevantForAllUsers"/> and <see cref="FormatLicensingForInformation"/> so that the common main logic refers only with on <see cref="FormattingHelper"/>.
    /// </summary>
    public class FormattingHelper : IFormattingHelper
    {
        /// <summary>
        /// This function formats the alternative OptionsNumberString of <see cref="FormatLicensingRelevantForAllUsers"/> and <see cref="FormatLicensingForInformation"/>. This is at the moment used for base licenses, limited time licenses, and time independent licenses.
        /// </summary>
        public List<LicensingData> AdaptAlternativeTypeString(List<LicensingData> listOfLicensingData)
        {
            List<LicensingData> result = new List<LicensingData>();

            // Base and eval entries are labelled as rental licenses; the objects are changed in
            // place, so the caller's list shows the new strings too.
            List<LicensingData> listOfBaseLicenses = LicenseFilter.FilterForBaseLicenses(listOfLicensingData);
            listOfBaseLicenses.ForEach((x) => x.OptionsNumberAlternativeTypeString = Resources.Resources.StringResources.RentalLicense);
            result.AddRange(listOfBaseLicenses);

            // Except compares by default equality and also drops duplicate entries from the rest.
            List<LicensingData> restOfLicenses = listOfLicensingData.Except(listOfBaseLicenses).ToList();
            restOfLicenses.ForEach((x) => x.OptionsNumberAlternativeTypeString = x.OptionsNumberTypeShortString);
            result.AddRange(restOfLicenses);

            // List.Sort is not stable, so entries with equal LicenseOption may change their
            // relative order.
            result.Sort((x, y) => x.LicenseOption.CompareTo(y.LicenseOption));

            return result;
        }

        /// <summary>
        /// This function filters the once activated licenses.
        /// </summary>
        public List<LicensingData> FilterOnceActivatedLicenses(List<LicensingData> listOfLicensingData)
        {
            return listOfLicensingData.Where(licensingData => ValidateLicensingFlagsFilter(licensingData)).ToList();
        }

        /// <summary>
        /// VerifyLicenseDataIsDefined runs first and short-circuits, so the other predicates, which
        /// dereference data, never see null or an undefined option.
        /// </summary>
        internal Func<LicensingData, bool> ValidateLicensingFlagsFilter => (LicensingData data) =>
            VerifyLicenseDataIsDefined(data)
            && (OnceActiveLicenseHasNowExpired(data) || LicenseIsCorrupted(data) || ActiveLicenseWithFlagInformation(data));

        public Func<LicensingData, bool> VerifyLicenseDataIsDefined => (LicensingData data) =>
          {
              return data != null && Enum.IsDefined(typeof(Common.LicenseOption), data.LicenseOption);
          };

        private Func<LicensingData, bool> OnceActiveLicenseHasNowExpired => (LicensingData data) =>
        {
            return !data.IsLicenseValid && data.LicensingFlags.HasFlag(Base.Device.LicensingFlags.Elapsed);
        };

        private Func<LicensingData, bool> LicenseIsCorrupted => (LicensingData data) =>
        {
            return data.LicensingFlags.HasFlag(Base.Device.LicensingFlags.Corrupt);
        };

        private Func<LicensingData, bool> ActiveLicenseWithFlagInformation => (LicensingData data) =>
        {
            // Because && binds tighter than ||, this reads: valid and either InvalidDate, or
            // NotAvailable without Corrupt and without Elapsed.
            return data.IsLicenseValid && (data.LicensingFlags.HasFlag(Base.Device.LicensingFlags.InvalidDate) ||
                                           data.LicensingFlags.HasFlag(Base.Device.LicensingFlags.NotAvailable) && !data.LicensingFlags.HasFlag(Base.Device.LicensingFlags.Corrupt) && !data.LicensingFlags.HasFlag(Base.Device.LicensingFlags.Elapsed));
        };
        
        public Func<LicensingData, bool> FilterLimitedBaseLicense => (LicensingData license) =>
        {
            if (license != null)
            {
                if (license.LicenseOption == Common.LicenseOption.BaseLicense || license.LicenseOption == Common.LicenseOption.EvalLicense)
                {
                    // Only base or eval licenses with a nonzero ActivationDuration count as
                    // limited; null and every other option give false.
                    return license.ActivationDuration != 0;
                }
            }

            return false;
        };
    }
}
