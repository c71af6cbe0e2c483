/*
 * Buffers one 16-bit device parameter between the UI and a communication channel. The UI writes
 * through UnsignedValue or SignedValue, which store into the single _value buffer under the write
 * guard and set NewValueToWrite. A later Update call takes the same guard, sends any pending value
 * and reads the device value back when needed. It then settles Result and raises the changed event
 * when something differs. All access goes through the base LockObject, so a property call and an
 * Update never touch _value at the same time.
 */
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using CommResult = Ixmeto.Common.DeviceAccess.Communication.CommResultT;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    public class RealValueItem16Bit : RealValueItemBase, IUpdateValue16Bit
    {
        // Das buffering für den Wert. Der aktuelle Wert wird von der Kommunikation geholt
        // und im "Value" abgelegt und vom UI abgeholt.
        // Der neue Wert wird vom UI gesetzt und geht dann via Update in die Kommunikation rein zum Hardware-Device.
        private Value16Bit _value;

        public RealValueItem16Bit(IRequestData requestData, string subBoardName, CommChannelProxy commChannelProxy,
                                  SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater,
                                  RealValueItemUpdaterBase realValueItemUpdater)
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
                    // value goes out on a later Update once the board is available.
                    if (boardConnected)
                    {
                        // oldResult lets the end of the pass raise the changed event when only the
                        // result changed, for example from a timeout back to success with the same
                        // value.
                        var oldResult = Result;
                        // setResult keeps this marker unless a write is sent below; the check
                        // after the read uses it to tell whether this pass wrote.
                        var setResult = (CommResultT)(-10000);
                        var writeSuccessful = false;

                        if (NewValueToWrite)
                        {
                            // Result takes the write result at once; a following read may replace
                            // it, and the block after the read decides which one stays.
                            Result = setResult = ((ITalkCommunicationV3)CommChannel).MonSetParam16Bit(RequestData, _value);
                            // Only a zero result counts as success; any other code leaves
                            // writeSuccessful false, so the device value is read back below and
                            // replaces the value the UI set.
                            if (setResult == 0)
                                writeSuccessful = true;

                            // Cleared whatever the outcome, so a failed write is not sent again on
                            // the next Update unless the UI sets a value anew.
                            NewValueToWrite = false;
                        }

                        // Taken after the write and before the read, so it holds the value just
                        // sent, or the buffered value when nothing was written; a read that
                        // returns something different then triggers the event.
                        var previousValueData = _value.UnsignedInt;

                        // Reads when no write happened, when the write failed, or when
                        // ReadAfterWrite asks to confirm a successful write; otherwise _value
                        // keeps what was sent.
                        if (!writeSuccessful || ReadAfterWrite)
                        {
                            Result = ((ITalkCommunicationV3)CommChannel).MonGetParam16Bit(RequestData, out _value);
                        }

                        if (setResult != (CommResultT)(-10000))
                        {
                            // A successful write whose read-back got no answer still counts as
                            // success; the method calls ReportItemError and returns before the
                            // change check, so this pass raises no changed event.
                            if (setResult == CommResult.CommRes_NoErr && Result == CommResult.CommRes_NoAnswer)
                            {
                                Result = CommResult.CommRes_NoErr;
                                ReportItemError();
                                return Result;
                            }

                            // After a write, its result overrides the read result, so a failed
                            // write stays visible even when the read-back succeeded.
                            Result = setResult;
                        }

                        // Example: the UI set 7 over a buffered 5 and the write succeeds without
                        // ReadAfterWrite; previousValueData and _value are both 7, yet
                        // writeSuccessful still raises the event.
                        if ((previousValueData != _value.UnsignedInt) || writeSuccessful || oldResult != Result)
                            FireOnRealValueItemChangedAsync();
                    }
                    else
                        Result = CommResult.CommRes_NotAllowed;
                }
            }
            catch (SynchronizationLockException e)
            {
				// A lock failure is only logged; Result keeps whatever this pass had set so far
				// and is reported and returned below like any other outcome.
				Logger.LogWarning($"Io16:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                if (CommChannel == null)
                {
					Logger.LogError ($"Io16: Invalid Commchannel!!");
                }
            }
            
            ReportItemError();
            return Result;
        }

        public ushort UnsignedValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return _value.UnsignedInt;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    // The value is still returned after logging, read without holding the guard.
                    Logger.LogWarning($"IoVI:UV16:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return _value.UnsignedInt;
                }

            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _value.UnsignedInt = value;
                        // Flags the value for the next Update; setting the same value again still
                        // causes a write.
                        NewValueToWrite = true;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    // The lock failure is only logged and does not reach the caller.
                    Logger.LogWarning($"IoVI:UV16:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }

            }
        }

        public short SignedValue
        {
            get
            {
                try
                {
                    // Prüfung, ob der UI-Thread das Value-Objekt abholen will. In dieser Phase muss verhindert werden,
                    // dass in dieses Objekt geschrieben wird.
                    using (new ReadGuard(LockObject))
                    {
                        return _value.SignedInt;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:V16:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return _value.SignedInt;
                }
                
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        // Writes the same _value buffer that UnsignedValue uses, so either
                        // property sets the value that Update sends.
                        _value.SignedInt = value;
                        NewValueToWrite = true; // Für die Kommunikation um den neuen Wert ins Device zu schreiben.
                    }

                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:V16:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }

            }
        }
    }
}
