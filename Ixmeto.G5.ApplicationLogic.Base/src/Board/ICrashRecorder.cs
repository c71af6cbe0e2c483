/*
 * Declares crash recorder control. It offers bool-returning commands that match the
 * CrashRecorderCommand values, queries for state and event count, a call that loads event data by
 * a 64-bit time stamp, and paired first/next event-type getters next to GetEvent.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface ICrashRecorder
    {
        bool ResetConfiguration(byte callerId = 0);


        bool SaveConfiguration(byte callerId = 0);


        bool Release(byte callerId = 0);


        bool ClearEventData(byte callerId = 0);


        ushort GetNumberOfEvents(byte callerId = 0);


        bool LoadEventData(ulong timeStamp, byte callerId = 0);


        CrashRecorderState GetState(byte callerId = 0);


        CrashRecorderEventType GetFirstEventType(byte callerId = 0);


        CrashRecorderEventType GetNextEventType(byte callerId = 0);


        ICrashRecorderEvent GetEvent(byte callerId = 0);

    }
}
