/*
 * Maps the current user level and the list of all defined licenses to a list of licensing data.
 */
using Ixmeto.G5.Common;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting;

public interface IFormatLicensingForInformation
{
    List<LicensingData> ConfigureLicenseVisibility(UserLevelType currentUserLevel,
        List<LicensingData> allDefinedLicenses);
}
