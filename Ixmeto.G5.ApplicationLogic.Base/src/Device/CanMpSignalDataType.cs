/*
 * Signal data types numbered 0 to 7, covering 16-, 32- and 64-bit integers, both signed and
 * unsigned, and 32- and 64-bit floats.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum CanMpSignalDataType
    {
        UInt16 = 0,
        SInt16 = 1,
        UInt32 = 2,
        SInt32 = 3,
        Float32 = 4,
        UInt64 = 5,
        SInt64 = 6,
        Float64 = 7,
    }
}
