/*
 * Defines the logging surface the rest of the code writes through: five severities, each with a
 * message-only overload and one that attaches an exception. Logging implements it over log4net.
 */
using System;

namespace Ixmeto.Common.Logging
{
    #region Interfaces
    public interface ILogging
    {
        void LogInfo(object message);
        void LogInfo(object message, Exception exception);

        void LogWarning(object message);
        void LogWarning(object message, Exception exception);

        void LogError(object message);
        void LogError(object message, Exception exception);

        void LogFatal(object message);
        void LogFatal(object message, Exception exception);

        void LogDebug(object message);
        void LogDebug(object message, Exception exception);
    }
    #endregion
}
