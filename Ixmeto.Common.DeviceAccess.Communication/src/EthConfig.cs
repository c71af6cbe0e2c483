using System.ComponentModel;
using System.Net;
using Ch.Ixmeto.Common.Syncronisation;
namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Configuration of a Ethernet communication connection.
    /// </summary>
    [DefaultProperty("Ethernet Parameters")]
    public class EthConfig : CommunicationParameterBase
    {
        private int _targetPortNr;
        private int _hostPortNr;
        private int _answerTimeout;
        internal IPAddress TargetIpAddress { get; private set; }
        internal IPAddress HostIpAddress { get; private set; }

        /// <summary>
        /// Constructor of the ethernet configuration
        /// </summary>
        public EthConfig()
        {
            byte[] preset = {192, 168, 1, 100};
            TargetIpAddress = new IPAddress(preset);
            TargetPortNr = 2000;
            AnswerTimeout = 100;
            // A host port of 0 leaves the choice of local port to the system.
            HostPortNr = 0;
        }

        /// <summary>
        /// Answer Timeout in ms
        /// <para>
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </para>
        /// </summary>
        [Category("Ethernet Parameters")]
        [Description("Answer Timeout [ms]")]
        public int AnswerTimeout
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _answerTimeout;
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    if (Locked)
                    {
                        Logger.LogError("Ëthernet Config LOCKED!! Setting AnswerTimeout prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }
                    _answerTimeout = value;
                }
            }
        }

        /// <summary>
        /// IP address of the target device device
        /// <para>
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </para>
        /// </summary>
        [Category("Ethernet Parameters")]
        [Description("IP Address of the target device.")]
        public string TargetIpAddressString
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return TargetIpAddress.ToString();
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    if (Locked)
                    {
                        Logger.LogError("Ëthernet Config LOCKED!! Setting TargetAddressString prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }
                    // Text that does not parse is ignored and the previous target address is kept,
                    // without any error.
                    if (IPAddress.TryParse(value, out var ipAddress))
                    {
                        TargetIpAddress = ipAddress;
                    }
                }
            }
        }

        /// <summary>
        /// Port nr of the target device.
        /// <para>
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </para>
        /// </summary>
        [Category("Ethernet Parameters")]
        [Description("Port Number of the target device.")]
        public int TargetPortNr
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _targetPortNr;
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    if (Locked)
                    {
                        Logger.LogError("Ëthernet Config LOCKED!! Setting TargetPortNr prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }
                    _targetPortNr = value;
                }
            }
        }

        
        /// <summary>
        /// IP address of the host.
        /// 
        /// There is no need to set the IP address of the host.
        /// But that way the communication channel can be fixed to
        /// a certain target device (f.e. the Thyro Link).
        /// <para>
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </para>
        /// </summary>
        [Category("Ethernet Parameters")]
        [Description("IP Address of the host.")]
        public string HostIpAddressString
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    // When no host address is set, this returns an empty string instead of null.
                    // Writing that empty string back fails to parse and leaves the host address
                    // unset.
                    return HostIpAddress?.ToString() ?? string.Empty;
                }
            }

            set
            {
                using (new WriteGuard(LockObject))
                {
                    if (Locked)
                    {
                        Logger.LogError("Ëthernet Config LOCKED!! Setting HostIpAddressString prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }

                    // Text that does not parse clears the host address, so HasDefinedHostAddress
                    // becomes false.
                    if (IPAddress.TryParse(value, out var ipAddress))
                    {
                        HostIpAddress = ipAddress;
                    }
                    else
                    {
                        HostIpAddress = null;
                    }
                }
            }
        }

        /// <summary>
        /// Port number of the host.
        /// 
        /// There is no need to set a specific port number for the host.
        /// <para>
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </para>
        /// </summary>
        [Category("Ethernet Parameters")]
        [Description("Port Number of the host.\\n" +
                     "0 = random port nr is used.")]
        public int HostPortNr
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _hostPortNr;
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    if (Locked)
                    {
                        Logger.LogError("Ëthernet Config LOCKED!! Setting HostPortNr prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }
                    _hostPortNr = value;
                }
            }
        }

        /// <summary>
        /// Internal helper
        /// </summary>
        internal bool HasDefinedHostAddress => HostIpAddress != null;
    }
}
