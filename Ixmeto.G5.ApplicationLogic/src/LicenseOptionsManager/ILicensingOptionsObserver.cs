using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;

/// <summary>
/// Interface of observable object for license options
/// </summary>
public interface ILicensingOptionsObserver
{
    /// <summary>
    /// Observer object identifier
    /// </summary>
    string LicensingOptionsObserverIdentifier { get; set; }

    /// <summary>
    /// Method to be used by subscriber in order to be notified as soon publisher has new changes available
    /// </summary>
    void UpdateLicensingOptionsInformation(List<LicensingData> activatedLicensesList);
}
