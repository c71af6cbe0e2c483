/*
 * Declares ValueItem getters for the run state, run command, repetition number and active block
 * ID, named after IBatControlSequenceRun. Each is requested at an IoItemUpdateFrequencyT with an
 * optional caller ID.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlSequenceRunMonitoring
    {
        ValueItem GetSequenceRunStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceRunCommandValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceRunRepetitionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetSequenceRunActiveBlockIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
