/*
 * Lists the CAN bus rates, fastest first. Each value equals its rate in bits per second, so a cast
 * gives the number directly.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum CanBaudRate
    {
        BaudRate_1000000 = 1000000,
        BaudRate_500000 = 500000,
        BaudRate_250000 = 250000,
        BaudRate_125000 = 125000,
        BaudRate_50000 = 50000,
        BaudRate_20000 = 20000,
    }
}
