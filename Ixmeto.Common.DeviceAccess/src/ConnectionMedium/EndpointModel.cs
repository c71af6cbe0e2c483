/*
 * Models one end of a TCP/IP connection, either target or host, for an address-entry view. The IP
 * address, caption and address enabled state live in a wrapped TcpIpAddressModel, while the port
 * number and its enabled state are kept here. Writing the IP address or port raises OnDataChanged
 * with the endpoint type. Refresh notifications from the wrapped model are passed on through
 * OnRefreshIpAddress. The use-default switches act on host endpoints; on a target they only keep
 * the port disabled.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    public class EndpointModel : ITcpIpAddressModel
    {
        private readonly TcpIpAddressModel _tcpIpAddressModel;
        public event TcpIpAddressModel.RefreshIpAddressDelegate OnRefreshIpAddress;

        /// <summary>
        /// A target starts with the port field disabled and a host with it enabled. Both start at
        /// the default address and port with the address field enabled. OnDataChanged cannot have
        /// subscribers yet, so these initial writes notify no one.
        /// </summary>
        public EndpointModel(EEndpointType endpointType)
        {
            _tcpIpAddressModel = new TcpIpAddressModel();
            // Forwards the wrapped model's refresh event to this model's own OnRefreshIpAddress
            // subscribers.
            _tcpIpAddressModel.OnRefreshIpAddress += RefreshIpAddress;
            EndpointType = endpointType;
            if (endpointType == EEndpointType.Target)
            {
                PortNumberEnabled = false;
            }
            else
            {
                PortNumberEnabled = true;
            }

            IpAddress = DefaultIpAddress;
            IpAddressEnabled = true;
            PortNumber = DefaultPortNo;
            CaptionWidth = @"60";
        }

        /// <summary>
        /// Handlers learn from the type argument which endpoint changed, so one handler can serve a
        /// host and a target model.
        /// </summary>
        internal delegate void DataChangedDelegate(EEndpointType endpointType);

        internal event DataChangedDelegate OnDataChanged;

        private EEndpointType EndpointType { get; set; }

        public string Caption
        {
            get
            {
                return _tcpIpAddressModel.Caption;
            }
            set
            {
                _tcpIpAddressModel.Caption = value;
            }
        }

        public string CaptionWidth { get; set; }

        /// <summary>
        /// Every write raises OnDataChanged, even when the new address equals the old one.
        /// </summary>
        public string IpAddress
        {
            get
            {
                return _tcpIpAddressModel.IpAddress;
            }
            set
            {
                _tcpIpAddressModel.IpAddress = value;
                FireOnDataChanged();
            }
        }

        private void FireOnDataChanged()
        {
            OnDataChanged?.Invoke(EndpointType);
        }

        private bool _useDefaultIpAddress;

        public bool UseDefaultIpAddress
        {
            get
            {
                return _useDefaultIpAddress;
            }
            set
            {
                if (EndpointType == EEndpointType.Host)
                {
                    _useDefaultIpAddress = value;
                    if (_useDefaultIpAddress)
                    {
                        IpAddressEnabled = false;
                        IpAddress = DefaultIpAddress;
                    }
                    else
                    {
                        IpAddressEnabled = true;
                    }

                    _tcpIpAddressModel.FireOnRefreshIpAddress();

                    OnRefreshIpAddress?.Invoke(IpAddress, IpAddressEnabled);
                }
            }
        }

        internal void RefreshIpAddress(string ipAddress, bool enabled)
        {
            OnRefreshIpAddress?.Invoke(ipAddress, enabled);
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }

        public bool IpAddressEnabled
        {
            get
            {
                return _tcpIpAddressModel.IpAddressEnabled;
            }
            set
            {
                _tcpIpAddressModel.IpAddressEnabled = value;
            }
        }

        private string _portNumber;

        public string PortNumber
        {
            get
            {
                return _portNumber;
            }
            set
            {
                _portNumber = value;
                FireOnDataChanged();
            }
        }

        private bool _portNumberEnabled;
        public bool PortNumberEnabled
        {
            get
            {
                return _portNumberEnabled;
            }
            set
            {
                _portNumberEnabled = value;
            }
        }

        private bool _useDefaultPortNumber;

        /// <summary>
        /// On a host, turning it on disables the port field and sets the port to 0, raising
        /// OnDataChanged; turning it off re-enables the field. On a target any write only disables
        /// the port field, and the stored flag stays false.
        /// </summary>
        public bool UseDefaultPortNumber
        {
            get
            {
                return _useDefaultPortNumber;
            }
            set
            {
                if (EndpointType == EEndpointType.Host)
                {
                    _useDefaultPortNumber = value;
                    if (_useDefaultPortNumber)
                    {
                        PortNumberEnabled = false;
                        PortNumber = DefaultPortNo;
                    }
                    else
                    {
                        PortNumberEnabled = true;
                    }
                }
                else if (EndpointType == EEndpointType.Target)
                {
                    PortNumberEnabled = false;
                }
            }
        }

        [Serializable]
        public enum EEndpointType
        {
            // ReSharper disable InconsistentNaming
            // ReSharper disable UnusedMember.Global
            Target = 0,
            Host = 1
            // ReSharper restore InconsistentNaming
            // ReSharper restore UnusedMember.Global
        }

        /// <summary>
        /// Values used at construction and when a host endpoint is switched to use defaults.
        /// </summary>
        public const string DefaultIpAddress = @"0.0.0.0";
        public const string DefaultPortNo = @"0";
    }
}
