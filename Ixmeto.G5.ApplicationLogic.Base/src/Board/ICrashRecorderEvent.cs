/*
 * One recorded crash recorder event with its type, 64-bit time stamp, error code and firmware
 * version. Because it is IComparable, events can be sorted.
 */
using System;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface ICrashRecorderEvent: IComparable<ICrashRecorderEvent>
    {
        CrashRecorderEventType EventType { get; }

        ulong TimeStamp { get; }

        uint ErrorCode { get; }

        global::System.Version FirmwareVersion { get; }

    }
}
