using Ixmeto.Common.Logging;
using System.ComponentModel;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher {
    /// <summary>Connection Info base for the ListOfConnections</summary>
    public abstract class ConnectionBase {
        /// <summary>Scans the connection for attached devices  of the connection</summary>
        public abstract ConnectionBase ScanConnection();

        /// <summary>Initiates a cancel of all asynchronously started searches</summary>
        public abstract void CancelScan();

        /// <summary>String representation of the address or port</summary>
        public abstract string AddressAsString { get; }

        /// <summary>State of the Connection.
        /// This can be:
        /// READY: valid device connected
        /// UNKNOWN: unknown error
        /// NOTAVAILABLE: Port does not exist on this computer
        /// ERROR: an error occured while communicating on this port
        /// BUSY: the port is already occupied by another instance
        /// NORESPONSE: no answer received after the timeout elapsed
        /// </summary>
        [Category("General Connection Info")]
        [Description("State of the Connection. This can be: " + "READY: valid device connected" + "UNKNOWN: unknown error" + "NotAvailable: Port does not exist on this computer" + "ERROR: an error occured while communicating on this port" + "BUSY: the port is already occupied by another instance" + "NORESPONSE: no answer received after the timeout elapsed")]
        public ConnectionState ConnectionState { get; protected set; }

        /// <summary>Description of the attached device</summary>
        [Category("General Connection Info")]
        [Description("Description of the attached device")]
        public string Description { get; protected set; }

        /// <summary>Kind of device that is attached</summary>
        [Category("General Connection Info")]
        [Description("Kind of device that is attached")]
        public ushort DeviceType { get; protected set; }
    }
}
