namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Interface of publisher object for user levels
/// </summary>
public interface IUserLevelSubject
{
    /// <summary>
    /// Method to be used by subscriber to register
    /// </summary>
    void AttachUserLevelObserver(IUserLevelObserver userLevelObserver);

    /// <summary>
    /// Method to be used by subscriber to unregister
    /// </summary>
    void DetachUserLevelObserver(IUserLevelObserver userLevelObserver);

    /// <summary>
    /// Notify method
    /// </summary>
    void NotifyUserLevelObservers();
}
