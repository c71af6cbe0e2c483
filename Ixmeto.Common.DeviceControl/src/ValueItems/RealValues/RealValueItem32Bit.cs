/*
 * Buffers one 32-bit device parameter between the UI and a communication channel, with unsigned,
 * signed and float views on the one protected Value buffer. The setters store into Value under the
 * write guard and set NewValueToWrite. Update, holding the same guard, sends the pending value
 * with WriteAnswerTimeout, reads the device value back when needed, settles Result and raises the
 * changed event. Value is protected, so derived types share the buffer and must take LockObject
 * like the members here do.
 */
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using CommResult = Ixmeto.Common.DeviceAccess.Communication.CommResultT;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues;

public class RealValueItem32Bit : RealValueItemBase, IUpdateValue32Bit
{
    // Das buffering für den Wert. Der aktuelle Wert wird von der Kommunikation geholt
    // und im "Value" abgelegt und vom UI abgeholt.
    // Der neue Wert wird vom UI gesetzt und geht dann via Update in die Kommunikation rein zum Hardware-Device.
    protected Value32Bit Value;

    public RealValueItem32Bit(IRequestData requestData, string subBoardName, CommChannelProxy commChannelProxy, SubBoardController subBoardController,
                              IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
        : base(requestData, subBoardName, commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
    {
    }

    public override CommResultT Update()
    {
        try
        {
            using (new WriteGuard(LockObject))
            {
                bool boardConnected;
                //Update on Master Board or if UpdateFlags are alwaysupdate or Board is allowed and connected
                if (AlwaysUpdateFlag || SubBoardController == null)
                {
                    boardConnected = true;
                }
                else
                {
                    boardConnected = SubBoardController.IsBoardAllowed(SubBoardName) && SubBoardController.IsBoardConnected(SubBoardName);
                }

                // When the board is not allowed or not connected, nothing is sent or read and
                // Result becomes CommRes_NotAllowed; NewValueToWrite stays set, so the pending
                // value goes out on a later Update.
                if (boardConnected)
                {

                    var oldResult = Result;
                    // Stays at this marker unless a write is sent; the check after the read uses
                    // it to tell whether this pass wrote.
                    var setResult = (CommResultT)(-10000);
                    var writeSuccessful = false;

                    if (NewValueToWrite)
                    {
                        // WriteAnswerTimeout is passed only to the write; the read below takes no
                        // timeout argument.
                        Result = setResult = ((ITalkCommunicationV3)CommChannel).MonSetParam32Bit(RequestData, Value, WriteAnswerTimeout);
                        // Any nonzero result leaves writeSuccessful false, so the device value is
                        // read back below and overwrites what the UI set.
                        if (setResult == 0)
                            writeSuccessful = true;

                        // Cleared even when the write fails, so the value is not sent again unless
                        // a setter runs anew.
                        NewValueToWrite = false;
                    }

                    // Compared as UnsignedInt, so a change made through the signed or float view
                    // is detected by the bits in the buffer.
                    var previousValueData = Value.UnsignedInt;

                    // Reads when nothing was written, when the write failed, or when
                    // ReadAfterWrite asks to confirm a successful write.
                    if (!writeSuccessful || ReadAfterWrite)
                    {
                        Result = ((ITalkCommunicationV3)CommChannel).MonGetParam32Bit(RequestData, out Value);
                    }


                    if (setResult != (CommResultT)(-10000))
                    {
                        // A successful write whose read-back got no answer counts as success;
                        // returning here skips the change check, so no changed event is raised in
                        // this pass.
                        if (setResult == CommResult.CommRes_NoErr && Result == CommResult.CommRes_NoAnswer)
                        {
                            Result = CommResult.CommRes_NoErr;
                            ReportItemError();
                            return Result;
                        }

                        // The write result wins over the read result, so a failed write is
                        // reported even if the read-back worked.
                        Result = setResult;
                    }

                    // Example: a write of 100 succeeds and ReadAfterWrite reads back 99;
                    // previousValueData is 100, Value is 99, and the event fires both for the
                    // changed value and for the successful write.
                    if ((previousValueData != Value.UnsignedInt) || writeSuccessful || oldResult != Result)
                        FireOnRealValueItemChangedAsync();
                }
                else
                    Result = CommResult.CommRes_NotAllowed;
            }
        }
        catch (SynchronizationLockException e)
        {
			// Only logged; Result keeps what this pass had set so far and is reported and returned
			// below.
			Logger.LogWarning($"Io32:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");
            if (CommChannel == null)
            {
				Logger.LogError ($"Io32: Invalid Commchannel!!");
            }
        }

        ReportItemError();
        return Result;
    }

    public uint UnsignedValue
    {
        get
        {
            try
            {
                using (new ReadGuard(LockObject))
                {
                    return Value.UnsignedInt;
                }
            }
            catch (SynchronizationLockException e)
            {
                // After logging, the value is returned read without holding the guard.
                Logger.LogWarning($"IoVI:UV32:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                return Value.UnsignedInt;
            }
        }
        set
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    Value.UnsignedInt = value;
                    // Flags the buffer for the next Update; the same value set twice is still
                    // written twice.
                    NewValueToWrite = true;
                }
            }
            catch (SynchronizationLockException e)
            {
                // The lock failure is only logged and does not reach the caller.
                Logger.LogWarning($"IoVI:UV32:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
            }

        }
    }

    public int SignedValue
    {
        get
        {
            // Prüfung, ob der UI-Thread das Value-Objekt abholen will. In dieser Phase muss verhindert werden,
            // dass in dieses Objekt geschrieben wird.
            try
            {
                using (new ReadGuard(LockObject))
                {
                    return Value.SignedInt;
                }
            }
            catch (SynchronizationLockException e)
            {
                Logger.LogWarning($"IoVI:V32:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                return Value.SignedInt;
            }
        }
        set
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    Value.SignedInt = value;
                    NewValueToWrite = true; // Für die Kommunikation um den neuen Wert ins Device zu schreiben.
                }
            }
            catch (SynchronizationLockException e)
            {
                Logger.LogWarning($"IoVI:V32:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
            }

        }
    }

    public float FloatValue
    {
        get
        {
            // Prüfung, ob der UI-Thread das Value-Objekt abholen will. In dieser Phase muss verhindert werden,
            // dass in dieses Objekt geschrieben wird.
            try
            {
                using (new ReadGuard(LockObject))
                {
                    return Value.Float;
                }
            }
            catch (SynchronizationLockException e)
            {
                // After logging, the float is returned read without holding the guard.
                Logger.LogWarning($"IoVI:FV32:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                return Value.Float;
            }
        }
        set
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    // Stores into the same Value buffer as the integer views; Update sends
                    // whatever that buffer holds.
                    Value.Float = value;
                    NewValueToWrite = true;
                }
            }
            catch (SynchronizationLockException e)
            {
                Logger.LogWarning($"IoVI:FV32:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
            }

        }
    }
}
