/*
 * Holds a device's editable Ethernet settings (DHCP flag, IP address, subnet mask and gateway)
 * together with a read-only block of MAC address and status data. Each editable value sits in a
 * small tracker that keeps the value it was first loaded with next to a working value, so the
 * class can tell which fields differ from that baseline. Setters write only the working value.
 * DataChanged either reports true outright or asks each tracker, and Reset accepts the working
 * values as the new baseline. The DHCP flag is copied into the read-only block once, at
 * construction.
 */
namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    public class DeviceEthernetSettingsData
    {
        /// <summary>
        /// Trackers for the four editable fields; the references never change, only the values held
        /// inside them.
        /// </summary>
        private readonly BooleanValue _dhcpActiv;
        private readonly Int32Value _ipAddress;
        private readonly Int32Value _subnetMask;
        private readonly Int32Value _standardGatewayAddress;

        /// <summary>
        /// Display data built from the MAC address; it receives the DHCP flag only when
        /// constructed.
        /// </summary>
        private DeviceEthernetSettingsReadOnlyData _deviceEthernetSettingsReadOnlyData;

        /// <summary>
        /// dhcpActiv counts as on only when it equals 1, so 0, 2 or any other value mean off. The
        /// MAC address is formatted from its low and high parts by the read-only class. This
        /// constructor also sets DataChangedAlwaysTrue, so DataChanged reports true from the start.
        /// </summary>
        public DeviceEthernetSettingsData(uint dhcpActiv, ushort releaseDhcp, uint ipAddress, uint subnetMask, uint standardGatewayAddress, uint macAdresseLow, uint macAdresseHigh)
        {
            _ipAddress = new Int32Value(ipAddress);
            _subnetMask = new Int32Value(subnetMask);
            _standardGatewayAddress = new Int32Value(standardGatewayAddress);

            // Writing the same values the trackers were created with leaves their IsChanged flags
            // false, because each setter compares against the original.
            IpAddress = ipAddress;
            SubnetMask = subnetMask;
            StandardGatewayAddress = standardGatewayAddress;
            _deviceEthernetSettingsReadOnlyData = new DeviceEthernetSettingsReadOnlyData(macAdresseLow, macAdresseHigh);
            _dhcpActiv = new BooleanValue(dhcpActiv == 1);
            // Copied once; later writes to DhcpActiv do not reach the read-only block.
            _deviceEthernetSettingsReadOnlyData.DhcpActiv = _dhcpActiv.Value;
            DataChangedAlwaysTrue = true;
        }

        /// <summary>
        /// Works like the other constructor but takes a preformatted MAC string and leaves
        /// DataChangedAlwaysTrue false, so DataChanged starts false and follows the trackers.
        /// </summary>
        public DeviceEthernetSettingsData(uint dhcpActiv, ushort releaseDhcp, uint ipAddress, uint subnetMask, uint standardGatewayAddress, string macAddress)
        {
            _ipAddress = new Int32Value(ipAddress);
            _subnetMask = new Int32Value(subnetMask);
            _standardGatewayAddress = new Int32Value(standardGatewayAddress);

            IpAddress = ipAddress;
            SubnetMask = subnetMask;
            StandardGatewayAddress = standardGatewayAddress;
            _deviceEthernetSettingsReadOnlyData = new DeviceEthernetSettingsReadOnlyData(macAddress);
            _dhcpActiv = new BooleanValue(dhcpActiv == 1);
            _deviceEthernetSettingsReadOnlyData.DhcpActiv = _dhcpActiv.Value;
        }

        /// <summary>
        /// When true, DataChanged returns true whatever the trackers say; Reset does not clear it.
        /// </summary>
        public bool DataChangedAlwaysTrue { get; set; }

        /// <summary>
        /// True if DataChangedAlwaysTrue is set or at least one tracker's working value differs
        /// from its baseline. Example: load IP 10 and set it to 11, and DataChanged is true; set it
        /// back to 10, and it is false again.
        /// </summary>
        public bool DataChanged
        {
            get
            {
                if (DataChangedAlwaysTrue)
                {
                    return true;
                }

                int numChanged = 0;
                if (_dhcpActiv.IsChanged)
                {
                    numChanged++;
                }

                if (_ipAddress.IsChanged)
                {
                    numChanged++;
                }

                if (_subnetMask.IsChanged)
                {
                    numChanged++;
                }

                if (_standardGatewayAddress.IsChanged)
                {
                    numChanged++;
                }

                return numChanged > 0;
            }
        }

        /// <summary>
        /// Commits rather than reverts: each changed tracker takes its working value as the new
        /// original, so the current values become the reference for later change detection.
        /// Unchanged trackers are skipped because their original already equals the working value.
        /// </summary>
        public void Reset()
        {
            if (_dhcpActiv.IsChanged)
            {
                _dhcpActiv.Reset();
            }

            if (_ipAddress.IsChanged)
            {
                _ipAddress.Reset();
            }

            if (_subnetMask.IsChanged)
            {
                _subnetMask.Reset();
            }

            if (_standardGatewayAddress.IsChanged)
            {
                _standardGatewayAddress.Reset();
            }
        }

        /// <summary>
        /// The same instance is returned each time, so changes callers make to its settable members
        /// are kept.
        /// </summary>
        public DeviceEthernetSettingsReadOnlyData DeviceEthernetSettingsReadOnlyData
        {
            get
            {
                return _deviceEthernetSettingsReadOnlyData;
            }
            private set
            {
                _deviceEthernetSettingsReadOnlyData = value;
            }
        }

        public uint IpAddress
        {
            get
            {
                return _ipAddress.Value;
            }
            set
            {
                _ipAddress.Value = value;
            }
        }

        /// <summary>
        /// Reports whether the IP address differs from the value it was loaded with or last reset
        /// to.
        /// </summary>
        public bool IpAddressIsChanged
        {
            get
            {
                return _ipAddress.IsChanged;
            }
        }

        public uint SubnetMask
        {
            get
            {
                return _subnetMask.Value;
            }
            set
            {
                _subnetMask.Value = value;
            }
        }

        public bool SubnetMaskIsChanged
        {
            get
            {
                return _subnetMask.IsChanged;
            }
        }

        public uint StandardGatewayAddress
        {
            get
            {
                return _standardGatewayAddress.Value;
            }
            set
            {
                _standardGatewayAddress.Value = value;
            }
        }

        public bool StandardGatewayAddressIsChanged
        {
            get
            {
                return _standardGatewayAddress.IsChanged;
            }
        }

        public bool DhcpActiv
        {
            get
            {
                return _dhcpActiv.Value;
            }
            set
            {
                _dhcpActiv.Value = value;
            }
        }

        public bool DhcpActivIsChanged
        {
            get
            {
                return _dhcpActiv.IsChanged;
            }
        }

        /// <summary>
        /// Change tracker for a bool. IsChanged is recomputed on each write by comparing with the
        /// original, so writing the original back clears it. Example: created true, set to false
        /// gives IsChanged true, and set to true again gives false.
        /// </summary>
        private class BooleanValue
        {
            private bool _original;
            private bool _workValue;

            internal BooleanValue(bool value)
            {
                _workValue = _original = value;
            }

            public bool Value
            {
                get { return _workValue; }
                set
                {
                    _workValue = value;
                    IsChanged = (_workValue != _original);
                }
            }

            internal bool IsChanged
            {
                get;
                private set;
            }

            internal void Reset()
            {
                // Makes the current value the baseline, so later comparisons start from here.
                _original = _workValue;
                IsChanged = false;
            }
        }

        /// <summary>
        /// Same tracking scheme for a ushort value.
        /// </summary>
        private class Int16Value
        {
            private ushort _original;
            private ushort _workValue;

            internal Int16Value(ushort value)
            {
                _workValue = _original = value;
            }

            public ushort Value
            {
                get { return _workValue; }
                set
                {
                    _workValue = value;
                    IsChanged = (_workValue != _original);
                }
            }

            internal bool IsChanged
            {
                get;
                private set;
            }

            internal void Reset()
            {
                _original = _workValue;
                IsChanged = false;
            }
        }

        /// <summary>
        /// Same tracking scheme for the uint address fields.
        /// </summary>
        private class Int32Value
        {
            private uint _original;
            private uint _workValue;

            internal Int32Value(uint value)
            {
                _workValue = _original = value;
            }

            public uint Value
            {
                get { return _workValue; }
                set
                {
                    _workValue = value;
                    IsChanged = (_workValue != _original);
                }
            }

            internal bool IsChanged
            {
                get;
                private set;
            }

            internal void Reset()
            {
                _original = _workValue;
                IsChanged = false;
            }
        }
    }
}
