/*
 * Transfers a byte block of up to BlockSize bytes to or from one device parameter, split into
 * chunks of at most MaxTransferUnit bytes each. ByteArray's setter stores the data and flags a
 * pending write. Update, called manually, then performs either the chunked write or the chunked
 * read, never both in one call, under the item's write lock. UpdateRate only accepts EManual, so
 * these items are never placed in an automatic update list.
 */
using System;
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
    public class IoValueItemBlock : IoValueItemBase, IUpdateValueBlock
    {
        /// <summary>
        /// the new talk version has a maxblock size of 250 byte:
        /// </summary>
        public const byte MaxTalkBlockSize = 250;

        /// <summary>
        /// Talk (v2.4) used an additional header:
        /// </summary>
        public const byte TalkSizeHeader = 4;

        /// <summary>
        /// _data holds the block and _blockSize the number of bytes to transfer. The ByteArray
        /// setter sets both; BlockSize can change the size alone for reads.
        /// </summary>
        private byte[] _data;
        private int _blockSize;
        private ushort _maxTransferUnit;

        #region constructors
        public IoValueItemBlock(UInt16 index, Byte subIndex, string subBoardName, CommChannelProxy commChannelProxy, SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
            : base(index, subIndex, subBoardName, commChannelProxy, subBoardController, ioValueUpdater, realValueItemUpdater)
        {
            // Default capacity and size are both 250 bytes, so a new item reads one full chunk.
            _data = new byte[MaxTalkBlockSize];
            _blockSize = MaxTalkBlockSize;

            MaxTransferUnit = MaxTalkBlockSize;
            // This timeout is passed to every MonSetParamBlock and MonGetParamBlock call, for
            // reads as well as writes.
            WriteAnswerTimeout = 10;
        }
        #endregion

        #region io

        public override CommResultT Update()
        {
            try
            {
                using (new WriteGuard(LockObject))
                {
                    bool isAllowed = false;

                    // Items flagged to always update, or with no sub board controller, skip the
                    // board check. Otherwise the named board must be both allowed and connected.
                    if (AlwaysUpdateFlag || SubBoardController == null)
                    {
                        isAllowed = true;
                    }
                    else
                    {
                        isAllowed = SubBoardController.IsBoardAllowed(SubBoardName) && SubBoardController.IsBoardConnected(SubBoardName);
                    }

                    if (isAllowed)
                    {
                        // only one command per call is important!
                        // 1. read or write
                        if (NewValueToWrite)
                        {
                            WriteData();

                            // The pending flag is cleared whatever WriteData reports, so a failed
                            // write is not retried until ByteArray is set again.
                            NewValueToWrite = false;
                        }
                        else
                        {
                            ReadData();
                        }
                    }
                    else
                    {
                        // When the board is unavailable, no IO is done and the result says not
                        // connected.
                        Result = CommResultT.CResultComponentNotConnected;
                    }
                }
            }
            catch (SynchronizationLockException e)
            {
                // After a lock failure, Result keeps its previous value and is still reported and
                // returned below.
                Logger.LogWarning($"Ioblock:update: {e}");

                if (CommChannel == null)
                {
                    Logger.LogError("Ioblock: Invalid Commchannel!!");
                }
            }

            ReportItemError();
            
            return Result;
        }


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
                using (new ReadGuard(LockObject))
                {
                    // Values above 250 are clamped, for example 300 becomes 250, so a chunk length
                    // always fits in the byte passed to the Mon calls.
                    if (value <= MaxTalkBlockSize)
                    {
                        //only TalkSizeHeader=0 will work with 2k2 controllers!!
                        _maxTransferUnit = value;
                    }
                    else
                    {
                        _maxTransferUnit = MaxTalkBlockSize;
                    }
                }
            }
        }

        public byte[] ByteArray
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    // The internal array itself is returned. ReadData replaces it with a new
                    // array, so a reference obtained earlier keeps the older data.
                    return _data;
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    // The given array becomes the buffer, its length becomes the transfer size,
                    // and the next Update writes it.
                    _data = value;
                    _blockSize = value.Length;
                    NewValueToWrite = true;
                }
            }
        }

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
                    // Changes only the transfer size; no write is flagged, so the next Update
                    // reads this many bytes.
                    _blockSize = value;
                }
            }
        }

        /// <summary>
        /// AutoUpdate is not supported for this type
        /// </summary>
        public override IoItemUpdateFrequencyT UpdateRate
        {
            get { return base.UpdateRate; }
            // Only EManual is accepted, and even that is not stored or registered. Any other rate
            // throws NotSupportedException.
            set
            {
                // it is always the case:  the value must be manual
                if (value != IoItemUpdateFrequencyT.EManual)
                {
                    throw new System.NotSupportedException("no automatic updaterate for BlockTransfers");
                }
            }
        }
        #endregion //io

        #region io private

        protected void WriteData()
        {
            // The chunk count is the block size divided by MaxTransferUnit, rounded up. For
            // example, 600 bytes with a unit of 250 gives 2 plus 1 for the 100-byte remainder, so
            // 3 chunks.
            int cntMax = _blockSize / MaxTransferUnit;

            if (_blockSize % MaxTransferUnit > 0)
            {
                cntMax++;
            }

            var cnt = 0;
            // One buffer is reused for every chunk. Only the first blockSize bytes are passed on,
            // so leftovers from a longer earlier chunk are not sent.
            var talkBuffer = new byte[MaxTransferUnit];

            while (cntMax > 0)
            {
                // Full chunks use MaxTransferUnit and the last one uses the remainder: 250, 250,
                // then 600 - 2 × 250 = 100.
                var blockSize = (_blockSize - (cnt * MaxTransferUnit) > MaxTransferUnit) ? (byte)MaxTransferUnit : (byte)(_blockSize - (cnt * MaxTransferUnit));

                System.Array.Copy(_data, cnt * MaxTransferUnit, talkBuffer, 0, blockSize);

                Result = ((ITalkCommunicationV2)CommChannel).MonSetParamBlock(
                    Index,
                    SubIndex,
                    talkBuffer,
                    blockSize,
                    WriteAnswerTimeout);

                // The first failing chunk ends the transfer. Result keeps that error and later
                // chunks are not sent.
                if (Result != CommResultT.CResultOk)
                {
                    break;
                }

                cntMax--;
                cnt++;
            }
        }

        protected void ReadData()
        {
            int cntMax = _blockSize / MaxTransferUnit;

            if (_blockSize % MaxTransferUnit > 0)
            {
                cntMax++;
            }

            var cnt = 0;

            var buff = new byte[_blockSize];
            // A fresh zeroed buffer replaces the data before reading. After a failed chunk, bytes
            // from that chunk onward stay zero.
            _data = new byte[_blockSize];

            while (cntMax > 0)
            {
                var blocksize = _blockSize - cnt * MaxTransferUnit;

                // Stops once the remaining byte count reaches zero.
                if (blocksize <= 0)
                {
                    break;
                }

                var blockSize = (blocksize > MaxTransferUnit) ? (byte)MaxTransferUnit : (byte)blocksize;

                // The channel supplies buff through the out parameter. Its first blockSize bytes
                // are then copied to offset cnt × MaxTransferUnit: for 300 bytes, 250 go to offset
                // 0 and 50 to offset 250.
                Result = ((ITalkCommunicationV2)CommChannel).MonGetParamBlock(Index, SubIndex, out buff, blockSize, WriteAnswerTimeout);

                if (Result != CommResultT.CResultOk)
                {
                    break;
                }

                System.Array.Copy(buff, 0, _data, cnt * MaxTransferUnit, blockSize);

                cntMax--;
                cnt++;
            }
        }
        #endregion
    }
}
