namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Manages the user levels.
/// </summary>
public interface IUserLevelsManager : IUserLevelSubject
{
    /// <summary>
    /// The current user level configuration.
    /// </summary>
    UserLevelSelectionDto CurrentUserLevelConfiguration { get; }

    /// <summary>
    /// Saves the user levels.
    /// </summary>
    /// <param name="userLevelSelectionDto">The selection to save.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool SaveUserLevels(UserLevelSelectionDto userLevelSelectionDto);

    /// <summary>
    /// Validates the user level selection.
    /// </summary>
    /// <param name="userLevelSelectionDto">The selection to validate.</param>
    /// <param name="errorMessage">Message if the validation failed.</param>
    /// <returns><see langword="true"/> if valid, otherwise <see langword="false"/>.</returns>
    bool Validate(ref UserLevelSelectionDto userLevelSelectionDto, out string errorMessage);

    /// <summary>
    /// Checks whether the clock has been manipulated.
    /// </summary>
    /// <param name="currentUserLevelSelectionDto">The current selection.</param>
    /// <returns><see langword="true"/> if the clock has been manipulated, otherwise <see langword="false"/>.</returns>
    bool ClockManipulated(ref UserLevelSelectionDto currentUserLevelSelectionDto);

    /// <summary>
    /// Called when the application is closing.
    /// </summary>
    void ApplicationClosing();
}
