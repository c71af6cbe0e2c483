/*
 * Represents one device parameter addressed by a 16-bit index and an 8-bit subindex, and holds the
 * state that every concrete item shares: the last communication result, the update rate and a
 * change event. Construction runs the RealValueItemSettings constructor first, which chooses
 * ValueUpdater. The item then registers itself with that updater at manual frequency. Derived
 * types override Update to do the actual read or write. Update, Result and UpdateRate all go
 * through the inherited LockObject. UpdateResult and ReportItemError let the updater's loop set
 * and log connection errors without touching the derived IO code.
 */
using System;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ConnectionMedium;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{


    /// <summary>
    /// Released IO Value Item
    /// </summary>
    public class IoValueItemBase : RealValueItemSettings, IRealValueItemBase
    {
        /// <summary>
        /// Index and subindex are fixed at construction and are the item's identity:
        /// IndexSubIndexKey, the change event payload and Equals all derive from this pair.
        /// </summary>
        private readonly UInt16 _index;
        private readonly Byte _subIndex;
        /// <summary>
        /// Last communication result, read and written only through Result so that it is accessed
        /// under LockObject.
        /// </summary>
        private CommResultT _result;

        /// <summary>
        /// Key under which the updater's per-frequency dictionaries store this item, so two items
        /// with the same index and subindex share one slot.
        /// </summary>
        internal readonly int IndexSubIndexKey;

        public event RealValueItemChangedDelegate OnRealValueItemChangedEvent;


        #region constructors and cleanup
        /// <summary>
        /// Basic constructor with necessary settings
        /// </summary>
        protected IoValueItemBase(ushort index, byte subIndex, string subBoardName,  CommChannelProxy commChannelProxy, SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
            : base(commChannelProxy, ioValueUpdater, realValueItemUpdater)
        {
            // Both null and empty names are rejected with ArgumentNullException, before any
            // registration happens.
            if (string.IsNullOrEmpty(subBoardName))
            {
                throw new ArgumentNullException(nameof(subBoardName));
            }

            // RealValue exposes the item itself as its value object.
            RealValue = this;
            SubBoardController = subBoardController;
            SubBoardName = subBoardName;

            // With the flag cleared, derived Update methods check that the sub board is allowed
            // and connected before doing IO.
            AlwaysUpdateFlag = false;
            ReadAfterWrite = true;  // default value is true, so if you not set it read after write is used

            CommChannelProxy = commChannelProxy;

            _index = index;
            _subIndex = subIndex;

            // The base constructor has already incremented the shared counter, so the logged
            // number includes this item.
            Logger.LogInfo("IoValueItem[" + NumberOfValueItemsCreated + "]: " + $"{index:X04}" + ", " + $"{subIndex:X02}");

            IndexSubIndexKey = GenerateIndexSubIndexKey(index, subIndex);
            // UpdateRate still returns EUnknown here, because the base constructor set PUpdateRate
            // and this call does not change it. The updater therefore sees a move from EUnknown to
            // EManual.
            ValueUpdater.RegisterRealValueForFrequency( this, UpdateRate, IoItemUpdateFrequencyT.EManual);
        }

        /// <summary>
        /// Index of the IO-Item
        /// </summary>
        public UInt16 Index
        {
            get
            {
                return _index;
            }
        }

        /// <summary>
        /// Subindex of the IO-Item
        /// </summary>
        public Byte SubIndex
        {
            get
            {
                return _subIndex;
            }
        }

        /// <summary>
        ///  Read after write - update readvalue after WriteAccess
        /// </summary>
        public bool ReadAfterWrite { get; set; }

        protected void FireOnIoValueItemChanged()
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            var evt = OnRealValueItemChangedEvent;
            // Only index and subindex identify the item in the event data; the other RequestData
            // arguments are zero.
            evt?.Invoke(new RequestData(0, _index, _subIndex, 0, 0));
        }

        #endregion

        #region access

        /// <summary>
        /// returns the last result of 'update'
        /// </summary> 
        public CommResultT Result
        {
            get
            {
                try
                {
                    // On SynchronizationLockException the value is still returned, read without
                    // the lock, after a warning is logged.
                    using (new ReadGuard(LockObject))
                    {
                        return _result;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:R:get 0x{Index:X4}|0x{SubIndex:X2}: {e}");

                    return _result;
                }
            }
            protected set
            {
                try
                {
                    // If the write guard fails, the new result is dropped and only a warning is
                    // logged.
                    using (new WriteGuard(LockObject))
                    {
                        _result = value;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:R:set 0x{Index:X4}|0x{SubIndex:X2}: {e}");
                }
            }
        }

        #endregion //access

        #region update
        public static int GenerateIndexSubIndexKey(UInt16 index, byte subIndex)
        {
            // The index fills the upper 16 bits and the subindex the low byte. For example, index
            // 0x1234 with subindex 0x05 gives 0x12340005. An index of 0x8000 or above sets the
            // sign bit, so the key is negative but still unique.
            return (index << 16) + subIndex;
        }

        /// <summary>
        /// Returns the current AutoUpdate state
        /// </summary>
        public override IoItemUpdateFrequencyT UpdateRate
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return PUpdateRate;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:UR:get 0x{RequestData.Index:X4}|0x{RequestData.SubIndex:X2}: {e}");
                    return PUpdateRate;
                }
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        // The updater is called before PUpdateRate changes, so it receives the old
                        // rate and can remove the item from that list. This happens while the
                        // item's write guard is held.
                        ValueUpdater.RegisterRealValueForFrequency(this, PUpdateRate, value);
                        PUpdateRate = value;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:UR:set: {e}");
                }
            }
        }

        internal override void UnregisterItemForFrequency()
        {
            ValueUpdater.UnregisterRealValueForFrequency(this);
        }

        /// <summary>
        /// The base version does no IO and always reports success; derived items override it.
        /// </summary>
        public virtual CommResultT Update()
        {
            return CommResultT.CResultOk;
        }

        /// <summary>
        /// Needed for the connectivitycheck in the logger thread
        /// </summary>
        /// <param name="isConnected">is the device connected</param>
        /// <param name="connectionMedium">on what medium is the device connected - important error check order</param>
        public void UpdateResult(bool isConnected, EConnectionMedium connectionMedium)
        {
            // A connected device leaves Result unchanged. Otherwise a serial link is marked as
            // timeout and any other medium as ping error.
            if (isConnected == false)
            {
                if (connectionMedium == EConnectionMedium.ESerial)
                {
                    Result = CommResultT.CResultTimeoutErr;
                }
                else
                {
                    Result = CommResultT.CResultPingError;
                }
            }
        }

        /// <summary>
        /// reports an error with warning level, or with information level if the component is not connected
        /// </summary>
        protected void ReportItemError()
        {
            try
            {
                // Success is not logged. A disconnected component is logged at info level and
                // every other error as a warning.
                if (Result != CommResultT.CResultOk)
                {
                    if (Result != CommResultT.CResultComponentNotConnected) {
                        Logger.LogWarning($"Index/SubIndex: 0x{Index:X04}/0x{SubIndex:X02} had Error {Result}");
                    }
                    else
                    {
                        Logger.LogInfo($"Index/SubIndex: 0x{Index:X04}/0x{SubIndex:X02} had Error {Result}");
                    }
                }
            }
            catch (Exception)
            {
                // do not crash the thread
            }
        }
        #endregion //upate

        #region private
        /// <summary>
        /// Two items are equal when they have the same index and subindex, even if they are
        /// distinct objects. This is an overload for IoValueItemBase and is separate from
        /// object.Equals.
        /// </summary>
        protected bool Equals(IoValueItemBase other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other._index != _index)
            {
                return false;
            }

            if (other._subIndex != _subIndex)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
