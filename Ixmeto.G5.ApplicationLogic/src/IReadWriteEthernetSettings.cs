using Ixmeto.Common.DeviceAccess.ConnectionMedium;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Reads and writes the Ethernet settings of the connected device.
    /// </summary>
    public interface IReadWriteEthernetSettings
    {
        byte CallerId { get; set; }

        bool EthernetParametersAvailable { get; }

        DeviceEthernetSettingsData ReadDeviceEthernetSettingsData();

        void WriteDeviceEthernetSettingsData(DeviceEthernetSettingsData data, out bool success);
    }
}
