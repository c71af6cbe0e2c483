namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    using global::System;
    using global::System.Net;
    using global::System.Net.NetworkInformation;
    using Ch.Ixmeto.Common.Annotations;
    using Ixmeto.G5.Common;


    /// <summary>
    /// Provides HMI configuration information data.
    /// </summary>
    public class HmiInformationData : IHmiInformationData
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HmiInformationData"/> class.
        /// </summary>
        /// <param name="hmiType">The specific HMI type.</param>
        /// <param name="macAddress">The MAC address of the HMI.</param>
        /// <param name="firmwareVersion">The firmware version of the HMI.</param>
        /// <param name="ipV6Address">The IPv6 address of the HMI.</param>
        /// <param name="ipV4Address">The IPv4 address of the HMI.</param>
        /// <param name="subnetMask">The subnet mask of the HMI.</param>
        /// <param name="dhcpEnabled">An indication whether or not DHCP is enabled.</param>
        /// <param name="hmiId">The HMI identifier.</param>
        public HmiInformationData(HmiType hmiType, PhysicalAddress macAddress, Version firmwareVersion,
                                  IPAddress ipV6Address, IPAddress ipV4Address, IPAddress subnetMask,
                                  bool dhcpEnabled, ushort hmiId)
        {
            HmiType = hmiType;
            MacAddress = macAddress;
            FirmwareVersion = firmwareVersion;
            IPv4Address = ipV4Address;
            IPv6Address = ipV6Address;
            SubnetMask = subnetMask;
            IsDhcpEnabled = dhcpEnabled;
            HmiIdentifier = hmiId;
        }

        #endregion

        #region Interface IHmiInformationData

        /// <inheritdoc />
        public HmiType HmiType { get; set; }

        /// <inheritdoc />
        [CanBeNull]
        public PhysicalAddress MacAddress { get; }

        /// <inheritdoc />
        [CanBeNull]
        public Version FirmwareVersion { get; }

        /// <inheritdoc />
        [CanBeNull]
        public IPAddress IPv4Address { get; }

        /// <inheritdoc />
        [CanBeNull]
        public IPAddress IPv6Address { get; }

        /// <inheritdoc />
        [CanBeNull]
        public IPAddress SubnetMask { get; }

        /// <inheritdoc />
        [CanBeNull]
        public bool IsDhcpEnabled { get; }

        /// <inheritdoc />
        public ushort HmiIdentifier { get; }

        #endregion
    }
}
