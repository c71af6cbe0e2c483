/*
 * Holds the search limits for serial devices: a COM port number range, a list of baud rates to
 * include, and a switch for serial connections. Each range setter clamps its bound against the
 * other, so after any write the start does not exceed the end.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Ports;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    public class SerialConnectionFilter
    {
        /// <summary>
        /// End must be set before start: with end still 0, setting start to 1 would be clamped down
        /// to 0. In this order end becomes 100, then start becomes 1.
        /// </summary>
        internal SerialConnectionFilter()
        {
            ComPortEnd = 100;
            ComPortStart = 1;
            BaudRateIncludeList = new List<BaudRate>();
            EnableSerialConnections = true;
        }

        private uint _comPortEnd;

        public uint ComPortEnd 
        { 
            get
            {
                return _comPortEnd;
            }
            // A value of 0, or any value below the start, is raised to the start; with start 5,
            // setting 3 gives 5.
            set
            {
                _comPortEnd = value;
                if(_comPortEnd == 0)
                {
                    _comPortEnd = _comPortStart;
                }

                if(_comPortEnd < _comPortStart)
                {
                    _comPortEnd = _comPortStart;
                }
            }
        }

        private uint _comPortStart;

        public uint ComPortStart {
            get
            {
                return _comPortStart;
            }
            // 0 becomes 1, then anything above the end is lowered to it; with end 10, setting 20
            // gives 10.
            set
            {
                _comPortStart = value;
                if(_comPortStart == 0)
                {
                    _comPortStart = 1;
                }

                if(_comPortStart > _comPortEnd)
                {
                    _comPortStart = _comPortEnd;
                }
            }
        }
        public bool EnableSerialConnections { get; set; }

        private List<BaudRate> _baudRateIncludeList;

        public List<BaudRate> BaudRateIncludeList
        {
            get
            {
                return _baudRateIncludeList;
            }
            private set
            {
                _baudRateIncludeList = value;
            }
        }
    }
}
