namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Stores and restores user level selections.
/// </summary>
public interface ILevelsMemento
{
    /// <summary>
    /// Saves the user level selection.
    /// </summary>
    /// <param name="userLevelSelectionDto">The selection to save.</param>
    void Save(UserLevelSelectionDto userLevelSelectionDto);

    /// <summary>
    /// Restores the user level selection.
    /// </summary>
    /// <param name="errorMessage">Message if restoring failed.</param>
    /// <returns>The restored selection.</returns>
    UserLevelSelectionDto Restore(out string errorMessage);

    /// <summary>
    /// Resets the stored selection.
    /// </summary>
    void Reset();
}
