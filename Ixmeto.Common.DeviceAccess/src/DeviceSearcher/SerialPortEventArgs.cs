using System;
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// Event arguments holding the data received on a serial port.
    /// </summary>
    public class SerialPortEventArgs : EventArgs
    {
        /// <summary>
        /// The list is stored by reference, so the receiver sees the same list the port interface
        /// filled.
        /// </summary>
        public SerialPortEventArgs(List<byte> data)
        {
            ReceivedData = data;
        }

        public List<byte> ReceivedData { get; private set; }
    }
}
