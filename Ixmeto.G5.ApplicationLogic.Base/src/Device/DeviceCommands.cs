using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// <c>IDeviceCommands</c> implements a command interface for device control. You can only get an instance of a
    /// type implementing <c>IDeviceCommands</c> from the <c>IDeviceCommandFactory</c> of a device supporting
    /// <c>IDeviceControl</c>.
    /// Members are independent of a device type, e.g. GetDeviceInformation. Device usage state specific functionality
    /// is excluded in general. Svc I/Os are not available.
    /// </summary>
    public sealed class DeviceCommands : Commands
    {
        /// <summary>
        /// Initializes a new instance of the DeviceCommands class.
        /// </summary>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="device">Reference to the device/interface controlled by this instance.</param>
        public DeviceCommands(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : base(valueItemHelper, topConIo, device)
        {
            // Resolves the object items of the base Commands class for this device at construction
            // time.
            InitObjectItems();
        }
    }
}
