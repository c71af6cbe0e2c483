/*
 * Extends ICompositionOverviewMonitoring with a ValueItem for the count of detected components,
 * refreshed at the requested frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IModuleOverviewMonitoring : ICompositionOverviewMonitoring
    {
        /*
         * Get the total number of detected modules(slave devices)
         */
        ValueItem GetNumberDetectedComponentsValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
