using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Service to get all relevant information of a device as string
    /// </summary>
    public interface IDeviceInfo
    {
        /// <summary>
        /// Gets all device information as string
        /// </summary>
        /// <param name="device"><see cref="IDevice"/></param>
        /// <returns>device information string</returns>
        string GetInformationString(IDevice device);
    }
}
