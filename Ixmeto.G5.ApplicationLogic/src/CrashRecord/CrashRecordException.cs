using System;
using System.Runtime.Serialization;

namespace Ixmeto.G5.ApplicationLogic.CrashRecord
{
    /// <summary>
    /// Crash record exception
    /// </summary>
    [Serializable]
    public class CrashRecordException : Exception
    {
        /// <summary>
        /// Crash record exception
        /// </summary>
        public CrashRecordException() { }

        /// <summary>
        /// Crash record exception
        /// </summary>
        public CrashRecordException(string message) : base(message) { }

        /// <summary>
        /// Crash record exception
        /// </summary>
        public CrashRecordException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Crash record exception
        /// </summary>
        protected CrashRecordException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
