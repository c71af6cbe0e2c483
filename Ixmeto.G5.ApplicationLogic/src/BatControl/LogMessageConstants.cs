namespace Ixmeto.G5.ApplicationLogic.BatControl;

/// <summary>
/// Characters used to lay out log messages.
/// </summary>
internal static class LogMessageConstants
{
    /// <summary>Fills a log title up to its column width.</summary>
    public const char Dot = '.';
}
