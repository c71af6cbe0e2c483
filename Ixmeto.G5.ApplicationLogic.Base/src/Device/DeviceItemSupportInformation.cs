namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Support information of a device item by the master and slave devices.
/// </summary>
public class DeviceItemSupportInformation<T> : IDeviceItemSupportInformation<T> where T : struct
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceItemSupportInformation{T}" /> class.
    /// </summary>
    /// <param name="type">The device item.</param>
    /// <param name="supportedByMasterDevice">If set to <see langword="true"/> the master device supports the item.</param>
    /// <param name="supportedBySlaveDevice">If set to <see langword="true"/> the slave device supports the item.</param>
    public DeviceItemSupportInformation(T type, bool supportedByMasterDevice, bool supportedBySlaveDevice)
    {
        // All three values are fixed at construction, since the properties have no setters. The
        // two flags are independent: an item may be supported by the master only, by the slave
        // only, by both or by neither.
        Item = type;
        IsSupportedByMasterDevice = supportedByMasterDevice;
        IsSupportedBySlaveDevice = supportedBySlaveDevice;
    }

    /// <summary>
    /// Gets the item.
    /// </summary>
    /// <value>
    /// The item.
    /// </value>
    public T Item { get; }

    /// <summary>
    /// Gets a value indicating whether the item supported by the master device.
    /// </summary>
    /// <value>
    ///   <see langword="true" /> if the item is supported by the master device; otherwise, <see langword="false" />.
    /// </value>
    public bool IsSupportedByMasterDevice { get; }

    /// <summary>
    /// Gets a value indicating whether the item supported by the slave device.
    /// </summary>
    /// <value>
    ///   <see langword="true" /> if the item is supported by the slave device; otherwise, <see langword="false" />.
    /// </value>
    public bool IsSupportedBySlaveDevice { get; }
}
