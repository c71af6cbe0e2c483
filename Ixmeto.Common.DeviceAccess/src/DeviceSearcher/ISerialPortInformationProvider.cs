using System.Collections.Generic;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// Lists the serial ports of the system.
    /// </summary>
    public interface ISerialPortInformationProvider
    {
        List<ISerialPortInformation> GetSerialPortInformation();

        /// <summary>
        /// Lookup by the port's text id. The overload below uses its numeric id.
        /// </summary>
        ISerialPortInformation GetSerialPortInformation(string serialPortId);

        ISerialPortInformation GetSerialPortInformation(ushort serialPortId);

        /// <summary>
        /// Returns a list because several ports can share one vendor and product id.
        /// </summary>
        List<ISerialPortInformation> GetSerialPortInformation(uint vendorId, uint productId);
    }
}
