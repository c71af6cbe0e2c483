/*
 * Declares two exception types, each deriving directly from System.Exception and adding no members
 * beyond the three usual constructors that pass their arguments to the base class.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Exceptions
{
    public class BatControlConfigException : Exception
    {
        public BatControlConfigException() : base() { }
        public BatControlConfigException(string message) : base(message) { }
        /// <summary>
        /// The wrapped exception is kept as InnerException, so the underlying cause stays reachable
        /// when this is thrown.
        /// </summary>
        public BatControlConfigException(string message, Exception innerException) : base(message, innerException) { }
    }
    /// <summary>
    /// Carries no data of its own, so catch blocks tell it apart from the config exception only by
    /// its type.
    /// </summary>
    public class BatControlSequenceRunWrongStateException : Exception
    {
        public BatControlSequenceRunWrongStateException() : base() { }
        public BatControlSequenceRunWrongStateException(string message) : base(message) { }
        public BatControlSequenceRunWrongStateException(string message, Exception innerException) : base(message, innerException) { }
    }
}
