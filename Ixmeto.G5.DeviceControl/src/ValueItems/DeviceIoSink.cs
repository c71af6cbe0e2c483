/*
 * Three I/O targets with explicit int values, so reordering members keeps their numbers.
 */
using System;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    [Serializable]
    public enum DeviceIoSink : int { Hardware = 0, HardwareAutonomous = 1, AsyncReadWrite = 2 }
}
