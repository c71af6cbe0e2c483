using System;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Exceptions
{
    /// <summary>
    /// Exception for support file export
    /// </summary>
    public class SupportFileExportException : Exception
    {
        /// <summary>
        /// Instantiates support file export exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">Inner exception</param>
        public SupportFileExportException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
