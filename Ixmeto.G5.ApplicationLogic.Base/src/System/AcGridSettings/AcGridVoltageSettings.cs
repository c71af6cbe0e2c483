/*
 * Binds the generic AC grid settings to voltage: TStandard becomes AcGridVoltageStandard and every
 * object item comes from the AC_Source_Voltage_Setting group.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    public sealed class AcGridVoltageSettings : AcGridSettings<AcGridVoltageStandard>, IAcGridVoltageSettings
    {
        public AcGridVoltageSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(valueItemFactory, valueItemHelper, topConIo, system)
        {
            // Needed here because the base constructor leaves the object items unresolved.
            InitObjectItems();
        }

        public override bool InitObjectItems()
        {
            return base.InitObjectItems(EFunctionsGroups.AC_Source_Voltage_Setting);
        }

        /// <summary>
        /// Typed form of the base conversion for raw standard codes.
        /// </summary>
        public static AcGridVoltageStandard ConvertToAcGridVoltageStandard(ushort value)
        {
            return ConvertToAcGridStandard<AcGridVoltageStandard>(value);
        }
    }
}
