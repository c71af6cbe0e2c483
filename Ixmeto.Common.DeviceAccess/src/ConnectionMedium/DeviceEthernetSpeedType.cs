namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    /// <summary>
    /// Link speed of a device Ethernet port.
    /// </summary>
    public enum DeviceEthernetSpeedType
    {
        DeviceEthernetSpeedNone,
        DeviceEthernetSpeed10MBit,
        DeviceEthernetSpeed100MBit,
    }
}
