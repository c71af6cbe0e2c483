/*
 * Groups helpers over licensing data: two list-to-list transforms and two predicates over single
 * LicensingData items.
 */
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting;

public interface IFormattingHelper
{
    List<LicensingData> AdaptAlternativeTypeString(List<LicensingData> listOfLicensingData);

    List<LicensingData> FilterOnceActivatedLicenses(List<LicensingData> listOfLicensingData);

    /// <summary>
    /// The predicates are exposed as delegates, so callers can pass them straight to LINQ calls
    /// such as Where.
    /// </summary>
    Func<LicensingData, bool> FilterLimitedBaseLicense { get; }

    Func<LicensingData, bool> VerifyLicenseDataIsDefined { get; }
}
