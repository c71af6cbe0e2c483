/*
 * Lists time units; Undefined is 0 and is what an unset field holds.
 */
using System;

namespace Ixmeto.Common.Functions
{
    [Serializable()]
    public enum ETimeUnit
    {
        Undefined = 0,
        Day = 1,
        Hour = 2,
        Microsecond = 3,
        Millisecond = 4,
        Minute = 5,
        Month30 = 6,
        Nanosecond = 7,
        Second = 8,
        Week = 9,
        Year365 = 10,
    }
}
