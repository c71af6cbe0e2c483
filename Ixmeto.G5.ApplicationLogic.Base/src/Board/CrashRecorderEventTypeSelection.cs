/*
 * Flag set that picks event types. All (3) equals Configuration | Crash.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using global::System;

    [Flags]
    public enum CrashRecorderEventTypeSelection
    {
        Configuration = 0x01,
        Crash = 0x02,
        All = 0x03
    }
}
