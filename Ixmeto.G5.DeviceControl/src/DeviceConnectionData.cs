/*
 * Value types that carry the settings for opening a serial or an Ethernet connection. Their
 * constructors fill in defaults that callers can overwrite through the setters.
 */
namespace Ixmeto.G5.DeviceControl
{
    public struct SerialPortConnectionData
    {
        private const int BaudRateDefault = 38400;
        private const int AnswerTimeoutDefault = 1000;

        /// <summary>
        /// Chaining to this() zeroes every auto-property before the assignments. The port number is
        /// the only argument; the baud rate defaults to 38400, the read timeout to 1000, and the
        /// watchdog starts off.
        /// </summary>
        public SerialPortConnectionData(int comPortNumber) : this()
        {
            ComPortNumber = comPortNumber;
            BaudRate = BaudRateDefault;
            ReadTimeout = AnswerTimeoutDefault;
            EnableWatchdog = false;
        }

        public int ComPortNumber { get; set; }

        public int BaudRate { get; set; }

        public int ReadTimeout { get; set; }

        public bool EnableWatchdog { get; set; }
    }

    public struct EthernetConnectionData
    {
        private const int AnswerTimeoutDefault = 2000;

        /// <summary>
        /// Sets both endpoints, keeps the watchdog off and sets the answer timeout to 2000.
        /// </summary>
        public EthernetConnectionData(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber)
                : this()
        {
            TargetIpAddress = targetIpAddress;
            TargetPortNumber = targetPortNumber;
            HostIpAddress = hostIpAddress;
            HostPortNumber = hostPortNumber;
            EnableWatchdog = false;
            AnswerTimeout = AnswerTimeoutDefault;
        }

        public string TargetIpAddress { get; set; }

        public ushort TargetPortNumber { get; set; }

        public string HostIpAddress { get; set; }

        public ushort HostPortNumber { get; set; }

        public bool EnableWatchdog { get; set; }

        public int AnswerTimeout { get; set; }

    }
}
