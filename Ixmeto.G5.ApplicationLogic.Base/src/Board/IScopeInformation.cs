/*
 * Read-only scope status: interface version, time base, channel and buffer limits, recorded sample
 * counts, scope state, raw channel data blocks, and the trigger event time, value and time stamps.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using Ixmeto.G5.Common;

    public interface IScopeInformation
    {
        ushort GetInterfaceVersion(byte callerId = 0);


        uint GetTimeBase(byte callerId = 0);


        ushort GetMaximumNumberOfChannels(byte callerId = 0);


        ushort GetBufferSize(byte callerId = 0);


        ushort GetNumberOfRecordedSamples(byte callerId = 0);


        ScopeState GetScopeState(byte callerId = 0);


        ushort GetMaximumNumberOfSamplesPerChannel(byte callerId = 0);


        ushort GetNumberOfWordsPerTransfer(byte callerId = 0);


        byte[] GetChannelDataBlock(uint dataSize, byte callerId = 0);


        int GetTriggerEventTime(byte callerId = 0);


        ushort GetNumberOfTriggerBasedRecordedSamples(byte callerId = 0);


        /// <summary>
        /// The trigger value comes in three out-parameter overloads. C# picks the overload from the
        /// type of the out variable, so the declared variable decides whether the value is read as
        /// uint, int or float.
        /// </summary>
        bool GetTriggerValue(out uint triggerValue, byte callerId = 0);


        bool GetTriggerValue(out int triggerValue, byte callerId = 0);


        bool GetTriggerValue(out float triggerValue, byte callerId = 0);


        ulong GetSampleTimeStamp(byte callerId = 0);


        ulong GetTriggerTimeStamp(byte callerId = 0);

    }
}
