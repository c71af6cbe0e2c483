/*
 * Carries a LoggingExceptionReason alongside the message, and the configurators choose a reason
 * for each failure they raise. Every constructor sets Reason, defaulting to Unknown. Message
 * appends the reason to the base text, and the serialization pair stores and restores Reason under
 * one key.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Ixmeto.Common.Logging
{
    [Serializable]
    public enum LoggingExceptionReason
    {
        /// <summary>
        /// Set by every constructor that takes no reason, including those that only wrap an inner
        /// exception.
        /// </summary>
        Unknown,
        NoConfigurationFile,
        InvalidConfigurationFile,
        NoLogFile,
        NoAccessRights,
        InvalidLoggerName,
        InvalidLogLevel
    }

    [Serializable]
    public class LoggingException : Exception
    {
        public LoggingException() { Reason = LoggingExceptionReason.Unknown; }
        public LoggingException(string message)
            : this(message, LoggingExceptionReason.Unknown)
        {
        }

        public LoggingException(string message, Exception innerException)
            : this(message, LoggingExceptionReason.Unknown, innerException)
        {
        }

        public LoggingException(string message, LoggingExceptionReason reason)
            : base(message)
        {
            Reason = reason;
        }

        public LoggingException(string message, LoggingExceptionReason reason, Exception innerException)
            : base(message, innerException)
        {
            Reason = reason;
        }

        protected LoggingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the value GetObjectData stores under the same key; the two key strings
            // must stay identical.
            Reason = (LoggingExceptionReason)info.GetValue("Reason", typeof(LoggingExceptionReason));
        }

        #region Properties
        /// <summary>
        /// Protected setter: only this class and derived types can change the reason after
        /// construction.
        /// </summary>
        public LoggingExceptionReason Reason { get; protected set; }
        /// <summary>
        /// Example: reason NoConfigurationFile with text "Logging configuration file not found"
        /// gives "Logging configuration file not found Reason: NoConfigurationFile", formatted with
        /// the invariant culture.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} Reason: {1}", base.Message, Reason);
            }
        }
        #endregion

        #region Serializable code

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Add custom fields
            info.AddValue("Reason", Reason);

            // Inherited fields
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
