/*
 * Exposes a device's Ethernet configuration and link status as typed .NET values by reading and
 * writing object-directory entries through the DataExchange base. Each constructor resolves a
 * device type, device id and board id, and then InitObjectItems looks up one object item per
 * setting in the SystemGeneralStartupMode functions group and stores it in a field. Getters pass
 * their field to ReadValue or ReadData and convert the raw value: a uint becomes an IPAddress,
 * packed 2-bit port fields become enums, and a nonzero word becomes true. Setters convert back and
 * call WriteValue. A failed lookup resets every field to null.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Net;
using System.Net.NetworkInformation;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.Common.Extensions;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// No setting values are cached here: each getter call performs a fresh ReadValue or ReadData
    /// through the base class rather than returning a stored value.
    /// </summary>
    public sealed class EthernetSettings : DataExchange, IEthernetSettings
    {
        #region Private fields

        /// <summary>
        /// These handles are assigned together in InitObjectItems and nulled together in
        /// ResetObjectItems. After any failed lookup all of them are null.
        /// </summary>
        private IDeviceObjectItem _macAddressObjectItem;
        private IDeviceObjectItem _dhcpActiveObjectItem;
        private IDeviceObjectItem _ipAddressObjectItem;
        private IDeviceObjectItem _subNetMaskObjectItem;
        private IDeviceObjectItem _gatewayObjectItem;
        private IDeviceObjectItem _mediaStateObjectItem;
        private IDeviceObjectItem _connectionSpeedObjectItem;
        private IDeviceObjectItem _duplexModeObjectItem;
        private IDeviceObjectItem _dhcpModeObjectItem;
        private IDeviceObjectItem _staticIpAddressObjectItem;
        private IDeviceObjectItem _staticSubNetMaskObjectItem;
        private IDeviceObjectItem _staticGatewayObjectItem;
        private IDeviceObjectItem _domainNameObjectItem;
        private IDeviceObjectItem _deviceNameObjectItem;
        private IDeviceObjectItem _changeSettingsObjectItem;
        private IDeviceObjectItem _optionalPortsObjectItem;
        private IDeviceObjectItem _ipV6ObjectItem;
        private IDeviceObjectItem _enableIpV6InterfaceObjectItem;
        private IDeviceObjectItem _dualMacModeObjectItem;
        private IDeviceObjectItem _hmiIpV6ObjectItem;
        private IDeviceObjectItem _hmiPortAutoNegotiationObjectItem;
        private IDeviceObjectItem _userPortAutoNegotiationObjectItem;
        private IDeviceObjectItem _hmiPortMacAddressObjectItem;
        #endregion

        #region Constructor

        /// <summary>
        /// This constructor can be utilized for the standard parameter set (System)
        /// </summary>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="system"></param>
        public EthernetSettings(IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) : this(valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        { }

        /// <summary>
        /// This constructor can be utilized for the device-specific parameter sets (Device)
        /// </summary>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="device"></param>
        public EthernetSettings(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        { }

        /// <summary>
        /// This constructor can be utilized for the device- and board-specific parameter sets (Board)
        /// </summary>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="board"></param>
        public EthernetSettings(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) : this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId) { }

        /// <summary>
        /// All three public constructors funnel into this one. The device constructor falls back to
        /// TopCon5Io.LocalBoardId as the board id when GetControllerBoard returns null.
        /// </summary>
        private EthernetSettings(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The boolean result is ignored, so a failed lookup still yields a constructed object
            // whose object-item fields are all null.
            InitObjectItems();
        }

        #endregion

        #region Methods


        #region Public methods


        /// <inheritdoc />
        public PhysicalAddress GetMacAddress(byte callerId)
        {
            // Exactly 6 bytes are requested, the length of an Ethernet MAC address. A null result
            // from ReadData is passed on as a null PhysicalAddress rather than an exception.
            var physicalAddressBytes = ReadData(_macAddressObjectItem, 6, callerId);
            if (physicalAddressBytes == null)
            {
                return null;
            }

            return new PhysicalAddress(physicalAddressBytes);
        }

        /// <inheritdoc />
        public bool IsDhcpEnabled(byte callerId)
        {
            ushort value = 0;
            // Any nonzero word counts as enabled. The local starts at 0, so if ReadValue leaves it
            // untouched the result is false.
            ReadValue(_dhcpActiveObjectItem, ref value, callerId);
            return (value != 0);
        }

        /// <inheritdoc />
        public IPAddress GetIpAddress(byte callerId)
        {
            uint value = 0;
            // IPAddress(long) takes the lowest byte as the first octet, so a read of 0x0A01A8C0
            // gives 192.168.1.10. This is the inverse of the BitConverter packing the static
            // setters use on a little-endian host.
            ReadValue(_ipAddressObjectItem, ref value, callerId);
            return new IPAddress(value);
        }

        /// <inheritdoc />
        public IPAddress GetSubnetMask(byte callerId)
        {
            uint value = 0;
            // Same uint-to-address conversion as GetIpAddress.
            ReadValue(_subNetMaskObjectItem, ref value, callerId);
            return new IPAddress(value);
        }

        /// <inheritdoc />
        public IPAddress GetGateway(byte callerId)
        {
            uint value = 0;
            // Same uint-to-address conversion as GetIpAddress.
            ReadValue(_gatewayObjectItem, ref value, callerId);
            return new IPAddress(value);
        }

        /// <inheritdoc />
        public MediaState GetMediaState(ushort physicalPortNumber, byte callerId)
        {
            ushort value = 0;
            // One word holds both physical ports: bits 0–1 for port 0 and bits 2–3 for port 1. For
            // example, a read of 0b0110 (6) gives 2 for port 0 and 1 for port 1.
            ReadValue(_mediaStateObjectItem, ref value, callerId);

            int valueForPortLevel;
            // Only ports 0 and 1 are mapped, and any other number throws
            // ArgumentOutOfRangeException. The port check comes after the read, so the read
            // happens even for an invalid port.
            switch (physicalPortNumber)
            {
                case 0:
                    valueForPortLevel = value & 0b11;
                    break;
                case 1:
                    valueForPortLevel = ((value >> 2) & 0b11);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"Physical port number {physicalPortNumber} is to high.");
            }

            // LinkDown is passed as the fallback for a 2-bit value that is not a defined
            // MediaState.
            return EnumParser.ParseEnum(valueForPortLevel, MediaState.LinkDown);
        }

        /// <inheritdoc />
        public ConnectionSpeed GetConnectionSpeed(ushort physicalPortNumber, byte callerId)
        {
            ushort value = 0;
            // Same two-bits-per-port layout as GetMediaState.
            ReadValue(_connectionSpeedObjectItem, ref value, callerId);

            int valueForPortLevel;
            switch (physicalPortNumber)
            {
                case 0:
                    valueForPortLevel = value & 0b11;
                    break;
                case 1:
                    valueForPortLevel = ((value >> 2) & 0b11);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"Physical port number {physicalPortNumber} is to high.");
            }

            // default(ConnectionSpeed) is the enum's value 0. It sits in the same fallback
            // position that GetMediaState fills with LinkDown.
            return EnumParser.ParseEnum(valueForPortLevel, default(ConnectionSpeed));
        }

        /// <inheritdoc />
        public DuplexMode GetDuplexMode(ushort physicalPortNumber, byte callerId)
        {
            // Unlike the other reads, this local starts at 1. If ReadValue leaves it unchanged,
            // port 0 sees 1 and port 1 sees (1 >> 2) & 0b11 = 0.
            ushort value = 1;
            ReadValue(_duplexModeObjectItem, ref value, callerId);

            int valueForPortLevel;
            switch (physicalPortNumber)
            {
                case 0:
                    valueForPortLevel = value & 0b11;
                    break;
                case 1:
                    valueForPortLevel = ((value >> 2) & 0b11);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"Physical port number {physicalPortNumber} is to high.");
            }

            // Unknown is the fallback for a 2-bit value with no matching DuplexMode member.
            return EnumParser.ParseEnum(valueForPortLevel, DuplexMode.Unknown);
        }

        /// <inheritdoc />
        public string GetDomainName(byte callerId)
        {
            string value = String.Empty;
            ReadValue(_domainNameObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Enable/Disable the DHCP
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        public bool EnableDhcp(byte callerId)
        {
            // Writes 1 to the DhcpMode item, whereas IsDhcpEnabled reads a different item,
            // DhcpActive.
            return SetDhcpMode(true, callerId);
        }

        /// <summary>
        /// Enable/Disable the DHCP
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        public bool DisableDhcp(byte callerId)
        {
            // Writes 0 to the same DhcpMode item that EnableDhcp sets.
            return SetDhcpMode(false, callerId);
        }

        /// <inheritdoc />
        public IPAddress GetStaticIpAddress(byte callerId)
        {
            uint value = 0;
            ReadValue(_staticIpAddressObjectItem, ref value, callerId);
            return new IPAddress(value);
        }

        /// <inheritdoc />
        public bool SetStaticIpAddress(IPAddress ipAddress, byte callerId = 0)
        {
            // If the address fails the IsIpAddressFormatIpv4 check, ArgumentException is thrown
            // before anything is written.
            if (!ipAddress.IsIpAddressFormatIpv4())
            {
                throw new ArgumentException("ipAddress must be in IPv4 format.");
            }

            uint value = BitConverter.ToUInt32(ipAddress.GetAddressBytes(), 0);
            WriteValue(_staticIpAddressObjectItem, value, callerId);
            // Always returns true; the outcome of WriteValue is not reflected in the result.
            return true;
        }

        /// <inheritdoc />
        public IPAddress GetStaticSubnetMask(byte callerId)
        {
            uint value = 0;
            ReadValue(_staticSubNetMaskObjectItem, ref value, callerId);
            return new IPAddress(value);
        }

        /// <inheritdoc />
        public bool SetStaticSubnetMask(IPAddress subnetMask, byte callerId = 0)
        {
            if (!subnetMask.IsIpAddressFormatIpv4())
            {
                throw new ArgumentException("subnetMask must be in IPv4 format.");
            }

            uint value = BitConverter.ToUInt32(subnetMask.GetAddressBytes(), 0);
            WriteValue(_staticSubNetMaskObjectItem, value, callerId);
            return true;
        }

        /// <inheritdoc />
        public IPAddress GetStaticGateway(byte callerId)
        {
            uint value = 0;
            ReadValue(_staticGatewayObjectItem, ref value, callerId);
            return new IPAddress(value);
        }

        /// <inheritdoc />
        public bool SetStaticGateway(IPAddress gateway, byte callerId = 0)
        {
            if (!gateway.IsIpAddressFormatIpv4())
            {
                throw new ArgumentException("gateway must be in IPv4 format.");
            }

            // Same four-byte packing as SetStaticIpAddress, applied to the gateway.
            uint value = BitConverter.ToUInt32(gateway.GetAddressBytes(), 0);
            WriteValue(_staticGatewayObjectItem, value, callerId);
            return true;
        }

        /// <inheritdoc />
        public string GetDeviceName(byte callerId)
        {
            string value = string.Empty;
            ReadValue(_deviceNameObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc />
        public bool SetDeviceName(string value, byte callerId)
        {
            // The string goes to WriteValue as given, with no length or content check here.
            WriteValue(_deviceNameObjectItem, value, callerId);
            return true;
        }

        /// <inheritdoc />
        public bool ChangeSettings(byte callerId)
        {
            short changeSettings = 1; // Must not be 0, because if the value is 0 the change will not be applied.
            WriteValue(_changeSettingsObjectItem, changeSettings, callerId);
            return true;
        }

        /// <inheritdoc />
        public ushort GetNumberOfOptionalPorts(byte callerId)
        {
            ushort value = 0;
            // The count is returned exactly as read, with no range check.
            ReadValue(_optionalPortsObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc />
        public bool SetNumberOfOptionalPorts(ushort value, byte callerId = 0)
        {
            WriteValue(_optionalPortsObjectItem, value, callerId);
            return true;
        }

        /// <inheritdoc />
        public IPAddress GetIpV6Address(byte callerId)
        {
            string value = string.Empty;
            ReadValue(_ipV6ObjectItem, ref value, callerId);
            // IPAddress.Parse converts the text into an address. Text that is not a valid IPv4 or
            // IPv6 address raises FormatException, and a null value raises ArgumentNullException.
            return IPAddress.Parse(value);
        }

        /// <inheritdoc />
        public bool EnableIpV6Interface(byte callerId)
        {
            // Resolves to the private EnableIpV6Interface(bool, byte) overload, which writes 1.
            return EnableIpV6Interface(true, callerId);
        }

        /// <inheritdoc />
        public bool DisableIpV6Interface(byte callerId)
        {
            // Resolves to the private overload, which writes 0 to the same item.
            return EnableIpV6Interface(false, callerId);
        }
        /// <inheritdoc />
        public bool IsIpV6InterfaceEnabled(byte callerId)
        {
            ushort value = 0;
            // Unlike DHCP, this reads back the same object item that the enable/disable pair
            // writes.
            ReadValue(_enableIpV6InterfaceObjectItem, ref value, callerId);
            return (value != 0);
        }

        /// <inheritdoc />
        public bool EnableDualMacMode(byte callerId)
        {
            // Resolves to the private EnableDualMacMode(bool, byte) overload, which writes 1.
            return EnableDualMacMode(true, callerId);
        }

        /// <inheritdoc />
        public bool DisableDualMacMode(byte callerId)
        {
            return EnableDualMacMode(false, callerId);
        }

        /// <inheritdoc />
        public bool IsDualMacModeEnabled(byte callerId)
        {
            ushort value = 0;
            // Any nonzero word means dual MAC mode is enabled.
            ReadValue(_dualMacModeObjectItem, ref value, callerId);
            return (value != 0);
        }

        /// <inheritdoc />
        public IPAddress GetHmiIpV6Address(byte callerId)
        {
            string value = string.Empty;
            ReadValue(_hmiIpV6ObjectItem, ref value, callerId);
            // Same parsing as GetIpV6Address, with the same FormatException for text that is not
            // an address.
            return IPAddress.Parse(value);
        }

        /// <inheritdoc />
        public bool EnableHmiPortAutoNegotiation(byte callerId)
        {
            // Resolves to the private overload, which writes 1 to the HMI port's auto-negotiation
            // item.
            return EnableHmiPortAutoNegotiation(true, callerId);
        }

        /// <inheritdoc />
        public bool DisableHmiPortAutoNegotiation(byte callerId)
        {
            return EnableHmiPortAutoNegotiation(false, callerId);
        }
        /// <inheritdoc />
        public bool IsHmiPortAutoNegotiationEnabled(byte callerId)
        {
            ushort value = 0;
            ReadValue(_hmiPortAutoNegotiationObjectItem, ref value, callerId);
            return (value != 0);
        }

        /// <inheritdoc />
        public bool EnableUserPortAutoNegotiation(byte callerId)
        {
            // Resolves to the private overload, which writes 1 to the user port's auto-negotiation
            // item.
            return EnableUserPortAutoNegotiation(true, callerId);
        }

        /// <inheritdoc />
        public bool DisableUserPortAutoNegotiation(byte callerId)
        {
            return EnableUserPortAutoNegotiation(false, callerId);
        }
        /// <inheritdoc />
        public bool IsUserPortAutoNegotiationEnabled(byte callerId)
        {
            ushort value = 0;
            ReadValue(_userPortAutoNegotiationObjectItem, ref value, callerId);
            return (value != 0);
        }

        /// <inheritdoc />
        public PhysicalAddress GetHmiPortMacAddress(byte callerId)
        {
            // Same 6-byte read and null handling as GetMacAddress, against the HMI port's MAC
            // item.
            var physicalAddressBytes = ReadData(_hmiPortMacAddressObjectItem, 6, callerId);
            if (physicalAddressBytes == null)
            {
                return null;
            }

            return new PhysicalAddress(physicalAddressBytes);
        }


        /// <inheritdoc />
        public override bool InitObjectItems()
        {
            // Every lookup uses this one group and the base class's DeviceType, whichever device
            // or board id the instance was built with.
            var functionsGroup = EFunctionsGroups.SystemGeneralStartupMode;
            var objectDirectory = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            // Lookups run in field order inside one try block. The first ArgumentException or
            // ValueItemException skips the remaining lookups.
            try
            {
                _macAddressObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_MacAdress);
                _dhcpActiveObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_DhcpActive);
                _ipAddressObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_Ip);
                _subNetMaskObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_SubNetMask);
                _gatewayObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_Gateway);
                _mediaStateObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_MediaState);
                _connectionSpeedObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_SpeedState);
                _duplexModeObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_DuplexMode);
                _dhcpModeObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_DhcpMode);
                _staticIpAddressObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_StaticIp);
                _staticSubNetMaskObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_StaticSubnetMask);
                _staticGatewayObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_StaticGateway);
                _domainNameObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_DomainName);
                _deviceNameObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_DeviceName);
                _changeSettingsObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_ChangeSettings);
                _optionalPortsObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_OptionalPorts);
                _ipV6ObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_IpV6);
                _enableIpV6InterfaceObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_IpV6Interface);
                _dualMacModeObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_DualMacMode);
                _hmiIpV6ObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_HmiIpV6);
                _hmiPortAutoNegotiationObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_HmiPortAutoNegotiation);
                _userPortAutoNegotiationObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_UserPortAutoNegotiation);
                _hmiPortMacAddressObjectItem = objectDirectory.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.EthernetSettings_HmiPortMacAdress);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }


            // On any caught failure every field is reset, so no partial set of items is kept.
            // Exception types other than these two are not caught and propagate with the earlier
            // assignments still in place.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets all 23 handles to null; InitObjectItems calls it after a caught lookup failure.
        /// </summary>
        public override void ResetObjectItems()
        {
            _macAddressObjectItem = null;
            _dhcpActiveObjectItem = null;
            _ipAddressObjectItem = null;
            _subNetMaskObjectItem = null;
            _gatewayObjectItem = null;
            _mediaStateObjectItem = null;
            _connectionSpeedObjectItem = null;
            _duplexModeObjectItem = null;
            _dhcpModeObjectItem = null;
            _staticIpAddressObjectItem = null;
            _staticSubNetMaskObjectItem = null;
            _staticGatewayObjectItem = null;
            _domainNameObjectItem = null;
            _deviceNameObjectItem = null;
            _changeSettingsObjectItem = null;
            _optionalPortsObjectItem = null;
            _ipV6ObjectItem = null;
            _enableIpV6InterfaceObjectItem = null;
            _dualMacModeObjectItem = null;
            _hmiIpV6ObjectItem = null;
            _hmiPortAutoNegotiationObjectItem = null;
            _userPortAutoNegotiationObjectItem = null;
            _hmiPortMacAddressObjectItem = null;
        }

        /// <inheritdoc />
        public static IPAddress GetIpAddress(uint ipAddress)
        {
            // Static helper with the same conversion as the instance getters: the low byte is the
            // first octet, so 0x0101A8C0 yields 192.168.1.1.
            return new IPAddress(ipAddress);
        }




        #endregion

        #region Private methods

        private bool SetDhcpMode(bool enable, byte callerId)
        {
            // Maps enable to 1 and disable to 0, matching the nonzero test the read side uses.
            ushort value = enable ? (ushort)1 : (ushort)0;
            WriteValue(_dhcpModeObjectItem, value, callerId);
            return true;
        }

        private bool EnableIpV6Interface(bool enable, byte callerId)
        {
            // Writes 1 or 0 to the item that IsIpV6InterfaceEnabled reads back.
            ushort value = enable ? (ushort)1 : (ushort)0;
            WriteValue(_enableIpV6InterfaceObjectItem, value, callerId);
            return true;
        }

        private bool EnableDualMacMode(bool enable, byte callerId)
        {
            // Writes 1 or 0 to the item that IsDualMacModeEnabled reads back.
            ushort value = enable ? (ushort)1 : (ushort)0;
            WriteValue(_dualMacModeObjectItem, value, callerId);
            return true;
        }

        private bool EnableHmiPortAutoNegotiation(bool enable, byte callerId)
        {
            // Writes 1 or 0 to the item that IsHmiPortAutoNegotiationEnabled reads back.
            ushort value = enable ? (ushort)1 : (ushort)0;
            WriteValue(_hmiPortAutoNegotiationObjectItem, value, callerId);
            return true;
        }

        private bool EnableUserPortAutoNegotiation(bool enable, byte callerId)
        {
            // Writes 1 or 0 to the item that IsUserPortAutoNegotiationEnabled reads back.
            ushort value = enable ? (ushort)1 : (ushort)0;
            WriteValue(_userPortAutoNegotiationObjectItem, value, callerId);
            return true;
        }

        #endregion

        #endregion
    }
}
