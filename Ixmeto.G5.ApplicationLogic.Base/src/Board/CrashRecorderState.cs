/*
 * Crash recorder states 0 to 2: off, waiting for a trigger, or running.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public enum CrashRecorderState
    {
        Off = 0x00,
        WaitForTrigger = 0x01,
        Run = 0x02
    }
}
