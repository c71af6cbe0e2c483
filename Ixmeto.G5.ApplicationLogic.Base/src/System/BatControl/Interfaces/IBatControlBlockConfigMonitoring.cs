/*
 * Declares ValueItem getters named after the operations of IBatControlBlockConfig. Each takes an
 * IoItemUpdateFrequencyT and an optional caller ID that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlBlockConfigMonitoring
    {
        ValueItem GetFirstBlockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetNextBlockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetCreateNewBlockEntryValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// One enable item covers what the config interface splits into EnableBlock, DisableBlock
        /// and IsBlockEnabled.
        /// </summary>
        ValueItem GetBlockEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetBlockFunctionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetBlockFirstArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetBlockNextArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetBlockNewArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetBlockArgumentValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// In the config interface the phase end delay is a ushort in milliseconds, so its value
        /// can be at most 65535 ms.
        /// </summary>
        ValueItem GetBlockPhaseEndDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
