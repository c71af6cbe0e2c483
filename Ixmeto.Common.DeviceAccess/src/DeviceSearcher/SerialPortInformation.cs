/*
 * Immutable description of one serial port as found by the system query, with the port number
 * parsed from its id and a test for USB-attached ports.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// Class for serial port information.
    /// </summary>
    /// <seealso cref="Ixmeto.Common.DeviceAccess.DeviceSearcher.ISerialPortInformation" />
    public class SerialPortInformation : ISerialPortInformation
    {
        private const string SerialPortPrefix = "COM";

        public SerialPortInformation(string serialPortName, string serialPortDescription, string serialPortId, string serialPortPlugAndPlayId)
        {
            SerialPortName = serialPortName;
            SerialPortDescription = serialPortDescription;
            SerialPortId = serialPortId;
            SerialPortPlugAndPlayId = serialPortPlugAndPlayId;
        }

        public string SerialPortName { get; }

        public string SerialPortDescription { get; }

        public string SerialPortId { get; }

        public string SerialPortPlugAndPlayId { get; }

        /// <summary>
        /// Parses the digits after "COM" in SerialPortId. "COM7" gives 7, while "COM", "COMx", an
        /// id without the prefix, or a number above 65535 all give 0.
        /// </summary>
        public ushort SerialPortNumber
        {
            get
            {
                ushort serialPortNumber = 0;

                if (SerialPortId.StartsWith(SerialPortPrefix) && 
                    SerialPortPrefix.Length < SerialPortId.Length &&
                    !ushort.TryParse(SerialPortId.Substring(SerialPortPrefix.Length, SerialPortId.Length - SerialPortPrefix.Length), out serialPortNumber))
                {
                    serialPortNumber = 0;
                }

                return serialPortNumber;
            }
        }

        /// <summary>
        /// True when the plug-and-play id starts with "USB"; StartsWith here is case-sensitive and
        /// culture-sensitive.
        /// </summary>
        public bool VirtualPort
        {
            get
            {
                return SerialPortPlugAndPlayId.StartsWith(@"USB");
            }
        }
    }
}
