using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// <c>IConverterBoardModuleConfigurationQuery</c> implements a command interface for the converter board module
    /// configuration to query the setting configured by <c>IConverterBoardModuleConfiguration</c>.
    /// You can only get an instance of a type implementing <c>IConverterBoardModuleConfigurationQuery</c> from the
    /// <c>IDeviceCommandFactory</c> of a device supporting <c>IDeviceControl</c>.
    /// A few members may not be supported e.g. for a specific device ID.
    /// </summary>
    public sealed class ConverterBoardModuleConfigurationQuery : ConverterBoardModuleConfigurationBase,
        IConverterBoardModuleConfigurationQuery
    {
        /// <summary>
        /// Initializes a new instance of the ConverterBoardModuleConfigurationQuery class.
        /// </summary>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="device">Reference to the device/interface controlled by this instance.</param>
        public ConverterBoardModuleConfigurationQuery(IValueItemHelper valueItemHelper, ITopConIo topConIo,
            IDevice device)
            : base(valueItemHelper, topConIo, device)
        {
            // Resolves the items from the query group. If that fails, the read members run with
            // null object items.
            InitObjectItems();
        }

        /// <inheritdoc />
        public sealed override bool InitObjectItems()
        {
            // The query group is separate from the configuration group, so a device type can offer
            // reading without writing.
            const EFunctionsGroups functionsGroup = EFunctionsGroups.ConverterBoardModuleConfigurationQuery;
            return InitObjectItems(functionsGroup);
        }
    }
}
