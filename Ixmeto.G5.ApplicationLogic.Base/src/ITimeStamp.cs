/*
 * Reads a 64-bit time stamp, with an optional callerId.
 */
namespace Ixmeto.G5.ApplicationLogic.Base
{
    public interface ITimeStamp
    {
        ulong GetTimeStamp(byte callerId = 0);

    }
}
