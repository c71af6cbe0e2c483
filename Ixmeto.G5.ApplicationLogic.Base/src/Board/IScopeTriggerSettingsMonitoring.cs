/*
 * ValueItem monitors for the IScopeTriggerSettings values, one per setting including the system
 * trigger enable flag, each refreshed at a chosen update frequency. Unlike the typed level
 * accessors, the level is offered through a single ValueItem method with no numeric type choice.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeTriggerSettingsMonitoring
    {
        ValueItem GetTriggerAddressValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetTriggerDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetTriggerDataTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetTriggerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetTriggerLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        
        ValueItem GetEnableSystemTriggerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
