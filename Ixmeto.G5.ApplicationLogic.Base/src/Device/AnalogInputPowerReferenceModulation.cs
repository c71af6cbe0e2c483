using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Analog input power reference modulation
    /// </summary>
    public sealed class AnalogInputPowerReferenceModulation : AnalogInputReferenceModulation, IAnalogInputReferenceModulation, IAnalogInputReferenceModulationMonitoring
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInputPowerReferenceModulation"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="device">The device.</param>
        public AnalogInputPowerReferenceModulation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
        }

        /// <summary>
        /// Inits the object items.
        /// </summary>
        /// <returns></returns>
        public override bool InitObjectItems()
        {
            // This functions group is all that separates this class from the current and
            // load-resistance variants; changing it would load another mode's device items in
            // place of the power ones. The base result is passed straight back.
            return base.InitObjectItems(DeviceControl.DeviceObjectItemMapping.EFunctionsGroups.AnalogInputPowerReferenceModulation);
        }
    }
}
