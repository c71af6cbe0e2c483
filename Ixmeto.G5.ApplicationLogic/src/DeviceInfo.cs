/*
 * Produces a one-line text summary of a whole device. GetInformationString first refreshes private
 * fields from the device's manufacturer information, type plate and Ethernet settings. It then
 * formats them with the fixed " | " separator, writing a localized not-available text for every
 * missing value. Each value is read in its own try block, so one failed read is logged and stored
 * as empty or null without stopping the others. With a null device every read is skipped, and all
 * values except the device id end up missing.
 */
using Ch.Ixmeto.Common.Extensions;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Resources;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <inheritdoc cref="IDeviceInfo"/>
    public sealed class DeviceInfo : IDeviceInfo
    {
        #region Constants

        private const string Separator = " | ";
        #endregion

        #region Fields

        /// <summary>
        /// Loaded once from the resources in the constructor and used for every missing value.
        /// </summary>
        private readonly string _notAvailable;
        private readonly ILogging _logger;

        // private members for internal state logging of device type plate 
        private ushort _deviceId;
        /// <summary>
        /// These fields keep the values of the last refresh. String fields hold null when the
        /// source object was missing and empty text when the read failed; the formatter treats both
        /// alike.
        /// </summary>
        private string _deviceName;
        private string _serialNumber;
        private PhysicalAddress _macAddress;
        private string _hostName;
        private IPAddress _ipAddress;
        private string _hardwareVersion;
        private string _softwareVersion;
        #endregion

        #region Construction/Destruction

        /// <inheritdoc />
        public DeviceInfo()
        {
            _notAvailable = GlobalResources.GetString(nameof(Ixmeto.G5.Resources.Resources.StringResources.NotAvailable));
            _logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;
        }
        #endregion

        #region Public methods

        /// <inheritdoc />
        public string GetInformationString(IDevice device)
        {
            // Must run first, since GetDeviceInfoString is fed only from the refreshed fields.
            RefreshDeviceInformation(device);

            return GetDeviceInfoString(_deviceId, _deviceName, _serialNumber, _macAddress, _hostName, _ipAddress, _hardwareVersion, _softwareVersion);
        }
        #endregion

        #region Private methods

        private string GetDeviceInfoString(ushort deviceId, string deviceName, string serialNumber, PhysicalAddress macAddress, string hostName, IPAddress ipAddress, string hardwareVersion, string softwareVersion)
        {
            StringBuilder infoString = new StringBuilder();
            // Example result: "DeviceId: 5 | DeviceName: ... | SerialNumber: ..." continuing
            // through HardwareVersion and SoftwareVersion, with the localized not-available text
            // in place of any missing part.
            infoString.Append("DeviceId: ");
            // The id is always printed as a number because the refresh falls back to the local
            // device id instead of leaving it empty.
            infoString.Append(deviceId.ToString());
            infoString.Append(Separator);
            infoString.Append("DeviceName: ");
            infoString.Append(string.IsNullOrEmpty(deviceName)
                                  ? _notAvailable
                                  : deviceName);
            infoString.Append(Separator);
            infoString.Append("SerialNumber: ");
            infoString.Append(string.IsNullOrEmpty(serialNumber)
                                  ? _notAvailable
                                  : serialNumber);
            infoString.Append(Separator);
            infoString.Append("MacAddress: ");
            // MAC and IP address are objects, so only null counts as missing for them.
            infoString.Append((macAddress == null)
                                  ? _notAvailable
                                  : macAddress.ToString('-')); // "-" = Windows style, ":" = unix style
            infoString.Append(Separator);
            infoString.Append("HostName: ");
            infoString.Append(string.IsNullOrEmpty(hostName)
                                  ? _notAvailable
                                  : hostName);
            infoString.Append(Separator);
            infoString.Append("IpAddress: ");
            infoString.Append((ipAddress == null)
                                  ? _notAvailable
                                  : ipAddress.ToString());
            infoString.Append(Separator);
            infoString.Append("HardwareVersion: ");
            infoString.Append(string.IsNullOrEmpty(hardwareVersion)
                                  ? _notAvailable
                                  : hardwareVersion);
            infoString.Append(Separator);
            infoString.Append("SoftwareVersion: ");
            infoString.Append(string.IsNullOrEmpty(softwareVersion)
                                  ? _notAvailable
                                  : softwareVersion);
            return infoString.ToString();
        }

        private void RefreshDeviceInformation(IDevice device)
        {
            // A null device, or a null id from it, falls back to TargetId.LocalDeviceId, so the
            // field always holds a number.
            _deviceId = device?.DeviceId ?? TargetId.LocalDeviceId;

            // The as-cast leaves this null if the object is not IManufacturerInformation; the name
            // and both versions are then read as null without any log entry.
            IManufacturerInformation manufacturerInformation = device?.ManufacturerInformation as IManufacturerInformation;
            IDeviceTypePlate deviceTypePlate = device?.DeviceTypePlate;
            // One settings object supplies the MAC address, host name and IP address.
            IEthernetSettings ethernetSettings = device?.EthernetSettings;

            try
            {
                _deviceName = manufacturerInformation?.GetManufacturerDeviceName();
            }
            catch (ValueItemException e)
            {
                // Only ValueItemException is handled in these blocks; other exceptions stop the
                // refresh and reach the caller.
                _logger.LogError("Cannot read device name.", e);
                _deviceName = string.Empty;
            }

            try
            {
                _serialNumber = deviceTypePlate?.GetSerialNumber();
            }
            catch (ValueItemException e)
            {
                _logger.LogError("Cannot read serial number.", e);
                _serialNumber = string.Empty;
            }

            try
            {
                _macAddress = ethernetSettings?.GetMacAddress();
            }
            catch (ValueItemException e)
            {
                _logger.LogError("Cannot read MAC address.", e);
                _macAddress = null;
            }

            try
            {
                // The host name shown is the name reported by the Ethernet settings, separate from
                // the manufacturer device name read above.
                _hostName = ethernetSettings?.GetDeviceName();
            }
            catch (ValueItemException e)
            {
                _logger.LogError("Cannot read host name.", e);
                _hostName = string.Empty;
            }

            try
            {
                _ipAddress = ethernetSettings?.GetIpAddress();
            }
            catch (ValueItemException e)
            {
                _logger.LogError("Cannot read ip address.", e);
                _ipAddress = null;
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                // Besides read failures, an out-of-range value during IP address retrieval is also
                // caught and logged separately, and the address is then treated as missing.
                _logger.LogError("Invalid ip address value received.", e);
                _ipAddress = null;
            }

            try
            {
                _hardwareVersion = manufacturerInformation?.GetManufacturerHardwareVersion();
            }
            catch (ValueItemException e)
            {
                _logger.LogError("Cannot read hardware version.", e);
                _hardwareVersion = string.Empty;
            }

            try
            {
                _softwareVersion = manufacturerInformation?.GetManufacturerSoftwareVersion();
            }
            catch (ValueItemException e)
            {
                _logger.LogError("Cannot read software version.", e);
                _softwareVersion = string.Empty;
            }
        }
        #endregion
    }
}
