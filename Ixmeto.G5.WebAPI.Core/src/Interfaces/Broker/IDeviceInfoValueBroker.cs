using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker {
    /// <summary>
    /// Provides device info containers.
    /// </summary>
    public interface IDeviceInfoValueBroker : IValueProvider {

        /// <summary>
        /// Gets device information
        /// </summary>
        /// <returns></returns>
        (bool, DeviceInfoModel) GetDeviceInfo();

        /// <summary>
        /// Gets version of Web Api as string
        /// </summary>
        /// <returns></returns>
        (bool, string) GetWebApiVersion();

        /// <summary>
        /// Gets serial number of TopCon device
        /// </summary>
        /// <returns></returns>
        (bool, string) GetTopConSerialNumber();
        /// <summary>
        /// Gets version of Control Firmware
        /// </summary>
        /// <returns></returns>
        (bool, string) GetTopConCtrFwVersion();

        /// <summary>
        /// Informs AppHmi - i.e. Front end to stores UI settings
        /// </summary>
        /// <returns></returns>
        bool StoreDeviceSettings();
    }
}
