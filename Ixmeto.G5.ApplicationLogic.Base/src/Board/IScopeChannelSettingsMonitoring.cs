/*
 * ValueItem monitors for one scope channel's enabled flag, address and data type. They match the
 * getters of IScopeChannelSettings and are refreshed at the given update frequency.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    public interface IScopeChannelSettingsMonitoring
    {
        ValueItem GetEnabledValueItem(ushort channel, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetAddressValueItem(ushort channel, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetDataTypeValueItem(ushort channel, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
