/*
 * Reason codes for directory exceptions, with Unknown as the zero default.
 */
using System;

namespace Ixmeto.Common.ObjectDirectory
{
    [Serializable]
    public enum ObjectDirectoryExceptionReason
    {
        Unknown = 0,
        ObjectNotExist = 1
    }
}
