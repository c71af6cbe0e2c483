using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Analog input current reference modulation
    /// </summary>
    public sealed class AnalogInputCurrentReferenceModulation : AnalogInputReferenceModulation, IAnalogInputReferenceModulation, IAnalogInputReferenceModulationMonitoring
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInputCurrentReferenceModulation"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="device">The device.</param>
        public AnalogInputCurrentReferenceModulation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
        }

        /// <summary>
        /// Inits the object items.
        /// </summary>
        /// <returns></returns>
        public override bool InitObjectItems()
        {
            // The functions group is the only thing that sets this class apart from the power and
            // load-resistance variants; passing another group here would load that mode's device
            // items instead. The base result is returned unchanged to the caller.
            return base.InitObjectItems(DeviceControl.DeviceObjectItemMapping.EFunctionsGroups.AnalogInputCurrentReferenceModulation);
        }
    }
}
