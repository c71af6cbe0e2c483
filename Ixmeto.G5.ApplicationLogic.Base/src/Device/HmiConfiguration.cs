/*
 * Writes and reads the HMI configuration of one device through object items of the HMI_CONFIG_EXE
 * function group, reusing the read helpers and object items of HmiConfigurationReader. Every
 * setter first writes one or more values with WriteValue and then calls ApplyChanges, which writes
 * 1 to a separate apply item, so the writes are always followed by a single apply trigger.
 * SetHmiConfiguration writes all fields in a fixed order and turns null text fields into empty
 * strings before that one apply. The object items are looked up once in the constructor; if any
 * lookup fails, they are all cleared to null through ResetObjectItems.
 */
using Ixmeto.Common.DeviceAccess.Communication;
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    using Ch.Ixmeto.Common.Annotations;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.Extensions;
    using Ixmeto.G5.Common;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;
    using global::System;
    using global::System.Net;
    using global::System.Net.NetworkInformation;

    /// <summary>
    /// Global access to HMI configuration functionalities.
    /// This device object can be regarded as a device object based implementation of the <see cref="IHmiConfiguration"/>
    /// interface.
    /// </summary>
    public sealed class HmiConfiguration : HmiConfigurationReader, IHmiConfiguration
    {
        #region Members

        /// <summary>
        /// Object item that receives the apply trigger written by ApplyChanges. It is set by the
        /// InitObjectItems override and cleared together with the base items by ResetObjectItems.
        /// </summary>
        private Ixmeto.Common.ObjectDirectory.IDeviceObjectItem _applyChangesObjectItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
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
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="valueItemHelper"/> is null.
        /// Thrown if <paramref name="topConIo"/> is null.
        /// </exception>
        private HmiConfiguration([NotNull] IValueItemHelper valueItemHelper, [NotNull] ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The virtual call dispatches to this class's override, which resolves the base items
            // and then the apply item. The boolean result is ignored, so a failed lookup leaves
            // the items null instead of failing construction.
            InitObjectItems();
        }

        /// <summary>
        /// Constructor.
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
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="valueItemHelper"/> is null.
        /// Thrown if <paramref name="topConIo"/> is null.
        /// </exception>
        public HmiConfiguration([NotNull] IValueItemHelper valueItemHelper, [NotNull] ITopConIo topConIo, [NotNull] IDevice device)
            : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc cref="IHmiConfiguration" />
        public HmiType GetHmiType(byte callerId)
        {
            return ReadHmiType(callerId);
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public IHmiConfigurationData GetHmiConfiguration(byte callerId)
        {
            // Returns null instead of throwing when the device answers any of the field reads with
            // the unknown-id result.
            return ReadHmiConfiguration(callerId);
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public bool SetHmiConfiguration(IHmiConfigurationData hmiConfigurationData, byte callerId)
        {
            if (hmiConfigurationData == null)
            {
                throw new ArgumentNullException(nameof(hmiConfigurationData));
            }

            // HmiType is written first, as its underlying ushort value.
            if (!WriteHmiType(hmiConfigurationData.HmiType, callerId))
            {
                return false;
            }
            // A null MAC address is written as an empty string. ReadMacAddress maps an empty
            // string back to null, so a null value survives a write and read round trip.
            if (hmiConfigurationData.MacAddress != null)
            {
                if (!WriteMacAddress(hmiConfigurationData.MacAddress, callerId))
                {
                    return false;
                }
            }
            else
            {
                if (!WriteMacAddress(string.Empty, callerId))
                {
                    return false;
                }
            }
            // A non-null version goes through the Version overload, which writes its ToString
            // form. Null becomes an empty string.
            if (hmiConfigurationData.FirmwareVersion != null)
            {
                if (!WriteFirmwareVersion(hmiConfigurationData.FirmwareVersion, callerId))
                {
                    return false;
                }
            }
            else
            {
                if (!WriteFirmwareVersion(string.Empty, callerId))
                {
                    return false;
                }
            }
            // The IPAddress overload throws ArgumentException for a non-IPv6 address. At that
            // point HmiType, MAC and firmware have already been written but ApplyChanges has not
            // yet run.
            if (hmiConfigurationData.IPv6Address != null)
            {
                if (!WriteIpv6Address(hmiConfigurationData.IPv6Address, callerId))
                {
                    return false;
                }
            }
            else
            {
                if (!WriteIpv6Address(string.Empty, callerId))
                {
                    return false;
                }
            }
            // The IPAddress overload throws ArgumentException unless the address is IPv4. A null
            // address is written as an empty string, which ReadIpv4Address turns back into null.
            if (hmiConfigurationData.IPv4Address != null)
            {
                if (!WriteIpv4Address(hmiConfigurationData.IPv4Address, callerId))
                {
                    return false;
                }
            }
            else
            {
                if (!WriteIpv4Address(string.Empty, callerId))
                {
                    return false;
                }
            }
            // The subnet mask must also be IPv4 format, for example 255.255.255.0. Null is written
            // as an empty string.
            if (hmiConfigurationData.SubnetMask != null)
            {
                if (!WriteSubnetMask(hmiConfigurationData.SubnetMask, callerId))
                {
                    return false;
                }
            }
            else
            {
                if (!WriteSubnetMask(string.Empty, callerId))
                {
                    return false;
                }
            }
            // DHCP is a plain bool, so it needs no null case. It is written as 1 or 0.
            if (!WriteDhcpEnabled(hmiConfigurationData.IsDhcpEnabled, callerId))
            {
                return false;
            }
            // The apply trigger comes last, after all seven fields, so the device receives one
            // apply for the whole set of writes.
            if (!ApplyChanges(callerId))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public Version GetFirmwareVersion(byte callerId)
        {
            return ReadFirmwareVersion(callerId);
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public bool SetFirmwareVersion([NotNull] Version firmwareVersion, byte callerId)
        {
            if (firmwareVersion == null)
            {
                throw new ArgumentNullException(nameof(firmwareVersion));
            }

            // The Version overload writes the dotted text, for example new Version(2, 1, 0)
            // becomes "2.1.0".
            if (!WriteFirmwareVersion(firmwareVersion, callerId))
            {
                return false;
            }
            if (!ApplyChanges(callerId))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public IPAddress GetIpv6Address(byte callerId)
        {
            return ReadIpv6Address(callerId);
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public bool SetIpv6Address([NotNull] IPAddress ipAddress, byte callerId)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException(nameof(ipAddress));
            }

            // A non-null IPv4 address passed here throws ArgumentException inside WriteIpv6Address
            // before anything is written.
            if (!WriteIpv6Address(ipAddress, callerId))
            {
                return false;
            }
            if (!ApplyChanges(callerId))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public IPAddress GetIpv4Address(byte callerId)
        {
            return ReadIpv4Address(callerId);
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public bool SetIpv4Address(IPAddress ipAddress, byte callerId)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException(nameof(ipAddress));
            }

            // An IPv6 address such as ::1 is rejected with ArgumentException before any value or
            // apply trigger is written.
            if (!WriteIpv4Address(ipAddress, callerId))
            {
                return false;
            }
            if (!ApplyChanges(callerId))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public IPAddress GetSubnetMask(byte callerId)
        {
            return ReadSubnetMask(callerId);
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public bool SetSubnetMask(IPAddress subnetMask, byte callerId)
        {
            if (subnetMask == null)
            {
                throw new ArgumentNullException(nameof(subnetMask));
            }

            // Only IPv4-format masks are accepted. The same format check is used as for IPv4
            // addresses.
            if (!WriteSubnetMask(subnetMask, callerId))
            {
                return false;
            }
            if (!ApplyChanges(callerId))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public bool GetDhcpEnabled(byte callerId)
        {
            return ReadDhcpEnabled(callerId);
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public bool SetDhcpEnabled(bool enabled, byte callerId)
        {
            // There is no argument check here because a bool cannot be null.
            if (!WriteDhcpEnabled(enabled, callerId))
            {
                return false;
            }
            if (!ApplyChanges(callerId))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="IHmiConfiguration" />
        public ushort GetHmiIdentifier(byte callerId)
        {
            return ReadHmiIdentifier(callerId);
        }

        /// <inheritdoc />
        public override bool InitObjectItems()
        {
            // Both this class's apply item and all of the reader's items are resolved within the
            // HMI_CONFIG_EXE group.
            return InitObjectItems(EFunctionsGroups.HMI_CONFIG_EXE);
        }

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // The base clears the eight reader items. The apply item is cleared afterwards, so
            // after a reset no item of this class is left set.
            base.ResetObjectItems();

            _applyChangesObjectItem = null;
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
        protected override bool InitObjectItems(EFunctionsGroups functionGroup)
        {
            // Base items are resolved first. If any of them fails, the base has already reset
            // them, and this method stops before looking up the apply item.
            if (!base.InitObjectItems(functionGroup))
            {
                return false;
            }

            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // Either an ArgumentException or a ValueItemException from the repository lookup
                // marks the initialization as failed.
                _applyChangesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HmiApplyChanges);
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
                // This calls the override, so the base items resolved a moment earlier are nulled
                // as well, and no half-initialized set of items remains.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        private bool WriteHmiType(HmiType hmiType, byte callerId)
        {
            // The enum is cast to its ushort value before writing. ReadHmiType parses it back with
            // default(HmiType) as its fallback.
            WriteValue(HmiTypeObjectItem, (ushort)hmiType, callerId);
            return true;
        }

        private bool WriteMacAddress(PhysicalAddress address, byte callerId)
        {
            // PhysicalAddress.ToString yields uppercase hex digits without separators, for example
            // "001A2B3C4D5E". PhysicalAddress.Parse in ReadMacAddress accepts this form.
            return WriteMacAddress(address.ToString(), callerId);
        }

        private bool WriteMacAddress(string address, byte callerId)
        {
            WriteValue(MacAddressObjectItem, address, callerId);
            return true;
        }

        private bool WriteFirmwareVersion(Version version, byte callerId)
        {
            // Version.ToString writes only the components that are defined, for example a two-part
            // version becomes "1.4".
            return WriteFirmwareVersion(version.ToString(), callerId);
        }

        private bool WriteFirmwareVersion(string version, byte callerId)
        {
            WriteValue(FirmwareVersionObjectItem, version, callerId);
            return true;
        }

        private bool WriteIpv6Address(IPAddress ipAddress, byte callerId)
        {
            // The format check runs before any write, so a wrong address family never reaches the
            // device.
            if (!ipAddress.IsIpAddressFormatIpv6())
            {
                throw new ArgumentException("ipAddress must be in IPv6 format.");
            }

            // IPAddress.ToString produces the compressed IPv6 text form, for example "fe80::1".
            return WriteIpv6Address(ipAddress.ToString(), callerId);
        }

        private bool WriteIpv6Address(string ipAddress, byte callerId)
        {
            WriteValue(IpV6AddressObjectItem, ipAddress, callerId);
            return true;
        }

        private bool WriteIpv4Address(IPAddress ipAddress, byte callerId)
        {
            if (!ipAddress.IsIpAddressFormatIpv4())
            {
                throw new ArgumentException("ipAddress must be in IPv4 format.");
            }

            return WriteIpv4Address(ipAddress.ToString(), callerId);
        }

        private bool WriteIpv4Address(string ipAddress, byte callerId)
        {
            var debugMessage = "Writing a suspicious HMI-IPv4Address: " + ipAddress;
            if (ipAddress.Contains(SuspiciousIPv4Address))
            {
                Logger?.LogError(debugMessage + "\r\n" + Environment.StackTrace);
            }

            WriteValue(IpV4AddressObjectItem, ipAddress, callerId);
            return true;
        }
        private bool WriteSubnetMask(IPAddress subnetMask, byte callerId)
        {
            // The same IPv4 check applies as for addresses, so an IPv6 mask throws
            // ArgumentException.
            if (!subnetMask.IsIpAddressFormatIpv4())
            {
                throw new ArgumentException("subnetMask must be in IPv4 format.");
            }

            return WriteSubnetMask(subnetMask.ToString(), callerId);
        }

        private bool WriteSubnetMask(string subnetMask, byte callerId)
        {
            WriteValue(SubnetMaskObjectItem, subnetMask, callerId);
            return true;
        }

        private bool WriteDhcpEnabled(bool dhcpEnabled, byte callerId)
        {
            // true maps to 1 and false maps to 0. ReadDhcpEnabled treats any nonzero value as
            // true.
            var dhcpEnabledValue = (ushort)(dhcpEnabled ? 1 : 0);
            WriteValue(DhcpEnabledObjectItem, dhcpEnabledValue, callerId);
            return true;
        }

        private bool ApplyChanges(byte callerId)
        {
            // The value 1 is written to the apply item to trigger the apply.
            const ushort applyChanges = 1;

            WriteValue(_applyChangesObjectItem, applyChanges, callerId);
            return true;
        }

        private IHmiConfigurationData ReadHmiConfiguration(byte callerId)
        {
            try
            {
                // Each field is a separate device read in this fixed order. A failure in a later
                // read discards the values already read.
                var hmiType = ReadHmiType(callerId);
                var macAddress = ReadMacAddress(callerId);
                var firmwareVersion = ReadFirmwareVersion(callerId);
                var ipv6Address = ReadIpv6Address(callerId);
                var ipv4Address = ReadIpv4Address(callerId);
                var subnetMask = ReadSubnetMask(callerId);
                var dhcpEnabled = ReadDhcpEnabled(callerId);

                return new HmiConfigurationData(hmiType, macAddress, firmwareVersion, ipv6Address, ipv4Address,
                                                subnetMask, dhcpEnabled);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultUnknowdId)
            {
                // ignore, will return null at exit
            }

            // This is reached only when a read reports the unknown-id result. Other
            // ValueItemException results, and parse errors from IPAddress.Parse or
            // PhysicalAddress.Parse, propagate to the caller.
            return null;
        }

        #endregion
    }
}
