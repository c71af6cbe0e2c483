/*
 * Provides one ValueItem for each getter of ICurrentOutputControl, refreshed at the given
 * IoItemUpdateFrequencyT. GetControlParameterValueItem also needs the ControllerParameter that
 * picks which tuning value to publish.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    public interface ICurrentOutputControlMonitoring
    {
        ValueItem GetControlParameterValueItem(ControllerParameter parameter, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetCurrentAntiWindupSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetCurrentAntiWindupMinimumMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetCurrentOvershootMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetCurrentOvershootMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetCurrentOvershootFactoryMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetCurrentOvershootFactoryMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
