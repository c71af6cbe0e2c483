/*
 * Hands out a new Logging on each call; a null or empty name throws from the Logging constructor.
 */
namespace Ixmeto.Common.Logging
{
    public class LoggingProvider : ILoggingProvider
    {
        #region ILoggingProvider implementation

        public ILogging GetLogger(string loggerName)
        {
            return new Logging(loggerName);
        }

        #endregion
    }
}
