/*
 * Exception for a deserialized manifest whose runtime type is not exactly FwUpdateManifest; the
 * constructors only forward to Exception.
 */
using System;

namespace Ixmeto.Common.FirmwareUpdateManifest.FwUpdate
{
    public class TypeArgumentException : Exception
    {
        public TypeArgumentException()
        {
        }

        public TypeArgumentException(string message)
            : base(message)
        {
        }

        public TypeArgumentException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
