/*
 * Names the four analog outputs with values 0 to 3, which can be used as zero-based indexes.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Serializable]
    public enum AnalogOutput
    {
        AnalogOutput1 = 0,
        AnalogOutput2 = 1,
        AnalogOutput3 = 2,
        AnalogOutput4 = 3,
    }
}
