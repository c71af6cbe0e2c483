/*
 * Bit flags covering the digital outputs, the relays, the LEDs, the water valve controls and
 * further outputs, one bit each. The flags combine with bitwise OR, and None is 0, meaning no bit
 * is set.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Flags]
    public enum DigitalOutputMask
    {
        None = 0,
        DigitalOutput1 = 1,
        DigitalOutput2 = 2,
        DigitalOutput3 = 4,
        DigitalOutput4 = 8,
        DigitalOutput5 = 16,
        DigitalOutput6 = 32,
        Reserved = 64,
        Relay1 = 128,
        Relay2 = 256,
        Relay3 = 512,
        LiveLed = 1024,
        PowerOnLed = 2048,
        StatusLed = 4096,
        ErrorLed = 8192,
        VoltageLed = 16384,
        CurrentLed = 32768,
        PowerLed = 65536,
        EtherCatRunLed = 131072,
        EtherCatErrorLed = 262144,
        WaterValveEnable = 524288,
        WaterValveSelect0 = 1048576,
        WaterValveSelect1 = 2097152,
        Rpp = 4194304,
        HighCap = 8388608,
        DeviceOutputMeasurement = 16777216,
        /// <summary>
        /// All is 33554431, which is 2^25 − 1. It sets bits 0 to 24, including Reserved at 64, so
        /// every named flag is included.
        /// </summary>
        All = 33554431,
    }
}
