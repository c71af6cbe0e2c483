namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;

/// <summary>
/// Interface of publisher object for licensing options
/// </summary>
public interface ILicensingOptionsSubject
{
    /// <summary>
    /// Method to be used by subscriber to register in licensing options manager
    /// </summary>
    void AttachLicensingOptionsObserver(ILicensingOptionsObserver userLevelObserver);

    /// <summary>
    /// Method to be used by subscriber to unregister in licensing options manager
    /// </summary>
    void DetachLicensingOptionsObserver(ILicensingOptionsObserver userLevelObserver);

    /// <summary>
    /// Notify method
    /// </summary>
    void NotifyLicensingOptionsObservers();
}
