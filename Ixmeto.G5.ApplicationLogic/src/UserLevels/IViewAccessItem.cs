namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Represents the access to a view.
/// </summary>
public interface IViewAccessItem
{
    /// <summary>
    /// The view access type.
    /// </summary>
    ViewAccessType ViewAccess { get; }

    /// <summary>
    /// Caption of the view access.
    /// </summary>
    string CaptionViewAccess { get; }

    /// <summary>
    /// The first level view access type.
    /// </summary>
    ViewAccessFirstLevelType ViewAccessFirstLevel { get; }

    /// <summary>
    /// Caption of the first level view access.
    /// </summary>
    string CaptionViewAccessFirstLevel { get; }

    /// <summary>
    /// Flag if a license is needed.
    /// </summary>
    bool NeedLicense { get; set; }

    /// <summary>
    /// Flag if the item is selected.
    /// </summary>
    bool Selected { get; set; }

    /// <summary>
    /// Flag if the item is enabled.
    /// </summary>
    bool Enabled { get; set; }
}
