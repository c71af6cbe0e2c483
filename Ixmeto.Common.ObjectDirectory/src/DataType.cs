using System;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Values are numbered in declaration order; reordering changes stored numeric values.
    /// </summary>
    [Serializable]
    public enum DataType
    {
        Int8,
        UInt8,
        Char,
        Int16,
        UInt16,
        Int32,
        UInt32,
        Float,
        Int64,
        UInt64,
        Double,
        Ascii,
        Unicode,
        // Appended for the object types that have no member above.
        Boolean,
        OctetString,
        IQ24
    }
}
