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
    ///     Provides the possibility to Read or Write arbitrary length data from a Device
    /// </summary>
    public class RealValueItemBlock : RealValueItemBase, IUpdateValueBlock
    {

        #region const

        private const ushort TalkParameterGetBlockResponseHeaderSize = 2;
        private const ushort TalkParameterSetBlockRequestHeaderSize = 4;

        #endregion

        #region Member

        /// <summary>
        /// Most data that can be transferred at a time
        /// </summary>
        private readonly ushort _maxTalkBlockSize;

        private byte[] _data;
        private int _blockSize;
        private ushort _maxTransferUnit;

        #endregion

        #region Construction

        /// <summary>
        ///     Initializes a new instance of the <see cref="RealValueItemBlock" /> class.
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
        public RealValueItemBlock(IRequestData requestData, string subBoardName, CommChannelProxy commChannelProxy,
            SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
            : base(requestData, subBoardName, commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
        {
            // Example: a frame size of 64 gives 64 - 4 = 60 bytes per block.
            _maxTalkBlockSize = GetMaximumTalkBlockSize(commChannelProxy.CommChannel.TalkFrameSize);
            _data = new byte[_maxTalkBlockSize];
            _blockSize = _maxTalkBlockSize;
            MaxTransferUnit = _maxTalkBlockSize;
            // Timeout value passed to every get and set block call of this item.
            WriteAnswerTimeout = 10;
        }
        #endregion

        #region static methods

        /// <summary>
        /// Gets the maximum size of a talk block.
        /// </summary>
        /// <param name="talkFrameSize">Size of the talk frame.</param>
        /// <returns>Talk Frame Size minus Talk_DS402_GetStringResponseHeaderFormat/Talk_DS402_SetStringRequestHeaderFormat(equal)</returns>
        public static ushort GetMaximumTalkBlockSize(ushort talkFrameSize)
        {
            //if TalkFrameSize is odd: TalkFrameSize -= 1
            var result = (ushort)(talkFrameSize - Math.Max(TalkParameterGetBlockResponseHeaderSize, TalkParameterSetBlockRequestHeaderSize));
            // Rounded down to an even count, e.g. 61 becomes 60.
            result = result % 2 == 0 ? result : (ushort)(result - 1);
            return result;
        }
        #endregion

        /// <summary>
        /// Updates this instance.
        /// </summary>
        /// <returns>Return code of the comm channel</returns>
        public override CommResultT Update()
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    var writeResultLocked = false;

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
                        // A pending write replaces the read in this run; Update never does both.
                        if (NewValueToWrite)
                        {
                            // write a new value
                            WriteData();
                            NewValueToWrite = false;
                        }
                        else
                        {
                            // read the current value
                            ReadData();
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
                Logger.LogWarning($"Ioblock:update: {e}");
                if (CommChannel == null)
                {
                    Logger.LogError($"Ioblock: Invalid Commchannel!!");
                }
            }

            ReportItemError();
            return Result;
        }

        /// <summary>
        /// Gets or sets the maximum transfer unit.
        /// </summary>
        /// <value>
        /// The maximum data which is transferred with one talk communication cycle
        /// </value>
        public ushort MaxTransferUnit
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _maxTransferUnit;
                }
            }
            set
            {
                // The limit is clamped to the maximum block size, so an oversized request silently
                // uses the maximum.
                using (new ReadGuard(LockObject))
                {
                    if (value <= _maxTalkBlockSize)
                    {
                        _maxTransferUnit = value;
                        return;
                    }
                    _maxTransferUnit = _maxTalkBlockSize;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the byte array.
        /// </summary>
        /// <value>
        ///     The byte array.
        /// </value>
        public byte[] ByteArray
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _data;
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    _data = value;
                    // BlockSize follows the array length; setting BlockSize afterwards can request
                    // a different length than the array holds.
                    _blockSize = value.Length;
                    NewValueToWrite = true;
                }
            }
        }

        /// <summary>
        /// Size of the byte array to be read or written
        /// </summary>
        public int BlockSize
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _blockSize;
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    _blockSize = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the update rate.
        /// </summary>
        /// <value>
        ///     The update rate.
        /// </value>
        /// <exception cref="NotSupportedException">
        /// </exception>
        public override IoItemUpdateFrequencyT UpdateRate
        {
            get
            {
                return base.UpdateRate;
            }
            set
            {
                // Only manual updates are accepted and nothing is stored; any other rate throws.
                if (value != IoItemUpdateFrequencyT.EManual)
                {
                    throw new NotSupportedException("no automatic updaterate for BlockTransfers");
                }
            }
        }

        /// <summary>
        /// Writes byte[] of BlockSize length.
        /// </summary>
        protected void WriteData()
        {
            // Rounded-up number of transfers, e.g. 20 bytes with a unit of 8 gives 3 talks of 8, 8
            // and 4 bytes.
            var numberOfTalksToSend = _blockSize / MaxTransferUnit;
            if (_blockSize % MaxTransferUnit != 0)
            {
                numberOfTalksToSend++;
            }
            var talkCount = 0;
            var dataToSend = new byte[MaxTransferUnit];
            while (numberOfTalksToSend > 0)
            {
                // Calculate the needed block size with remaining data
                var dataSizeLeftForTransfer = _blockSize - talkCount * MaxTransferUnit;
                ushort newBlockSize = 0;
                if (dataSizeLeftForTransfer > MaxTransferUnit)
                {
                    newBlockSize = MaxTransferUnit;
                }
                else
                {
                    newBlockSize = (ushort)dataSizeLeftForTransfer;
                }

                Array.Copy(_data, talkCount * MaxTransferUnit, dataToSend, 0, newBlockSize);
                // The buffer always has MaxTransferUnit bytes; newBlockSize tells how many of them
                // are valid.
                Result = CommChannel.MonSetParamBlock(RequestData, dataToSend, newBlockSize, WriteAnswerTimeout);
                if (Result != CommResultT.Ok)
                {
                    // The remaining chunks are not sent after a failure, so the device may hold a
                    // partly written block.
                    break;
                }
                numberOfTalksToSend -= 1;
                talkCount += 1;
            }
        }

        /// <summary>
        /// Reads byte[] of BlockSize length.
        /// </summary>
        protected void ReadData()
        {
            var numberOfTalksToSend = _blockSize / MaxTransferUnit;
            if (_blockSize % MaxTransferUnit != 0)
            {
                numberOfTalksToSend++;
            }
            var talkCount = 0;
            var dataRead = new byte[_blockSize];
            // The buffer is replaced before reading, so after a failed read it holds zeros beyond
            // the chunks already received.
            _data = new byte[_blockSize];
            while (numberOfTalksToSend > 0)
            {
                // Calculate the needed block size with remaining data
                var dataSizeLeftForTransfer = _blockSize - talkCount * MaxTransferUnit;
                if (dataSizeLeftForTransfer > 0)
                {
                    ushort newBlockSize = 0;
                    if (dataSizeLeftForTransfer > MaxTransferUnit)
                    {
                        newBlockSize = MaxTransferUnit;
                    }
                    else
                    {
                        newBlockSize = (ushort)dataSizeLeftForTransfer;
                    }

                    Result = CommChannel.MonGetParamBlock(RequestData, out dataRead, newBlockSize, WriteAnswerTimeout);
                    if (Result != CommResultT.Ok)
                    {
                        break;
                    }
                    // Each chunk lands at its offset, e.g. the third chunk with a unit of 8 starts
                    // at byte 16.
                    Array.Copy(dataRead, 0, _data, talkCount * MaxTransferUnit, newBlockSize);
                    numberOfTalksToSend -= 1;
                    talkCount += 1;
                }
            }
        }
    }
}
