/*
 * Names the data types a scope variable can hold, numbered 0 to 7.
 */
using System;

namespace Ixmeto.G5.Common
{
    public enum ScopeVariableDataType
    {
        SInt8 = 0,
        UInt8 = 1,
        SInt16 = 2,
        UInt16 = 3,
        SInt32 = 4,
        UInt32 = 5,
        Float = 6,
        Iq24 = 7
    }
}
