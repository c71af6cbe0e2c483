/*
 * One sample: a 64-bit time stamp and its raw data bytes.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface ITimeTaggedData
    {
        ulong TimeStamp { get; }

        byte[] Data { get; }

    }
}
