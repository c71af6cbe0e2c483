/*
 * Configures one scope channel at a time by ushort index. Each channel has an enable state, a uint
 * address, and a ScopeDataType choosing among 16-bit, 32-bit and float values.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeChannelSettings
    {
        bool IsChannelEnabled(ushort channel, byte callerId = 0);


        bool EnableChannel(ushort channel, byte callerId = 0);


        bool DisableChannel(ushort channel, byte callerId = 0);


        uint GetAddress(ushort channel, byte callerId = 0);


        bool SetAddress(ushort channel, uint address, byte callerId = 0);


        ScopeDataType GetChannelDataType(ushort channel, byte callerId = 0);


        bool SetChannelDataType(ushort channel, ScopeDataType dataType, byte callerId = 0);

    }
}
