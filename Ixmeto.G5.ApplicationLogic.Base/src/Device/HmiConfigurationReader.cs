namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    using Ch.Ixmeto.Common.Annotations;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.Common.Utilities.Generics;
    using Ixmeto.G5.Common;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;
    using global::System;
    using global::System.Net;
    using global::System.Net.NetworkInformation;

    /// <summary>
    /// Base class providing read access to the HMI configuration values of a device.
    /// </summary>
    public abstract class HmiConfigurationReader : DataExchange
    {
        #region Constants

        /// <summary>The known suspicious IPv4 address</summary>
        protected const string SuspiciousIPv4Address = "255.255.255.255";

        #endregion

        #region Members

        /// <summary>Gets the MAC address object item.</summary>
        protected IDeviceObjectItem MacAddressObjectItem;

        /// <summary>Gets the HMI type object item.</summary>
        protected IDeviceObjectItem HmiTypeObjectItem;

        /// <summary>Gets the HMI firmware version object item.</summary>
        protected IDeviceObjectItem FirmwareVersionObjectItem;

        /// <summary>Gets the IPv6 address object item.</summary>
        protected IDeviceObjectItem IpV6AddressObjectItem;

        /// <summary>Gets the IPv4 address object item.</summary>
        protected IDeviceObjectItem IpV4AddressObjectItem;

        /// <summary>Gets the subnet mask object item.</summary>
        protected IDeviceObjectItem SubnetMaskObjectItem;

        /// <summary>Gets the DHCP enabled object item.</summary>
        protected IDeviceObjectItem DhcpEnabledObjectItem;

        /// <summary>Gets the HMI identifier object item.</summary>
        protected IDeviceObjectItem HmiIdentifierObjectItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HmiConfigurationReader"/> class.
        /// </summary>
        /// <param name="valueItemHelper">
        /// The value item helper. Must not be null.
        /// </param>
        /// <param name="topConIo">
        /// The TopCon I/O. Must not be null.
        /// </param>
        /// <param name="deviceType">
        /// The device type.
        /// </param>
        /// <param name="deviceId">
        /// The device identifier.
        /// </param>
        /// <param name="boardId">
        /// The board identifier.
        /// </param>
        protected HmiConfigurationReader([NotNull] IValueItemHelper valueItemHelper, [NotNull] ITopConIo topConIo,
                                         G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HmiConfigurationReader"/> class.
        /// </summary>
        /// <param name="valueItemHelper">
        /// The value item helper. Must not be null.
        /// </param>
        /// <param name="topConIo">
        /// The TopCon I/O. Must not be null.
        /// </param>
        /// <param name="device">
        /// The corresponding device.
        /// </param>
        protected HmiConfigurationReader([NotNull] IValueItemHelper valueItemHelper, [NotNull] ITopConIo topConIo,
             [NotNull] IDevice device) : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public abstract override bool InitObjectItems();

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            MacAddressObjectItem = null;
            HmiTypeObjectItem = null;
            FirmwareVersionObjectItem = null;
            IpV6AddressObjectItem = null;
            IpV4AddressObjectItem = null;
            SubnetMaskObjectItem = null;
            DhcpEnabledObjectItem = null;
            HmiIdentifierObjectItem = null;
        }

        /// <summary>
        /// Initiates the object items with the specific function group.
        /// </summary>
        /// <param name="functionGroup">
        /// The function group.
        /// </param>
        /// <returns>
        /// True, if the object items were successfully initiated, false if an error occurred.
        /// </returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionGroup)
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                MacAddressObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_MAC_ADDRESS);
                HmiTypeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_HMI_TYPE);
                FirmwareVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_FIRMWARE_VERSION);
                IpV6AddressObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_IPV6_ADDRESS);
                IpV4AddressObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_IPV4_ADDRESS);
                SubnetMaskObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_NETMASK);
                DhcpEnabledObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_DHCP_ENABLED);
                HmiIdentifierObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_HMI_ID);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }
        protected HmiType ReadHmiType(byte callerId)
        {
            ushort value = 0;
            ReadValue(HmiTypeObjectItem, ref value, callerId);
            return EnumParser.ParseEnum(value, default(HmiType));
        }

        protected PhysicalAddress ReadMacAddress(byte callerId)
        {
            var address = string.Empty;
            ReadValue(MacAddressObjectItem, ref address, callerId);
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }
            return PhysicalAddress.Parse(address);
        }

        protected Version ReadFirmwareVersion(byte callerId)
        {
            return ReadVersion(FirmwareVersionObjectItem, callerId);
        }

        protected IPAddress ReadIpv6Address(byte callerId)
        {
            var ipAddress = string.Empty;
            ReadValue(IpV6AddressObjectItem, ref ipAddress, callerId);
            if (string.IsNullOrEmpty(ipAddress))
            {
                return null;
            }
            return IPAddress.Parse(ipAddress);
        }

        protected IPAddress ReadIpv4Address(byte callerId)
        {
            var ipAddress = string.Empty;
            ReadValue(IpV4AddressObjectItem, ref ipAddress, callerId);

            var debugMessage = "Reading a suspicious HMI-IPv4Address: " + ipAddress;
            if (ipAddress.Contains(SuspiciousIPv4Address))
            {
                Logger?.LogError(debugMessage + "\r\n" + Environment.StackTrace);
            }

            if (string.IsNullOrEmpty(ipAddress))
            {
                return null;
            }
            return IPAddress.Parse(ipAddress);
        }

        protected IPAddress ReadSubnetMask(byte callerId)
        {
            var subnetMask = string.Empty;
            ReadValue(SubnetMaskObjectItem, ref subnetMask, callerId);
            if (string.IsNullOrEmpty(subnetMask))
            {
                return null;
            }
            return IPAddress.Parse(subnetMask);
        }

        protected bool ReadDhcpEnabled(byte callerId)
        {
            ushort value = 0;
            ReadValue(DhcpEnabledObjectItem, ref value, callerId);
            return value != 0;
        }

        protected ushort ReadHmiIdentifier(byte callerId)
        {
            ushort value = 0;
            ReadValue(HmiIdentifierObjectItem, ref value, callerId);
            return value;
        }

        #endregion
    }
}
