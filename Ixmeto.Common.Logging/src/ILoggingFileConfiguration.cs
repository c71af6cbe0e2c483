/*
 * Exposes the chosen log file path and how many file names may be tried.
 */
namespace Ixmeto.Common.Logging
{
    #region Interfaces

    public interface ILoggingFileConfiguration
    {
        string LogFile { get; }
        ushort MaximumNumberOfLoggingInstances { get; }
    }
    #endregion
}
