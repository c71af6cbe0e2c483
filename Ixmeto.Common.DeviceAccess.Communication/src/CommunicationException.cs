using System;

namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Raised when a communication channel or its configuration cannot be used.
    /// </summary>
    public class CommunicationException : Exception
    {
        public CommunicationException(string message) : base(message)
        {
        }
    }
}
