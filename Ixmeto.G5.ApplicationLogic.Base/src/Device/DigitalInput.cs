/*
 * Names the six digital inputs with zero-based values 0 to 5. DigitalInputMask gives each input
 * its own bit instead.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Serializable]
    public enum DigitalInput
    {
        DigitalInput1 = 0,
        DigitalInput2 = 1,
        DigitalInput3 = 2,
        DigitalInput4 = 3,
        DigitalInput5 = 4,
        DigitalInput6 = 5,
    }
}
