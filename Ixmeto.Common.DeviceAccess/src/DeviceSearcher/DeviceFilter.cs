using System.Collections.Generic;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher {
    /// <summary>
    /// Holds the include lists and per-transport filters used to select which found connections are
    /// reported.
    /// </summary>
    public class DeviceFilter
    {
        private List<ushort> _deviceTypeIncludedList;

        private IPConnectionFilter _ipConnectionFilter;

        private SerialConnectionFilter _serialConnectionFilter;

        private List<ConnectionState> _stateIncludedList;

        public DeviceFilter()
        {
            _deviceTypeIncludedList = new List<ushort>();

            // By default every state except Unknown, NotAvailable and Locked is included, so ports
            // that do not exist are left out unless added here.
            _stateIncludedList = new List<ConnectionState>();
            _stateIncludedList.Add(ConnectionState.Ready);
            _stateIncludedList.Add(ConnectionState.Busy);
            _stateIncludedList.Add(ConnectionState.Error);
            _stateIncludedList.Add(ConnectionState.NoResponse);

            _ipConnectionFilter = new IPConnectionFilter();

            _serialConnectionFilter = new SerialConnectionFilter();
        }

        /// <summary>List of included device types</summary>
        /// Remeber to set the corresponding filtering in the IPConnection or SerialConnection in the case of specific device types you would like to search for
        public List<ushort> DeviceTypeIncludedList
        {
            get { return _deviceTypeIncludedList; }
            // Replaces the whole list; a null value is stored as given.
            set { _deviceTypeIncludedList = value; }
        }

        /// <summary>Filter for RS232</summary>
        public SerialConnectionFilter SerialConnectionFilter => _serialConnectionFilter;

        /// <summary>List of included states of devices</summary>
        public List<ConnectionState> StateIncludedList
        {
            get { return _stateIncludedList; }
            set { _stateIncludedList = value; }
        }

        /// <summary>Filter for IPConnections</summary>
        public IPConnectionFilter IPConnectionFilter => _ipConnectionFilter;


    }
}
