/*
 * Crash recorder command codes: None is 0 and the four actions are numbered 1 to 4.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public enum CrashRecorderCommand
    {
        None = 0x00,
        ResetConfiguration = 0x01,
        SaveConfiguration = 0x02,
        Release = 0x03,
        Clear = 0x04
    }
}
