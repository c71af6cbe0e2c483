using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// A memento that keeps the user level selection with the connected system; it follows the system when that changes.
/// </summary>
public abstract class LevelsMementoWithSystemConnection : ILevelsMemento
{
    protected LevelsMementoWithSystemConnection(ISystem system)
    {
        System = system;
    }

    protected ISystem System { get; private set; }

    /// <summary>
    /// Points the memento at the system now in use.
    /// </summary>
    public void UpdateSystem(ISystem system)
    {
        System = system;
    }

    public abstract void Save(UserLevelSelectionDto userLevelSelectionDto);

    public abstract UserLevelSelectionDto Restore(out string errorMessage);

    public abstract void Reset();
}
