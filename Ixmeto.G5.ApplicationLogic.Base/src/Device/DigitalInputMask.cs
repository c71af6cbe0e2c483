/*
 * Bit flags with one bit for each digital input plus further board signals. All is 8191, which is
 * 2^13 − 1, so it sets all 13 named bits from 1 to 4096.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Flags]
    public enum DigitalInputMask
    {
        None = 0,
        DigitalInput1 = 1,
        DigitalInput2 = 2,
        DigitalInput3 = 4,
        DigitalInput4 = 8,
        DigitalInput5 = 16,
        DigitalInput6 = 32,
        IsolatedDigitalInput = 64,
        WaterValveState = 128,
        SdCardDetect = 256,
        OptionCard1Detect = 512,
        OptionCard2Detect = 1024,
        OptionCard3Detect = 2048,
        IsolatedDigitalOutput = 4096,
        All = 8191,
    }
}
