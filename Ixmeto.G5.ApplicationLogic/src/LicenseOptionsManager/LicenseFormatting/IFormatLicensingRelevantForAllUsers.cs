using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting;

/// <summary>
/// Interface <see cref="IFormatLicensingRelevantForAllUsers"/>.
/// </summary>
public interface IFormatLicensingRelevantForAllUsers
{
    /// <summary>
    /// Returns the licences shown to every user, whatever the user level, selected from all defined
    /// licences.
    /// </summary>
    List<LicensingData> ConfigureLicenseVisibility(List<LicensingData> allDefinedLicenses);

    /// <summary>
    /// Get all defined licenses relevant for all users (only break down and current boost are shown to all users).
    /// </summary>
    /// <param name="allDefinedLicenses">Collection of all defined licenses.</param>
    /// <returns>All licenses relevant for all users.</returns>
    List<string> GetAllDefinedLicensesRelevantForAllUsers(List<LicensingData> allDefinedLicenses);
}
