/*
 * Mirrors one string-valued device parameter. The Value setter stores the text and flags a pending
 * write. Update then writes it if pending and always reads the parameter back, both under the
 * item's write lock, and raises the change event when the text, the write outcome or the result
 * differs from before. Reads and writes of the text go through LockObject.
 */
using System;
using System.Text;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Value item that is updated 
    /// </summary>
    public class IoValueItemString : IoValueItemBase, IUpdateValueString
    {
        #region constructors
        /// <summary>
        /// Holds the cached text; the read in Update replaces it through ref.
        /// </summary>
        protected string ValueString;

        public IoValueItemString(UInt16 index, Byte subIndex, string subBoardName, CommChannelProxy commChannelProxy, SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
            : base(index, subIndex, subBoardName, commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
        {
            ValueString = string.Empty;
        }

        public override CommResultT Update()
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    bool isAllowed;

                    if (AlwaysUpdateFlag || SubBoardController == null)
                    {
                        isAllowed = true;
                    }
                    else
                    {
                        isAllowed = (SubBoardController.IsBoardAllowed(SubBoardName) && SubBoardController.IsBoardConnected(SubBoardName));
                    }

                    if (isAllowed)
                    {
                        // The result from before this call is kept to detect a change of
                        // communication state.
                        CommResultT lastResult = Result;

                        bool changed = false;

                        // only one command per call is important!
                        // 1. read or write
                        if (NewValueToWrite)
                        {
                            Result = ((ITalkCommunicationV2)CommChannel).MonSetParamString(Index, SubIndex, ValueString);

                            if (Result == CommResultT.CResultOk)
                            {
                                changed = true;
                            }

                            // Cleared even when the write failed, so a failed write is not
                            // repeated unless Value is set again.
                            NewValueToWrite = false;
                        }

                        string val = ValueString;
                        // The read-back follows any write in the same call and asks for at most
                        // 253 characters. Its result replaces the write's result in Result.
                        Result = ((ITalkCommunicationV2)CommChannel).MonGetParamString(Index, SubIndex, 253 /*max len*/, ref ValueString);

                        // The event fires if the text differs, a write succeeded, or the result
                        // changed. For example, a read that now times out after a previous success
                        // fires the event even though the text is unchanged.
                        if ((val != ValueString) || changed || (lastResult != Result))
                        {
                            FireOnIoValueItemChanged();
                        }
                    }
                    else
                    {
                        Result = CommResultT.CResultComponentNotConnected;
                    }
                }
            }
            catch (SynchronizationLockException e)
            {
                Logger.LogWarning($"Iostring:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");

                if (CommChannel == null)
                {
                    Logger.LogError("Iostring: Invalid Commchannel!!");
                }
            }

            ReportItemError();

            return Result;
        }

        public string Value
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return ValueString;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:St:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");

                    return ValueString;
                }
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        // Only the cache and the pending flag change here; the device is written
                        // on the next Update.
                        ValueString = value;
                        NewValueToWrite = true;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:St:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }
        #endregion  //constructors

        #region conversion
        public override String ToString()
        {
            StringBuilder output = new StringBuilder();
            // Argument 4 is the newline, so the output is a blank line, a header with the hex
            // index and subindex, a Value line, a Result line and a dashed line. Value and Result
            // each take the read lock.
            output.AppendFormat("{4}--Value(0x{0:H}/0x{1:H})--{4}  Value: {2}{4}  Result: {3}{4}------------------{4}", Index.ToString("X"), SubIndex.ToString("X"), Value,
                Result, Environment.NewLine);
            return output.ToString();
        }
        #endregion  //conversion
    }
}
