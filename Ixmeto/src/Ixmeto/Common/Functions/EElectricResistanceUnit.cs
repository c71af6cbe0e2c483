/*
 * Lists resistance units; Undefined is 0, so a default-initialised field holds it.
 */
using System;

namespace Ixmeto.Common.Functions
{
    [Serializable()]
    public enum EElectricResistanceUnit
    {
        Undefined = 0,
        Gigaohm = 1,
        Kiloohm = 2,
        Megaohm = 3,
        Milliohm = 4,
        Ohm = 5,
    }
}
