using System.IO.Ports;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// Raised with the bytes of one received telegram.
    /// </summary>
    public delegate void DataReceivedDelegate(object sender, SerialPortEventArgs e);

    /// <summary>
    /// A serial port that delivers received telegrams through DataReceived.
    /// </summary>
    public interface IPortInterface
    {
        int BaudRate { get; set; }

        int DataBits { get; set; }

        Handshake Handshake { get; set; }

        Parity Parity { get; set; }

        string PortName { get; set; }

        StopBits StopBits { get; set; }

        byte Terminator { get; set; }

        bool HasTerminator { get; set; }

        int ReceivedBytesThreshold { get; set; }

        event DataReceivedDelegate DataReceived;

        void Open();

        bool Send(byte[] data);

        bool Send(string data);

        void Close();
    }
}
