using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Represents the configuration of the user levels.
/// </summary>
public interface IUserLevelsConfiguration
{
    /// <summary>
    /// Path of the application folder.
    /// </summary>
    string ApplicationFolderPath { get; }

    /// <summary>
    /// The mementos used to store the user levels.
    /// </summary>
    IList<ILevelsMemento> LevelsMementos { get; }
}
