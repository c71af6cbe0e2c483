using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using System;
using System.Threading;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Represents one 64-bit IO value item.
    /// </summary>
    public class IoValueItem64Bit : IoValueItemBase, IUpdateValue64Bit
    {
        /// <summary>
        /// Result reported when the sub board is not allowed or not connected.
        /// </summary>
        private const CommResultT BoardNotAvailableResult = (CommResultT)3;

        /// <summary>
        /// The communication 64-bit value.
        /// </summary>
        protected Value64Bit Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="IoValueItem64Bit" /> class.
        /// </summary>
        /// <param name="index">The item index.</param>
        /// <param name="subIndex">The item sub index.</param>
        /// <param name="subBoardName">The sub baord name of the item.</param>
        /// <param name="commChannelProxy">The communication channel used.</param>
        /// <param name="subBoardController">The sub board controller to check if sub board is supported and connected.</param>
        /// <param name="ioValueUpdater">The io value item updater asociated with the item.</param>
        /// <param name="realValueItemUpdater">The real value item updater asociated with the item.</param>
        public IoValueItem64Bit(ushort index, byte subIndex, string subBoardName, CommChannelProxy commChannelProxy,
            SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater,
            RealValues.RealValueItemUpdaterBase realValueItemUpdater) : base(index, subIndex, subBoardName,
            commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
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
                        // The 64-bit value is moved as an 8-byte block through a short-lived
                        // IoValueItemBlock set to manual update rate. BitConverter uses the
                        // machine's byte order, which is little-endian on the usual .NET
                        // platforms, so for example 0x0102030405060708 is sent as 08 07 06 05 04
                        // 03 02 01.
                        var update32 = new IoValueItemBlock(Index, SubIndex, SubBoardName, CommChannelProxy,
                            SubBoardController, IoValueUpdater, RealValueItemUpdater)
                        {
                            ByteArray = BitConverter.GetBytes(Value.UnsignedInt),
                            BlockSize = 8,
                            MaxTransferUnit = 8,
                            ReadAfterWrite = ReadAfterWrite,
                            NewValueToWrite = NewValueToWrite,
                            UpdateRate = IoItemUpdateFrequencyT.EManual
                        };

                        var oldValue = Result;
                        var writeResult = (CommResultT) CallerIdSetting.ReturnValue;
                        var writeSuccessful = false;
                        var writeOnlyIgnored = false;
                        if (NewValueToWrite)
                        {
                            // The same block item performs both the write and the read. Its own
                            // NewValueToWrite is cleared afterwards so that the second Update call
                            // reads instead of writing again.
                            Result = writeResult = update32.Update();
                            if (writeResult == CommResultT.ENoError)
                            {
                                writeSuccessful = true;
                            }

                            update32.NewValueToWrite = false;
                            NewValueToWrite = false;
                        }

                        //Store old value to check if the value did change after update.
                        var oldUnsignedValue = Value.UnsignedInt;

                        if (!writeSuccessful ||
                            writeSuccessful && ReadAfterWrite)
                        {
                            // Goes through the block item's own update logic, which includes its
                            // board check and change event, in addition to the checks done here.
                            Result = update32.Update();
                            if (Result == CommResultT.ENoError)
                            {
                                // Applied only when the read succeeds; on failure the previous
                                // value is kept.
                                Value.UnsignedInt = BitConverter.ToUInt64(update32.ByteArray, 0);
                            }
                        }

                        // As for the 16- and 32-bit items, the write result overrides the read
                        // result, except for the write-only case after a successful write.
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

                        if (writeOnlyIgnored ||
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
                Logger.LogWarning($"Io64:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                if (CommChannel == null)
                {
                    Logger.LogError("Io64: Invalid Commchannel!!");
                }
            }

            ReportItemError();
            return (Result);
        }

        /// <summary>
        /// Gets or sets the value as an unsigned integer.
        /// Use SignedValue to get the value as signed integer.
        /// </summary>
        public ulong UnsignedValue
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
                    Logger.LogWarning($"IoVI:UV64:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    // Falls back to an unlocked read when the lock cannot be used.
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
                        NewValueToWrite = true;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:UV64:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value as a signed integer.
        /// Use UnsignedValue to get the value as unsigned integer.
        /// </summary>
        public long SignedValue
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
                    Logger.LogWarning($"IoVI:V64:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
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
                    Logger.LogWarning($"IoVI:V64:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value as a float.
        /// Use UnsignedValue/SignedValue to get the value as unsigned/signed integer.
        /// </summary>
        public double FloatValue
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
                    Logger.LogWarning($"IoVI:FV64:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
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
                    Logger.LogWarning($"IoVI:FV64:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }
    }
}
