/*
 * Configures the data collector per channel, addressed by a ushort index. A channel can be
 * enabled, disabled or queried, and bound to a uint signal id that can be read back.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IDataCollectorChannelSettings
    {
        ushort GetMaximumNumberOfChannels(byte callerId = 0);


        bool EnableChannel(ushort channel, byte callerId = 0);


        bool DisableChannel(ushort channel, byte callerId = 0);


        bool IsChannelEnabled(ushort channel, byte callerId = 0);


        uint GetSignalId(ushort channel, byte callerId = 0);


        bool SetSignalId(ushort channel, uint signalId, byte callerId = 0);

    }
}
