/*
 * Finds serial ports through WMI by querying Win32_PnPEntity in root\CIMV2, restricted to one
 * device setup class. Each public lookup builds a WQL query for all ports, for one port by its COM
 * id, or for all ports of a USB vendor and product. It hands the query to
 * QuerySerialPortInformation, which turns every result into a SerialPortInformation. A WMI failure
 * yields an empty list, which callers cannot tell apart from finding nothing.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// Class for serial port information provider.
    /// </summary>
    /// <seealso cref="Ixmeto.Common.DeviceAccess.DeviceSearcher.ISerialPortInformationProvider" />
    public class SerialPortInformationProvider : ISerialPortInformationProvider
    {
        private const string SerialPortNamePrefix = "COM";

        #region Constructor

        public SerialPortInformationProvider()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the serial port information.
        /// </summary>
        public List<ISerialPortInformation> GetSerialPortInformation()
        {
            string serialPortQuery = "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\"";

            return QuerySerialPortInformation(serialPortQuery);
        }

        /// <summary>
        /// Matches entity names that contain the id in parentheses, such as "USB Serial Port
        /// (COM3)". Including the closing parenthesis keeps "COM1" from matching "COM10". Returns
        /// null unless exactly one entity matches. Null throws ArgumentNullException and an empty
        /// string throws ArgumentException.
        /// </summary>
        public ISerialPortInformation GetSerialPortInformation(string serialPortId)
        {
            if(serialPortId == null)
            {
                throw new ArgumentNullException(nameof(serialPortId));
            }

            if(String.IsNullOrEmpty(serialPortId))
            {
                throw new ArgumentException("Serial port id cannot be empty.");
            }

            string serialPortQuery = "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\" AND Name LIKE '%(" + EscapeLikeValue(serialPortId) + ")%'";

            List<ISerialPortInformation> serialPortInformationList = QuerySerialPortInformation(serialPortQuery);
            if(serialPortInformationList.Count != 1)
            {
                return null;
            }

            return serialPortInformationList[0];
        }

        /// <summary>
        /// Builds the COM id from the number, so 3 looks up "COM3".
        /// </summary>
        public ISerialPortInformation GetSerialPortInformation(ushort serialPortId)
        {
            return GetSerialPortInformation($"{SerialPortNamePrefix}{serialPortId}");
        }

        /// <summary>
        /// Formats both ids as four uppercase hex digits, so vendor 0x1A2B and product 0x3C4D
        /// search for "VID_1A2B&amp;PID_3C4D" inside the plug-and-play id. In WQL LIKE an
        /// underscore matches any single character, including a literal underscore.
        /// </summary>
        public List<ISerialPortInformation> GetSerialPortInformation(uint vendorId, uint productId)
        {
            string vendorAndProductId = "VID_" + vendorId.ToString("X4") + "&PID_" + productId.ToString("X4");
            string serialPortQuery = "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\" AND PNPDeviceID LIKE '%" + vendorAndProductId + "%'";

            return QuerySerialPortInformation(serialPortQuery);
        }

        /// <summary>
        /// Makes a value literal inside a WQL LIKE string. Backslashes are doubled first so the
        /// backslash added before a quote is not doubled again. "[" is bracketed before "%" and "_"
        /// so the brackets those steps add are left alone. Example: "COM_1" becomes "COM[_]1".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            return value.Replace("\\", "\\\\")
                        .Replace("'", "\\'")
                        .Replace("[", "[[]")
                        .Replace("%", "[%]")
                        .Replace("_", "[_]");
        }

        private List<ISerialPortInformation> QuerySerialPortInformation(string serialPortQuery)
        {
            List<ISerialPortInformation> serialPortInformationList = new List<ISerialPortInformation>();
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", serialPortQuery))
                {
                    foreach (ManagementObject queriedObject in searcher.Get())
                    {
                        string serialPortName = queriedObject.GetPropertyValue("Name")?.ToString() ?? string.Empty;

                        string serialPortId = string.Empty;

                        try
                        {
                            // The id is the trimmed text between the last "(" and the last ")":
                            // "Communications Port (COM1)" gives "COM1". Without a ")" the length
                            // is negative, Substring throws, and the id stays empty.
                            int startingIndex = serialPortName.LastIndexOf("(", StringComparison.InvariantCulture) + 1;
                            int endIndex = serialPortName.LastIndexOf(")", StringComparison.InvariantCulture);

                            serialPortId = serialPortName.Substring(startingIndex, endIndex - startingIndex).Trim();
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // COM port name could not be parsed
                        }

                        string serialPortDescription = queriedObject.GetPropertyValue("Description")?.ToString() ?? string.Empty;
                        string serialPortplugAndPlayId = queriedObject.GetPropertyValue("PNPDeviceID")?.ToString() ?? string.Empty;

                        SerialPortInformation serialPortInformation = new SerialPortInformation(serialPortName, serialPortDescription, serialPortId, serialPortplugAndPlayId);

                        serialPortInformationList.Add(serialPortInformation);
                    }
                }
            }
            catch (ManagementException)
            {
                // Entries collected before the failure are dropped too.
                serialPortInformationList.Clear();

            }

            return serialPortInformationList;
        }

        #endregion
    }
}
