/*
 * Data collector buffer status: 0 for no overflow, 1 for overflow.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public enum DataCollectorBufferStatus
    {
        NoOverflow = 0,
        Overflow = 1,
    }
}
