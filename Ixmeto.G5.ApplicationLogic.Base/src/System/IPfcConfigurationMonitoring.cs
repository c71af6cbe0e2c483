/*
 * Provides one ValueItem for each IPfcConfiguration value: the three AC input frequencies and the
 * power limit synchronization flag. Each is requested with an IoItemUpdateFrequencyT and an
 * optional callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IPfcConfigurationMonitoring  {
        ValueItem GetMinimumAcInputFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetNominalAcInputFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumAcInputFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerLimitSystemSynchronizationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
