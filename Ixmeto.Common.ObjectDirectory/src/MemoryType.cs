/*
 * Marks whether an object is held in volatile or non-volatile memory.
 */
using System;

namespace Ixmeto.Common.ObjectDirectory
{
    [Serializable]
    public enum MemoryType
    {
        Volatile,
        NonVolatile
    }
}
