using System;

namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    /// <summary>
    /// The medium a device is connected through.
    /// </summary>
    [Serializable]
    public enum EConnectionMedium
    {
        Ethernet = 0,
        Serial = 1,
        EFiber = 2,

        ESerial = Serial,
    }
}
