namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Interface of observable object for user levels
/// </summary>
public interface IUserLevelObserver
{
    /// <summary>
    /// Observer object identifier
    /// </summary>
    string UserLevelObserverIdentifier { get; set; }

    /// <summary>
    /// Method to be used by subscriber in order to be notified as soon publisher has new changes available
    /// </summary>
    void UpdateUserLevelInformation(UserLevelSelectionDto userLevelSelectionDto);
}
