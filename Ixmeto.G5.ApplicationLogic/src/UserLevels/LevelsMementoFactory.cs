using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Creates the mementos every user level manager has.
/// </summary>
public class LevelsMementoFactory
{
    /// <summary>
    /// The basic mementos: the selection is always kept with the connected device.
    /// </summary>
    public IEnumerable<ILevelsMemento> BasicMementoList(ISystem system)
    {
        return new List<ILevelsMemento> { new HwLevelsMemento(system) };
    }
}
