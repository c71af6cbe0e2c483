using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Service to handle device type.
    /// </summary>
    /// <seealso cref="Ixmeto.G5.ApplicationLogic.ILogicSystem" />
    public interface IDeviceTypeService
    {
        /// <summary>
        /// Gets device type from a specific device.
        /// </summary>
        /// <param name="device"><see cref="IDevice"/></param>
        /// <returns>device type</returns>
        string GetDeviceTypeFromSpecificDevice(IDevice device);
    }
}
