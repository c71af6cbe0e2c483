using System;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// Each member's value is the baud rate itself, so casting to int gives bits per second.
    /// </summary>
    [Serializable]
    public enum BaudRate
    {
        B38400 = 38400,
        B115200 = 115200,
        B230400 = 230400,
        B921600 = 921600,
    }
}
