using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Provides access to AC grid presets for a device
    /// </summary>
    public interface IAcGridVoltagePresets : IAcGridPresets<AcGridVoltageStandard>
    {
    }

    /// <summary>
    /// Provides access to AC grid presets for a device
    /// </summary>
    public class AcGridVoltagePresets : AcGridPresets<AcGridVoltageStandard>, IAcGridVoltagePresets
    {
        /// <summary>
        /// Maps the preset group on construction; a failed mapping is not reported to the caller.
        /// </summary>
        public AcGridVoltagePresets(IValueItemHelper valueItemHelper, ITopConIo topConIo) : base(valueItemHelper, topConIo)
        {
            InitObjectItems();
        }

        public override bool InitObjectItems()
        {
            return base.InitObjectItems(EFunctionsGroups.AC_Source_Voltage_Setting_Preset);
        }
    }
}
