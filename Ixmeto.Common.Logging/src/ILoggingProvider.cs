/*
 * Factory contract that returns an ILogging for a given logger name.
 */
namespace Ixmeto.Common.Logging
{
    #region Interfaces

    public interface ILoggingProvider
    {
        ILogging GetLogger(string loggerName);
    }
    #endregion
}
