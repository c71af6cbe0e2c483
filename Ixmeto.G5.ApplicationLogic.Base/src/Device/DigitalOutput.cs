/*
 * Names the six digital outputs with zero-based values 0 to 5. DigitalOutputMask gives each output
 * its own bit instead.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Serializable]
    public enum DigitalOutput
    {
        DigitalOutput1 = 0,
        DigitalOutput2 = 1,
        DigitalOutput3 = 2,
        DigitalOutput4 = 3,
        DigitalOutput5 = 4,
        DigitalOutput6 = 5,
    }
}
