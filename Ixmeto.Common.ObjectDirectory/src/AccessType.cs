/*
 * Lists access types, where ReadWrite's value 3 equals Read (1) combined with Write (2).
 */
using System;

namespace Ixmeto.Common.ObjectDirectory
{
    [Serializable]
    public enum AccessType
    {
        Const = 0,
        Read = 1,
        Write = 2,
        ReadWrite = 3
    }
}
