/*
 * Publishes the actual configuration id and the number of configurations as ValueItems refreshed
 * at the requested IoItemUpdateFrequencyT.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    public interface ICanMpConfigurationManagementMonitoring
    {
        ValueItem GetActualConfigurationIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetNumberOfConfigurationsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
