/*
 * Kinds of crash recorder event; None (0) marks no event.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public enum CrashRecorderEventType
    {
        None = 0x00,
        Configuration = 0x01,
        Crash = 0x02
    }
}
