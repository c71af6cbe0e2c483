/*
 * Holds an IP address and name for one connection. Scanning does nothing and returns the same
 * object, so its state, description and device type stay at whatever they already were.
 */
using System.ComponentModel;
using System.Net;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher {
    public class IPConnection : ConnectionBase
    {
        public IPAddress IPAddress;
        public string Name;

        public IPConnection()
        {
            // Description starts empty rather than null.
            Description = string.Empty;
        }
               
        /// <summary>String representation of the ip address</summary>
        [Category("IP Settings")]
        [Description("String representation of the ip address")]
        public override string AddressAsString => IPAddress.ToString();
        
        public override ConnectionBase ScanConnection()
        {
            return this;
        }
        
        public override void CancelScan()
        {
        }
    }
}
