/*
 * Bit flags for CAN configuration errors, so several errors can be combined in one value. NoError
 * is 0, bit 0 has no name, and InvalidParameter sits alone at bit 15.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Flags]
    public enum CanMpConfigurationError
    {
        NoError = 0,
        InvalidCanConfiguration = 2,
        InvalidSendProperties = 4,
        InvalidCycleTime = 8,
        InvalidDataLengthCode = 16,
        InvalidSignal = 32,
        InvalidDataType = 64,
        InvalidSignalFactor = 128,
        InvalidStartBit = 256,
        InvalidCanId = 512,
        InvalidParameter = 32768,
    }
}
