namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// Description of one serial port of the system.
    /// </summary>
    public interface ISerialPortInformation
    {
        string SerialPortName { get; }

        string SerialPortDescription { get; }

        string SerialPortId { get; }

        string SerialPortPlugAndPlayId { get; }

        ushort SerialPortNumber { get; }

        bool VirtualPort { get; }
    }
}
