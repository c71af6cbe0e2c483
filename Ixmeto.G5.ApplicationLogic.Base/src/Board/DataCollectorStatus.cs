/*
 * Data collector run status: 0 when stopped, 1 when started.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public enum DataCollectorStatus
    {
        Stopped = 0,
        Started = 1,
    }
}
