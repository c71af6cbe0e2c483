/*
 * Holds the switch that decides whether IP connections are scanned for devices. The constructor is
 * internal, so only code in this assembly can create the filter, such as the owning DeviceFilter.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    public class IPConnectionFilter
    {
        private bool _enableIPConnections;
        internal IPConnectionFilter()
        {
        }

        /// <summary>If set to true IP connections are scanned for devices</summary>
        public bool EnableIPConnections
        {
            get { return _enableIPConnections; }
            set { _enableIPConnections = value; }
        }
        
        public void SetIPSearchRange(IPAddress startIP, IPAddress endIP)
        {
        }

        public void SetNameFilter(Regex filter)
        {
        }
    }
}
