/*
 * Names the four analog inputs with values 0 to 3, so each value works as a zero-based index.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Serializable]
    public enum AnalogInput
    {
        AnalogInput1 = 0,
        AnalogInput2 = 1,
        AnalogInput3 = 2,
        AnalogInput4 = 3,
    }
}
