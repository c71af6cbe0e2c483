namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Support information of a device item by the master and slave devices.
    /// </summary>
    public interface IDeviceItemSupportInformation<T> where T : struct
    {
        T Item { get; }

        bool IsSupportedByMasterDevice { get; }

        bool IsSupportedBySlaveDevice { get; }
    }
}
