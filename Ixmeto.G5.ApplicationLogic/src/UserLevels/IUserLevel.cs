using Ixmeto.G5.Common;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Represents a user level with its view access items.
/// </summary>
public interface IUserLevel
{
    /// <summary>
    /// The user level type.
    /// </summary>
    UserLevelType Level { get; }

    /// <summary>
    /// Detailed view access items of the level.
    /// </summary>
    IList<IViewAccessItem> DetailedAccessGuiLevelList { get; }

    /// <summary>
    /// First level view access items of the level.
    /// </summary>
    IList<IViewAccessItem> FirstLevelAccessGuiLevelList { get; }

    /// <summary>
    /// Caption of the level.
    /// </summary>
    string Caption { get; set; }
}
