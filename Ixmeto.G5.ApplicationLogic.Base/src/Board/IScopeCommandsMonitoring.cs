/*
 * Each of the three items below matches one IScopeCommands call and is fetched for a given update
 * frequency, with callerId defaulting to zero.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    /// <summary>
    /// Exposes the scope commands as ValueItems.
    /// </summary>
    public interface IScopeCommandsMonitoring
    {
        ValueItem GetStartRecordingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetStopRecordingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        /// <summary>
        /// Takes no channel argument, although ResetChannelReadPointer in IScopeInformation's
        /// sibling IScopeCommands needs one.
        /// </summary>
        ValueItem GetResetChannelReadPointerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
