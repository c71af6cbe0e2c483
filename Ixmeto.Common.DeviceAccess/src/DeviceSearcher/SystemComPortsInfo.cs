/*
 * Builds a table of the COM ports the system reports, keyed by the number in each port name, and
 * records a lowest and highest bound with a validity flag. Refresh must run before lookups, since
 * the constructor leaves the table empty and IsValid false. The stored SerialPort objects are
 * created but not opened, and GetSerialPort and CreateSerialConnection hand out these same
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

// ReSharper disable CommentTypo
// ReSharper disable StringLiteralTypo

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    public class SystemComPortsInfo
    {
        private readonly Dictionary<uint, System.IO.Ports.SerialPort> _serialPorts;
        private uint _minComPort;
        private uint _maxComPort;

        private bool _isValid;

        public SystemComPortsInfo()
        {
            _serialPorts = new Dictionary<uint, System.IO.Ports.SerialPort>();
            _minComPort = 0;
            _maxComPort = 0;

            _isValid = false;
        }

        /// <summary>
        /// Each call starts from an empty table and assumes success. Any exception, such as a port
        /// name shorter than three characters, marks the data invalid and leaves MinComPort and
        /// MaxComPort at 0, although ports added before the failure stay in the table.
        /// </summary>
        public void Refresh()
        {
            _serialPorts.Clear();
            _minComPort = 0;
            _maxComPort = 0;
            _isValid = true;
            int minPort = 0;
            int maxPort = 0;

            try
            {
                string[] comPortNames = System.IO.Ports.SerialPort.GetPortNames();

                if (comPortNames.Length != 0)
                {
                    // Both bounds start at 1, so MinComPort is 1 whenever any port name was
                    // returned, unless a port numbered 0 is parsed; COM3 and COM7 give 1 and 7.
                    minPort = 1;
                    maxPort = 1;

                    foreach (string portName in comPortNames)
                    {
                        System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort(portName);
                        // Drops the first three characters and parses the rest, so "COM12" gives
                        // 12. Names that do not parse give -1 and are skipped. A repeated number
                        // is also skipped, and the first entry is kept.
                        int portNumber = Parse(portName.Substring(3), -1);
                        if (portNumber > -1 && !_serialPorts.ContainsKey((uint)portNumber))
                        {
                            _serialPorts.Add((uint)portNumber, port);
                            minPort = Math.Min(minPort, portNumber);
                            maxPort = Math.Max(maxPort, portNumber);
                        }
                    }
                }
            }
            catch
            {
                _isValid = false;
            }

            if (_isValid)
            {
                _minComPort = (uint)minPort;
                _maxComPort = (uint)maxPort;
            }
        }

        /// <summary>
        /// Converts a value to int. Null or DBNull give the default, and a bool gives 1 or 0.
        /// Anything else is parsed from its string form with any number style in the invariant
        /// culture, and falls back to the default.
        /// </summary>
        private static int Parse(
            // ReSharper disable once SuggestBaseTypeForParameter
            object value,
            int defaultValueIfNull)
        {
            if (value == null || value is DBNull)
            {
                return defaultValueIfNull;
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Empty:
                    return defaultValueIfNull;
                case TypeCode.Boolean:
                    return (bool)value ? 1 : 0;
                default:
                    if (int.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out int number))
                    {
                        return number;
                    }

                    return defaultValueIfNull;
            }
        }

        public bool Contains(uint port)
        {
            return _serialPorts.ContainsKey(port);
        }

        /// <summary>
        /// Returns null for a port that was not in the table at the last Refresh.
        /// </summary>
        public SerialConnection CreateSerialConnection(uint port, List<BaudRate> baudRates, TimeSpan timeOut, List<ushort> deviceTypeIncludedList)
        {
            System.IO.Ports.SerialPort serialConnection = GetSerialPort(port);
            if(serialConnection == null)
            {
                return null;
            }

            return new SerialConnection(serialConnection, port, baudRates, timeOut, deviceTypeIncludedList);
        }

        [SuppressMessage(category: "Microsoft.Design",
            checkId: "CA1024:UsePropertiesWhereAppropriate",
            Justification = "Reviewed. Suppression is OK here.")]
        public System.IO.Ports.SerialPort GetSerialPort(uint port)
        {
            if(!_serialPorts.ContainsKey(port))
            {
                return null;
            }

            return _serialPorts[port];
        }

        public uint MinComPort { get { return _minComPort; } }

        public uint MaxComPort { get { return _maxComPort; } }

        public bool IsValid { get { return _isValid; } }
    }
}
