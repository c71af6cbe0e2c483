/*
 * Adds a ValueItem for the detected-device count on top of the base monitoring items, the same way
 * IMultiUnitSystemConfigurationQuery extends its base.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IMultiUnitSystemConfigurationQueryMonitoring : IMultiUnitSystemConfigurationQueryMonitoringBase {
        ValueItem GetNumberOfDetectedDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
