/*
 * Declares ValueItem getters named after the IBatControlSequenceConfig members. Each takes an
 * IoItemUpdateFrequencyT and an optional caller ID that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlSequenceConfigMonitoring
    {
        ValueItem GetFirstSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceNameValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Named after SetNewSequence, which takes no value in the config interface, so here that
        /// operation appears only as a ValueItem.
        /// </summary>
        ValueItem GetNewSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceStartModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceRepetitionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceErrorCodeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceOperationStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
