using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Analog input load resistance reference modulation
    /// </summary>
    public sealed class AnalogInputLoadResistanceReferenceModulation : AnalogInputReferenceModulation, IAnalogInputReferenceModulation, IAnalogInputReferenceModulationMonitoring
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInputLoadResistanceReferenceModulation"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="device">The device.</param>
        public AnalogInputLoadResistanceReferenceModulation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
        }

        /// <summary>
        /// Inits the object items.
        /// </summary>
        /// <returns></returns>
        public override bool InitObjectItems()
        {
            // Only this functions group sets this class apart from the current and power variants,
            // so it must stay the load-resistance group or the wrong mode's device items get
            // loaded. The base result reaches the caller unchanged.
            return base.InitObjectItems(DeviceControl.DeviceObjectItemMapping.EFunctionsGroups.AnalogInputLoadResistanceReferenceModulation);
        }
    }
}
