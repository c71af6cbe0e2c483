/*
 * Starts and stops scope recording and resets the read pointer of one channel.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeCommands
    {
        bool StartRecording(byte callerId = 0);


        bool StopRecording(byte callerId = 0);


        bool ResetChannelReadPointer(ushort channel, byte callerId = 0);

    }
}
