#region usings

using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ConnectionMedium;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Boards;
using System;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    /// <summary>
    ///     Class to handle io-items, which will be updated automatically or manually.
    /// </summary>
    public class RealValueItemBase : RealValueItemSettings, IRealValueItemBase
    {

        #region Members

        private CommResultT _result;

        /// <summary>
        ///     The key of the request data.
        /// </summary>
        internal readonly ulong Key;

        #endregion

        #region Construction

        /// <summary>
        ///     Initializes a new instance of the <see cref="RealValueItemBase" /> class.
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
        protected RealValueItemBase(IRequestData requestData, string subBoardName, CommChannelProxy commChannelProxy,
            SubBoardController subBoardController, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
            : base(commChannelProxy, ioValueUpdater, realValueItemUpdater)
        {
            // An empty name is rejected like null because the board checks in Update look items up
            // by this name.
            if (string.IsNullOrEmpty(subBoardName))
            {
                throw new ArgumentNullException(nameof(subBoardName));
            }

            RealValue = this;
            RequestData = requestData;
            SubBoardController = subBoardController;
            SubBoardName = subBoardName;
            AlwaysUpdateFlag = false;
            ReadAfterWrite = true;
            // Assigned after the base call, so the base constructor receives the unchecked proxy;
            // a null proxy still ends construction here.
            CommChannelProxy = commChannelProxy ?? throw new ArgumentNullException(nameof(commChannelProxy));

            // Key identifies the item in the updater's frequency dictionaries, so items with equal
            // keys collide there.
            Key = RequestData.Key();

            Logger.LogInfo("IoValueItem[" + NumberOfValueItemsCreated + "]: " +
                           $"{requestData.Index:X04}" + ", " +
                           $"{requestData.SubIndex:X02}");
            // Registers with the manual rate as the old rate so the item is added to the list of
            // its initial rate if that list is automatic.
            ValueUpdater.RegisterRealValueForFrequency(this, IoItemUpdateFrequencyT.EManual, UpdateRate);
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the index.
        /// </summary>
        /// <value>
        ///     The index.
        /// </value>
        public ushort Index => RequestData.Index;

        /// <summary>
        ///     Gets the index of the sub.
        /// </summary>
        /// <value>
        ///     The index of the sub.
        /// </value>
        public byte SubIndex => RequestData.SubIndex;


        /// <summary>
        ///     Gets or sets a value indicating whether [read after write] should be performed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [read after write]; otherwise, <c>false</c>.
        /// </value>
        public bool ReadAfterWrite { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///     Fires event to indicate that the item changed.
        /// </summary>
        protected void FireOnRealValueItemChanged()
        {
            OnRealValueItemChangedEvent?.Invoke(RequestData);
        }

        /// <summary>
        ///     Fires event to indicate that the item changed.
        /// </summary>
        protected void FireOnRealValueItemChangedAsync()
        {

            // Each listener is started on its own task so a slow or throwing handler cannot block
            // the update loop or the others; order of delivery is not kept.
            var listenerList = OnRealValueItemChangedEvent?.GetInvocationList();
            if (listenerList != null)
                foreach (var listenerHandler in listenerList)
                {
                    var handler = listenerHandler as RealValueItemChangedDelegate;
                    if (handler != null)
                    {
                        System.Threading.Tasks.Task.Run(() =>
                        {
                            handler.Invoke(RequestData);
                        });
                    }
                }
        }

        /// <summary>
        ///     Occurs when the item changed.
        /// </summary>
        public event RealValueItemChangedDelegate OnRealValueItemChangedEvent;

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public CommResultT Result
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return _result;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:R:get 0x{RequestData.Index:X4}|0x{RequestData.SubIndex:X2}: {e}");
                    return _result;
                }
            }
            protected set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _result = value;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:R:set 0x{RequestData.Index:X4}|0x{RequestData.SubIndex:X2}: {e}");
                }
            }
        }

        /// <summary>
        /// Gets or sets the update rate.
        /// </summary>
        /// <value>
        /// The update rate.
        /// </value>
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
                        // The updater is told before PUpdateRate changes, because it moves the
                        // item from the list of the old rate to the new one.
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
        ///     Updates the method.
        /// </summary>
        /// <returns>
        ///     result of command or call.
        /// </returns>
        public virtual CommResultT Update()
        {
            return CommResultT.Ok;
        }

        /// <summary>
        /// Updates the result.
        /// </summary>
        /// <param name="isConnected">if set to <c>true</c> [is connected].</param>
        /// <param name="connectionMedium">The connection medium.</param>
        public void UpdateResult(bool isConnected, EConnectionMedium connectionMedium)
        {
            // Only a disconnect changes Result; a connected state leaves the last result
            // untouched.
            if (!isConnected)
            {
                if (connectionMedium == EConnectionMedium.EFiber)
                {
                    Result = CommResultT.ConnectionLostOptic;
                }
                else
                {
                    Result = CommResultT.ConnectionLostSerial;
                }
            }
        }

        /// <summary>
        ///     Reports result of this item.
        /// </summary>
        protected void ReportItemError()
        {
            try
            {
                if (Result != CommResultT.Ok)
                {
                    var message = "Error retrieving value: Device 0x" + RequestData.TargetId.DeviceId + " | Board 0x" + RequestData.TargetId.SubBoardId + " | Index 0x" + Index.ToString("X04") + " | SubIndex 0x" +
                                  SubIndex.ToString("X02") + ": " + Result;

                    // ConnectionLost is logged at info level only, since it is expected whenever a
                    // board is not allowed or not connected.
                    if (Result != CommResultT.ConnectionLost)
                    {
                        Logger.LogWarning(message);
                    }
                    else
                    {
                        Logger.LogInfo(message);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="RealValueItemBase"/> item to compare</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals(RealValueItemBase other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            if (other.RequestData.Index != RequestData.Index)
            {
                return false;
            }
            if (other.RequestData.SubIndex != RequestData.SubIndex)
            {
                return false;
            }
            // TargetId is compared by reference, so two equal but distinct target objects count as
            // different items.
            if (!ReferenceEquals(other.RequestData.TargetId, RequestData.TargetId))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
