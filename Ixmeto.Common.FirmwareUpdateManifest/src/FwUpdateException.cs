/*
 * Exception for failures while extracting, locating or validating a firmware package, usually with
 * the underlying exception kept as inner exception.
 */
using System;

namespace Ixmeto.Common.FirmwareUpdateManifest
{
    public class FwUpdateException : Exception
    {
        public FwUpdateException()
        {
        }

        public FwUpdateException(string message)
            : base(message)
        {
        }

        public FwUpdateException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
