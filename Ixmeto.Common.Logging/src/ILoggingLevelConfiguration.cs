/*
 * Reads and changes a named logger's level by level name, either in memory only or also in the
 * configuration file.
 */
namespace Ixmeto.Common.Logging
{
    #region Interfaces

    public interface ILoggingLevelConfiguration
    {
        string GetLogLevel(string loggerName);
        void SetLogLevel(string loggerName, string logLevelName);
        void SetLogLevelPersistent(string loggerName, string logLevelName);
    }
    #endregion
}
