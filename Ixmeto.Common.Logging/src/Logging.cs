/*
 * Writes log messages through log4net under a fixed logger name. Each public method passes its
 * severity, message and optional exception to WriteLogEntry. WriteLogEntry looks up the log4net
 * logger again on every call, in the repository tied to the entry assembly, and writes only when
 * that logger has the severity enabled. No log4net logger is cached; the name is the only field.
 */
using log4net;
using System;
using System.Reflection;

namespace Ixmeto.Common.Logging
{
    public class Logging : ILogging
    {
        /// <summary>
        /// A null name throws ArgumentNullException before the empty check, so the two cases raise
        /// different exception types. An empty name throws ArgumentException. Whitespace-only names
        /// pass both checks and are accepted.
        /// </summary>
        public Logging(string loggerName)
        {
            if (loggerName == null)
            {
                throw new ArgumentNullException(nameof(loggerName));
            }

            if (string.IsNullOrEmpty(loggerName))
            {
                throw new ArgumentException("Logger name cannot be empty");
            }

            _loggerName = loggerName;
        }


        #region ILogging implementation

        public void LogInfo(object message) { WriteLogEntry(LoggingLevels.Info, message, null, GetRepositoryAssembly()); }

        public void LogInfo(object message, Exception exception) { WriteLogEntry(LoggingLevels.Info, message, exception, GetRepositoryAssembly()); }

        public void LogWarning(object message) { WriteLogEntry(LoggingLevels.Warning, message, null, GetRepositoryAssembly()); }

        public void LogWarning(object message, Exception exception) { WriteLogEntry(LoggingLevels.Warning, message, exception, GetRepositoryAssembly()); }

        public void LogError(object message) { WriteLogEntry(LoggingLevels.Error, message, null, GetRepositoryAssembly()); }

        public void LogError(object message, Exception exception) { WriteLogEntry(LoggingLevels.Error, message, exception, GetRepositoryAssembly()); }

        public void LogFatal(object message) { WriteLogEntry(LoggingLevels.Fatal, message, null, GetRepositoryAssembly()); }

        public void LogFatal(object message, Exception exception) { WriteLogEntry(LoggingLevels.Fatal, message, exception, GetRepositoryAssembly()); }

        public void LogDebug(object message) { WriteLogEntry(LoggingLevels.Debug, message, null, GetRepositoryAssembly()); }

        public void LogDebug(object message, Exception exception) { WriteLogEntry(LoggingLevels.Debug, message, exception, GetRepositoryAssembly()); }

        #endregion

        #region Private helpers

        /// <summary>
        /// Picks the assembly log4net uses to find the repository: the process entry assembly or,
        /// when there is none, the result of GetCallingAssembly called from inside this class.
        /// </summary>
        private Assembly GetRepositoryAssembly() { return Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly(); }
        /// <summary>
        /// Only the branch for logLevel can match. The IsXxxEnabled check then decides whether
        /// anything is written, so a disabled severity returns after the lookup without calling the
        /// write method. LoggingLevels values that have no branch here, Off and Trace, write
        /// nothing. The exception passed down is null for the message-only overloads.
        /// </summary>
        private void WriteLogEntry(LoggingLevels logLevel, object message, Exception exception, Assembly repositoryAssembly)
        {
            var logger = LogManager.GetLogger(repositoryAssembly, _loggerName);
            if ((logLevel == LoggingLevels.Info) && logger.IsInfoEnabled)
            {
                logger.Info(message, exception);
            }
            else if ((logLevel == LoggingLevels.Warning) && logger.IsWarnEnabled)
            {
                logger.Warn(message, exception);
            }
            else if ((logLevel == LoggingLevels.Error) && logger.IsErrorEnabled)
            {
                logger.Error(message, exception);
            }
            else if ((logLevel == LoggingLevels.Fatal) && logger.IsFatalEnabled)
            {
                logger.Fatal(message, exception);
            }
            else if ((logLevel == LoggingLevels.Debug) && logger.IsDebugEnabled)
            {
                logger.Debug(message, exception);
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// The only state; set once in the constructor and used for every lookup.
        /// </summary>
        private readonly string _loggerName;

        #endregion
    }
}
