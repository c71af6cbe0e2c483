/*
 * Describes one Ethernet connection to a device: host and target address and port, device name and
 * type, validity, error text, watchdog, answer timeout and connection state. The parameterless
 * constructor gives every member a default. The copy constructor runs it first and then overwrites
 * each member from another IEthernetConnectionInfo, which is also how GetCopy produces an
 * independent object. IsConnected raises a property-change notification for bindings, and a
 * reported unexpected abort forces it to false. IsEqual compares the members one by one.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Ixmeto.Common.Databinding;

namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    /// <summary>
    /// Class for Ethernet connection info.
    /// </summary>
    /// <seealso cref="Ixmeto.Common.DeviceAccess.ConnectionMedium.IEthernetConnectionInfo"/>
    /// <seealso cref="Ixmeto.Common.DeviceAccess.ConnectionMedium.IConnectionInfo"/>
    public class EthernetConnectionInfo :
        BaseNotifyPropertyChanged,
        IEthernetConnectionInfo,
        IConnectionInfo
    {
        /// <summary>
        /// WPF-style resource path of the icon shown for Ethernet connections.
        /// </summary>
        private const string ImageSource = "/Ixmeto.Common.DeviceAccess.Fwk;component/Images/WiredEthernet16.png";

        /// <summary>
        /// Answer timeout given to new objects; its unit depends on the code that reads
        /// AnswerTimeout.
        /// </summary>
        private const int AnswerTimeOutDefault = 200;

        /// <summary>
        /// Strings start empty rather than null, and IsValid starts true.
        /// </summary>
        public EthernetConnectionInfo()
        {
            ConnectionMedium = EConnectionMedium.Ethernet;
            DeviceName = string.Empty;
            DeviceType = 0;
            Description = string.Empty;
            ErrorMessage = string.Empty;
            IsValid = true;
            UnexpectedConnectionAbort = false;
            EnableWatchdog = false;
            ConnectionMediumImageSource = ImageSource;
            IsConnected = false;
            HostPortNr = 0;
            HostIpAddress = string.Empty;
            TargetPortNr = 0;
            TargetIpAddress = string.Empty;
            AnswerTimeout = AnswerTimeOutDefault;
        }

        /// <summary>
        /// ConnectionMedium, IsValid and ConnectionMediumImageSource have no setters, so this
        /// constructor is the only way they can take values other than the defaults. Null throws
        /// ArgumentNullException.
        /// </summary>
        public EthernetConnectionInfo(IEthernetConnectionInfo connectionInfo) : this()
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException(nameof(connectionInfo));
            }

            ConnectionMedium = connectionInfo.ConnectionMedium;
            DeviceName = connectionInfo.DeviceName;
            DeviceType = connectionInfo.DeviceType;
            Description = connectionInfo.Description;
            ErrorMessage = connectionInfo.ErrorMessage;
            IsValid = connectionInfo.IsValid;
            UnexpectedConnectionAbort = connectionInfo.UnexpectedConnectionAbort;
            EnableWatchdog = connectionInfo.EnableWatchdog;
            ConnectionMediumImageSource = connectionInfo.ConnectionMediumImageSource;
            IsConnected = connectionInfo.IsConnected;
            HostPortNr = connectionInfo.HostPortNr;
            HostIpAddress = connectionInfo.HostIpAddress;
            TargetPortNr = connectionInfo.TargetPortNr;
            TargetIpAddress = connectionInfo.TargetIpAddress;
            AnswerTimeout = connectionInfo.AnswerTimeout;
        }

        public EConnectionMedium ConnectionMedium { get; }

        public string DeviceName { get; set; }

        public ushort DeviceType { get; set; }

        public string Description { get; set; }

        public string ErrorMessage { get; set; }

        public bool IsValid { get; }

        private bool _unexpectedConnectionAbort;
        public bool UnexpectedConnectionAbort
        {
            get
            {
                return _unexpectedConnectionAbort;
            }
            // Setting true also sets IsConnected to false, which notifies listeners. Setting false
            // leaves IsConnected as it is.
            set
            {
                _unexpectedConnectionAbort = value;

                if(value) IsConnected = false;
            }
        }

        public bool EnableWatchdog { get; set; }

        public string ConnectionMediumImageSource { get; }

        private bool _isConnected;
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            // Notifies on every write, including writes of the current value.
            set
            {
                _isConnected = value;
                OnPropertyChanged(() => IsConnected);
            }
        }

        /// <summary>
        /// Clears only ErrorMessage; connection state and addresses are kept.
        /// </summary>
        public void Reset()
        {
            ErrorMessage = string.Empty;
        }

        public IConnectionInfo GetCopy()
        {
            return new EthernetConnectionInfo(this);
        }

        public int AnswerTimeout { get; set; }

        /// <summary>
        /// Returns false for null and for any implementation other than EthernetConnectionInfo,
        /// even one with identical values. Otherwise all fifteen members must match. Strings are
        /// compared with string Equals, which is ordinal and case-sensitive, so "Dev" and "dev"
        /// differ. The call needs the instance string to be non-null, as the constructors leave it.
        /// </summary>
        public bool IsEqual(IConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
            {
                return false;
            }

            if (!(connectionInfo is EthernetConnectionInfo other))
            {
                return false;
            }

            return other.ConnectionMedium == this.ConnectionMedium &&
                   ConnectionMediumImageSource.Equals(other.ConnectionMediumImageSource) &&
                   other.Description.Equals(this.Description) && 
                   other.DeviceName.Equals(this.DeviceName) &&
                   other.DeviceType == this.DeviceType &&
                   other.EnableWatchdog == this.EnableWatchdog && 
                   other.ErrorMessage.Equals(ErrorMessage) &&
                   other.IsConnected == this.IsConnected &&
                   other.IsValid == this.IsValid &&
                   other.UnexpectedConnectionAbort == this.UnexpectedConnectionAbort &&
                   other.HostPortNr == this.HostPortNr &&
                   other.HostIpAddress.Equals(this.HostIpAddress) &&
                   other.TargetPortNr == this.TargetPortNr &&
                   other.TargetIpAddress.Equals(this.TargetIpAddress) &&
                   other.AnswerTimeout == this.AnswerTimeout;
        }

        public int HostPortNr { get; set; }

        public string HostIpAddress { get; set; }

        public int TargetPortNr { get; set; }

        public string TargetIpAddress { get; set; }
    }
}
