/*
 * Declares one ValueItem getter for each action operation, named after the members of
 * IBatControlActionConfig, including members that are setters there. Every method takes an
 * IoItemUpdateFrequencyT and an optional caller ID that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlActionConfigMonitoring
    {
        ValueItem GetFirstActionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetNextActionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Named after SetNewAction, which takes no value and returns nothing in the config
        /// interface, so here that operation appears only as a ValueItem.
        /// </summary>
        ValueItem GetNewActionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetActionTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetActionFunctionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetActionFirstArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetActionNextArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetActionNewArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetActionArgumentValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
