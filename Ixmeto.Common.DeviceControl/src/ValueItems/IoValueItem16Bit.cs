using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using System.Threading;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Represents one 16-bit IO value item.
    /// </summary>
    public class IoValueItem16Bit : IoValueItemBase, IUpdateValue16Bit
    {
        /// <summary>
        /// Result reported when the sub board is not allowed or not connected.
        /// </summary>
        private const CommResultT BoardNotAvailableResult = (CommResultT)3;

        /// <summary>
        /// The communication 16-bit value.
        /// </summary>
        private Value16Bit _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="IoValueItem16Bit" /> class.
        /// </summary>
        /// <param name="index">The item index.</param>
        /// <param name="subIndex">The item sub index.</param>
        /// <param name="subBoardName">The sub baord name of the item.</param>
        /// <param name="commChannelProxy">The communication channel used.</param>
        /// <param name="subBoardController">The sub board controller to check if sub board is supported and connected.</param>
        /// <param name="ioValueUpdater">The io value item updater asociated with the item.</param>
        /// <param name="realValueItemUpdater">The real value item updater asociated with the item.</param>
        public IoValueItem16Bit(ushort index, byte subIndex, string subBoardName, CommChannelProxy commChannelProxy,
            SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater,
            RealValues.RealValueItemUpdaterBase realValueItemUpdater) : base(index, subIndex,
            subBoardName, commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
        {
        }

        /// <summary>
        /// Updates the value in the device and reads the value from the device either before or after write.
        /// The related communication client must alredy be connected and in data mode.
        /// </summary>
        /// <returns>The update result.</returns>
        public override CommResultT Update()
        {
            // Runs under the item's write lock so that value setters and reads cannot interleave
            // with a write and read-back cycle on the device.
            try
            {
                using (new WriteGuard(LockObject))
                {
                    bool checkBoardConnection;
                    // AlwaysUpdateFlag, or having no SubBoardController, skips the check on the
                    // sub board, so the device is always accessed.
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
                        // CallerIdSetting.ReturnValue is used here to mean "no write attempted".
                        // The check further down compares against it to tell whether a write
                        // happened in this cycle.
                        var writeResult = (CommResultT) CallerIdSetting.ReturnValue;
                        var writeSuccessful = false;
                        var writeOnlyIgnored = false;
                        if (NewValueToWrite)
                        {
                            Result = writeResult = CommChannel.MonSetParam16Bit(Index, SubIndex, _value);
                            if (writeResult == CommResultT.ENoError)
                            {
                                writeSuccessful = true;
                            }

                            // Cleared whether the write succeeded or not, so a failed write is not
                            // retried on the next update unless the value is set again.
                            NewValueToWrite = false;
                        }

                        //Store old value to check if the value did change after update.
                        var oldUnsignedValue = _value.UnsignedInt;

                        // The value is read back whenever no write succeeded, which also covers
                        // the plain polling case, or after a successful write when ReadAfterWrite
                        // is set.
                        if (!writeSuccessful ||
                            (writeSuccessful && ReadAfterWrite))
                        {
                            Result = CommChannel.MonGetParam16Bit(Index, SubIndex, out _value);
                        }

                        // When a write was attempted, its result overrides the read result. A
                        // failed write is therefore reported even if the read that followed
                        // succeeded.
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

                        // The change event fires on a changed value, on any successful write, or
                        // on a changed result code. A successful write to a write-only parameter
                        // sets writeOnlyIgnored and raises no event.
                        if (!writeOnlyIgnored &&
                            ((oldUnsignedValue != _value.UnsignedInt) || writeSuccessful ||
                            (oldValue != Result)))
                        {
                            FireOnIoValueItemChanged();
                        }
                    }
                    else
                    {
                        // The device is not accessed; the item reports this fixed result instead.
                        Result = BoardNotAvailableResult;
                    }
                }
            }
            catch (SynchronizationLockException e)
            {
                Logger.LogWarning($"Io16:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                if (CommChannel == null)
                {
                    Logger.LogError("Io16: Invalid Commchannel!!");
                }
            }

            // Runs on every path, including after a lock exception, so any error is reported with
            // the last Result value.
            ReportItemError();
            return (Result);
        }

        /// <summary>
        /// Gets or sets the value as an unsigned integer.
        /// Use SignedValue to get the value as signed integer.
        /// </summary>
        public ushort UnsignedValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return (_value.UnsignedInt);
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:UV16:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    // Falls back to reading without the lock, so the value may be in the middle of
                    // an update.
                    return (_value.UnsignedInt);
                }
            }

            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _value.UnsignedInt = value;
                        // Only marks the value as pending; nothing is sent until the next Update.
                        NewValueToWrite = true;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:UV16:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value as a signed integer.
        /// Use UnsignedValue to get the value as unsigned integer.
        /// </summary>
        public short SignedValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return (_value.SignedInt);
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:V16:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return (_value.SignedInt);
                }
            }

            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _value.SignedInt = value;
                        NewValueToWrite = true;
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
