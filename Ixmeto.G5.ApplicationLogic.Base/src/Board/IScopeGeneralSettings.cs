/*
 * Reads and sets the scope's samples per channel (16-bit) and its time base multiplier (32-bit).
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeGeneralSettings
    {
        ushort GetNumberOfSamplesPerChannel(byte callerId = 0);


        bool SetNumberOfSamplesPerChannel(ushort numberOfSamples, byte callerId = 0);


        uint GetTimeBaseMultiplier(byte callerId = 0);


        bool SetTimeBaseMultiplier(uint multiplier, byte callerId = 0);

    }
}
