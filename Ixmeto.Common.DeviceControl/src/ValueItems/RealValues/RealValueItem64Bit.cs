#region usings

using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Boards;
using System;
using System.Threading;

#endregion

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    /// <summary>
    ///     Class to handle io-items, which will be updated automatically or manually.
    /// </summary>
    public class RealValueItem64Bit : RealValueItemBase, IUpdateValue64Bit
    {

        #region Members

        /// <summary>
        ///     The unsigned value data.
        /// </summary>
        protected Value64Bit Value;

        #endregion

        #region Construction

        /// <summary>
        ///     Initializes a new instance of the <see cref="RealValueItem64Bit" /> class.
        /// </summary>
        /// <param name="requestData">
        ///     The request data.
        /// </param>
        /// <param name="subBoardName">
        ///     Name of the sub board.
        /// </param>
        /// <param name="commChannelProxy">
        ///     The comm channel proxy.
        /// </param>
        /// <param name="subBoardController">
        ///     The sub board controller.
        /// </param>
        /// <param name="ioValueUpdater">
        ///     The io value updater.
        /// </param>
        /// <param name="realValueItemUpdater">
        ///     The real value item updater.
        /// </param>
        public RealValueItem64Bit(IRequestData requestData, string subBoardName, CommChannelProxy commChannelProxy,
            SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
            : base(requestData, subBoardName, commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
        {
        }

        #endregion

        #region Methods
        /// <inheritdoc />
        /// <summary>
        ///     Updates this item by using the own current value.
        /// </summary>
        /// <returns>
        ///     result of command or call.
        /// </returns>
        public override CommResultT Update()
        {
            // The whole write/read cycle runs under the item's write lock, so a concurrent setter
            // cannot change Value or NewValueToWrite between the write and the read-back.
            try
            {
                using (new WriteGuard(LockObject))
                {
                    var writeResultLocked = false;

                    // With no controller there is no way to check the board, so the transfer is
                    // attempted unconditionally; otherwise the board must be both allowed and
                    // connected.
                    if (AlwaysUpdateFlag || SubBoardController == null)
                    {
                        //update is always done
                        writeResultLocked = true;
                    }
                    else
                    {
                        //update is only done when the element is alive
                        writeResultLocked = SubBoardController.IsBoardAllowed(SubBoardName) && SubBoardController.IsBoardConnected(SubBoardName);
                    }

                    if (writeResultLocked)
                    {
                        // A temporary block item carries the 8 little-endian bytes of Value;
                        // setting ByteArray also marks it for writing, which NewValueToWrite below
                        // then overrides to match this item.
                        var valueItemBlock = new RealValueItemBlock(RequestData, SubBoardName, CommChannelProxy, SubBoardController, IoValueUpdater, RealValueItemUpdater)
                        {
                            ByteArray = BitConverter.GetBytes(Value.UnsignedInt),
                            BlockSize = 8,
                            MaxTransferUnit = 8,
                            ReadAfterWrite = ReadAfterWrite,
                            NewValueToWrite = NewValueToWrite,
                            UpdateRate = IoItemUpdateFrequencyT.EManual
                        };

                        var lastResult = Result;
                        // -10000 is a marker meaning no write was attempted in this run; it is
                        // compared against below, so it must not collide with a real result code.
                        var writeResult = unchecked((CommResultT)(-10000));
                        var writeInTheSameRun = false;

                        // update value if there is a new one to write
                        if (NewValueToWrite)
                        {
                            // Result is set before the read so that a failed write is visible even
                            // if no read follows.
                            Result = writeResult = valueItemBlock.Update();
                            if (writeResult == CommResultT.Ok)
                            {
                                writeInTheSameRun = true;
                            }
                            // Both flags are cleared whether the write succeeded or not, so a
                            // failed write is not retried automatically; the caller must set the
                            // value again.
                            valueItemBlock.NewValueToWrite = false;
                            NewValueToWrite = false;
                        }

                        // record current value in case it doesn't change
                        var oldValue = Value.UnsignedInt;

                        // get current value from device (immediately after Write when selected)
                        if (!writeInTheSameRun || ReadAfterWrite)
                        {
                            // Reads when nothing was written, when the write failed, or when
                            // read-back is requested; a successful write without read-back keeps
                            // the locally set value.
                            Result = valueItemBlock.Update();
                            if (Result == CommResultT.Ok)
                            {
                                // Value is replaced only on a successful read; on failure the
                                // previous value is kept.
                                Value.UnsignedInt = BitConverter.ToUInt64(valueItemBlock.ByteArray, 0);
                            }
                        }

                        // in case the read fails, report the failed write instead
                        if (writeResult != unchecked((CommResultT)(-10000)))
                        {
                            // A write-only parameter rejects the read-back; a successful write is
                            // then reported as Ok and the method returns early without firing the
                            // change event.
                            if (writeResult == CommResultT.Ok && Result == CommResultT.FAccessModeWriteOnly)
                            {
                                Result = CommResultT.Ok;
                                ReportItemError();
                                return Result;
                            }

                            // When a write was attempted, its result wins over the read result, so
                            // a failed write is not masked by a successful read.
                            Result = writeResult;
                        }

                        // Listeners are notified on a value change, on any successful write even
                        // if the value is the same, or when the result code changed.
                        if (oldValue != Value.UnsignedInt || writeInTheSameRun || lastResult != Result)
                        {
                            FireOnRealValueItemChangedAsync();
                        }
                    }
                    else
                    {
                        Result = CommResultT.ConnectionLost;
                    }
                }
            }
            catch (SynchronizationLockException e)
            {
                // Lock failures are only logged; Result keeps its previous value and is reported
                // below.
                Logger.LogWarning($"Io64:update 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                if (CommChannel == null)
                {
                    Logger.LogError($"Io64: Invalid Commchannel!!");
                }
            }

            ReportItemError();
            return Result;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the unsigned value of this item.
        /// </summary>
        /// <value>
        ///     The unsigned value.
        /// </value>
        public ulong UnsignedValue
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
                    Logger.LogWarning($"IoVI:UV64:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return Value.UnsignedInt;
                }
            }
            // Setting only stores the value and marks it pending; nothing is sent until Update
            // runs.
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
        ///     Gets or sets the signed value of this item.
        /// </summary>
        /// <value>
        ///     The signed value.
        /// </value>
        public long SignedValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return Value.SignedInt;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:V64:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return Value.SignedInt;
                }
            }
            // Shares storage with UnsignedValue and FloatValue, so setting any of them changes the
            // others' view of the same 64 bits.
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
        ///     Gets or sets the floating point value of  this item.
        /// </summary>
        /// <value>
        ///     The value.
        /// </value>
        public double FloatValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return Value.Float;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoVI:FV64:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                    return Value.Float;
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

        #endregion
    }
}
