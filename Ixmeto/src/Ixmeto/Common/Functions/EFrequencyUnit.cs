/*
 * Lists frequency units; Undefined is 0, so a new field of this type reads Undefined until set.
 */
using System;

namespace Ixmeto.Common.Functions
{
    [Serializable()]
    public enum EFrequencyUnit
    {
        Undefined = 0,
        BeatPerMinute = 1,
        CyclePerHour = 2,
        CyclePerMinute = 3,
        Gigahertz = 4,
        Hertz = 5,
        Kilohertz = 6,
        Megahertz = 7,
        RadianPerSecond = 8,
        Terahertz = 9,
    }
}
