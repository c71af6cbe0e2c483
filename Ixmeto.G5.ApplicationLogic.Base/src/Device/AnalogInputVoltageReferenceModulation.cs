/*
 * Specializes analog input reference modulation for voltage by fixing which function groups of
 * device object items get initialized; everything else, including the constructor's dependencies,
 * goes straight to the base class.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public sealed class AnalogInputVoltageReferenceModulation : AnalogInputReferenceModulation, IAnalogInputReferenceModulation, IAnalogInputReferenceModulationMonitoring
    {
        public AnalogInputVoltageReferenceModulation(Ixmeto.G5.DeviceControl.ValueItems.ValueItemFactoryBase valueItemFactory,
                                                    Ixmeto.G5.DeviceControl.ValueItems.IValueItemHelper valueItemHelper, Ixmeto.G5.DeviceControl.ITopConIo topConIo, IDevice device)
                                                     : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
        }

        public override bool InitObjectItems()
        {
            // Voltage control, value and program range groups are ORed into one set, and the base
            // overload's result is returned as is.
            return InitObjectItems(Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups.PcControlVoltage | Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups.Value |
                                    Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups.ProgramRange);
        }
    }
}
