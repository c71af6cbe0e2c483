using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using System.Threading;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Represents one 32-bit IO value item.
    /// </summary>
    public class IoValueItem32Bit : IoValueItemBase, IUpdateValue32Bit
    {
        /// <summary>
        /// Result reported when the sub board is not allowed or not connected.
        /// </summary>
        private const CommResultT BoardNotAvailableResult = (CommResultT)3;

        /// <summary>
        /// The communication 32-bit value.
        /// </summary>
        protected Value32Bit Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="IoValueItem32Bit" /> class.
        /// </summary>
        /// <param name="index">The item index.</param>
        /// <param name="subIndex">The item sub index.</param>
        /// <param name="subBoardName">The sub baord name of the item.</param>
        /// <param name="commChannelProxy">The communication channel used.</param>
        /// <param name="subBoardController">The sub board controller to check if sub board is supported and connected.</param>
        /// <param name="ioValueUpdater">The io value item updater asociated with the item.</param>
        /// <param name="realValueItemUpdater">The real value item updater asociated with the item.</param>
        public IoValueItem32Bit(ushort index, byte subIndex, string subBoardName,
                CommChannelProxy commChannelProxy, SubBoardController subBoardController,
                IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater) : 
            base(index, subIndex, subBoardName, commChannelProxy, subBoardController, 
                ioValueUpdater, realValueItemUpdater)
        {
        }

        /// <summary>
        /// Updates the value in the device and reads the value from the device either before or after write.
        /// The related communication client must alredy be connected and in data mode.
        /// </summary>
        /// <returns>The update result.</returns>
        public override CommResultT Update()
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    bool checkBoardConnection;
                    // Same rules as the 16-bit item: AlwaysUpdateFlag or a missing controller
                    // skips the check on the sub board.
                    if (AlwaysUpdateFlag || (SubBoardController == null))
                    {
                        checkBoardConnection = true;
                    }
                    else
                    {
                        checkBoardConnection = SubBoardController.IsBoardAllowed(SubBoardName) &&
                                               SubBoardController.IsBoardConnected(SubBoardName);
                    }

                    if (checkBoardConnection)
                    {
                        var oldValue = Result;
                        // This marker means "no write attempted" and is compared against below to
                        // decide whether the write result overrides the read result.
                        var writeResult = (CommResultT) CallerIdSetting.ReturnValue;
                        var writeSuccessful = false;
                        var writeOnlyIgnored = false;
                        if (NewValueToWrite)
                        {
                            // Unlike the 16-bit item, the 32-bit write passes WriteAnswerTimeout
                            // to the channel.
                            Result = writeResult= CommChannel.MonSetParam32Bit(Index, SubIndex, Value,
                                WriteAnswerTimeout);
                            if (writeResult == CommResultT.ENoError)
                            {
                                writeSuccessful = true;
                            }

                            // Cleared even after a failed write, so the value is not sent again
                            // until it is set again.
                            NewValueToWrite = false;
                        }

                        //Store old value to check if the value did change after update.
                        var oldUnsignedValue = Value.UnsignedInt;

                        // Reads back after a failed or skipped write, and after a successful write
                        // only when ReadAfterWrite is set.
                        if (!writeSuccessful ||
                            writeSuccessful && ReadAfterWrite)
                        {
                            Result = CommChannel.MonGetParam32Bit(Index, SubIndex, out Value);
                        }

                        // A write attempted in this cycle decides the reported result, except for
                        // EWriteOnlyPar after a successful write, which counts as success.
                        if ((int)writeResult != CallerIdSetting.ReturnValue)
                        {
                            if ((writeResult == CommResultT.ENoError) &&
                                (Result == CommResultT.EWriteOnlyPar))
                            {
                                // Ignore "write only parameter" if parameter has been written correctly.
                                Result = CommResultT.ENoError;
                                writeOnlyIgnored = true;
                            }
                            else
                            {
                                Result = writeResult;
                            }
                        }

                        // Fires on a changed value, a successful write, or a changed result code,
                        // but not when a write-only read-back was masked.
                        if (!writeOnlyIgnored &&
                            ((oldUnsignedValue != Value.UnsignedInt) || writeSuccessful ||
                            (oldValue != Result)))
                        {
                            FireOnIoValueItemChanged();
                        }
                    }
                    else
                    {
                        Result = BoardNotAvailableResult;
                    }
                }
            }
            catch (SynchronizationLockException e)
            {
                Logger.LogWarning($"Io32:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                if (CommChannel == null)
                {
                    Logger.LogError("Io32: Invalid Commchannel!!");
                }
            }

            ReportItemError();
            return (Result);
        }

        /// <summary>
        /// Gets or sets the value as an unsigned integer.
        /// Use SignedValue to get the value as signed integer.
        /// </summary>
        public uint UnsignedValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return (Value.UnsignedInt);
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:UV32:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    // Falls back to an unlocked read, which may see a value that is only partly
                    // updated.
                    return (Value.UnsignedInt);
                }
            }

            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        Value.UnsignedInt = value;
                        // The signed, unsigned and float setters all write the same 32-bit storage
                        // and all mark it for the next Update.
                        NewValueToWrite = true;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:UV32:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value as a signed integer.
        /// Use UnsignedValue to get the value as unsigned integer.
        /// </summary>
        public int SignedValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return (Value.SignedInt);
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:V32:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return (Value.SignedInt);
                }
            }

            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        Value.SignedInt = value;
                        NewValueToWrite = true;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:V32:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value as a float.
        /// Use UnsignedValue/SignedValue to get the value as unsigned/signed integer.
        /// </summary>
        public float FloatValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return (Value.Float);
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:FV32:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return (Value.Float);
                }
            }

            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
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
}
