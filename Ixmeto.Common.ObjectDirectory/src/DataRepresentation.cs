/*
 * Each data representation is a single bit, so several can be combined, for example Decimal |
 * HexaDecimal gives 4 + 8 = 12.
 */
using System;

namespace Ixmeto.Common.ObjectDirectory
{
    [Serializable]
    [Flags]
    public enum DataRepresentation
    {
        Binary = 1 << 0,
        Octal = 1 << 1,
        Decimal = 1 << 2,
        HexaDecimal = 1 << 3,
        FloatingPoint = 1 << 4,
        IQ24 = 1 << 5,
        Logical = 1 << 6,
        String = 1 << 7
    }
}
