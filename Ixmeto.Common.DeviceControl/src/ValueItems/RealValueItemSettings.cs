/*
 * Holds the settings and state that every value item shares: the communication channel, the two
 * possible updaters, a recursive lock, the pending-write flag, the write timeout, the
 * always-update flag and a subscriber list. The constructor checks its arguments, picks the
 * updater that matches the channel's talk version, and counts each item created in a static
 * counter. Derived items use LockObject for their own state, read NewValueToWrite and
 * AlwaysUpdateFlag in Update, and read UpdateAllowed in the updater loop.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ch.Ixmeto.Common.Utilities;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Boards;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class RealValueItemSettings
    {
        #region constructors, Guid
        /// <summary>
        /// When set, Update in derived items skips the sub board allowed and connected check.
        /// </summary>
        protected bool AlwaysUpdateFlag;
        protected IoValueUpdaterBase IoValueUpdater { get; }

        protected RealValueItemUpdaterBase RealValueItemUpdater { get; }

        /// <summary>
        /// Shared across all instances and changed only with Interlocked.
        /// </summary>
        private static int _nOfValueItemsCreated;
        private int _writeAnswerTimeout;
        private bool _newValueToWrite;

        /// <summary>
        /// Backing field for the override of UpdateRate in IoValueItemBase; it starts as EUnknown.
        /// </summary>
        protected IoItemUpdateFrequencyT PUpdateRate;

        protected readonly ILogging Logger = CommonDeviceControlAssemblyLogging.Instance.AssemblyLogger;

        public RealValueItemSettings(CommChannelProxy commChannelProxy, IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
        {
            // The proxy is checked first because the constructor reads its CommChannel below.
            if (commChannelProxy == null)
            {
                throw new ArgumentNullException(nameof(commChannelProxy));
            }

            CommChannelProxy = commChannelProxy;
            IoValueUpdater = ioValueUpdater ?? throw new ArgumentNullException(nameof(ioValueUpdater));
            RealValueItemUpdater = realValueItemUpdater ?? throw  new ArgumentNullException(nameof(realValueItemUpdater));

            

            // The lock allows recursion because Update in derived items holds its write guard and
            // then reads Result and NewValueToWrite, which take a read guard on the same lock from
            // the same thread.
            LockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

            _writeAnswerTimeout = 0;

            _newValueToWrite = false;

            PUpdateRate = IoItemUpdateFrequencyT.EUnknown;

            // Talk version 0x20 selects the IO updater and 0x30 the real value updater. Other
            // versions leave ValueUpdater unassigned.
            if (commChannelProxy.CommChannel.TalkVersion == 0x20) 
            {
                ValueUpdater = IoValueUpdater;
            } else if (commChannelProxy.CommChannel.TalkVersion == 0x30) 
            {
                ValueUpdater = RealValueItemUpdater;
            }

            Guid = new GuidHelper().ToString();

            Subscribers = new List<string>();
            SubscribersInUse = false;

            // Incremented atomically, so items created concurrently each count once.
            Interlocked.Increment(ref _nOfValueItemsCreated);
        }

        protected bool IsConnected
        {
            get
            {
                // A missing proxy or channel counts as disconnected rather than throwing.
                if (CommChannelProxy == null || CommChannelProxy.CommChannel == null)
                {
                    return false;
                }

                return CommChannelProxy.CommChannel.IsConnected();
            }
        }

        public string Guid { get; private set; }

        public string SubBoardName { get; protected set; }
        protected SubBoardController SubBoardController { get; set; }

        public CommChannelProxy CommChannelProxy { get; protected set; }

        public IDeviceCommunication CommChannel
        {
            get { return CommChannelProxy?.CommChannel; }
        }

        protected ReaderWriterLockSlim LockObject { get; }
        protected IValueUpdater ValueUpdater { get; }

        public IRequestData RequestData { get; set; }

        public int WriteAnswerTimeout
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        return _writeAnswerTimeout;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:WAT:get 0x{RequestData.Index:X4}|0x{RequestData.SubIndex:X2}: {e}");

                    return _writeAnswerTimeout;
                }
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _writeAnswerTimeout = value;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:WAT:set 0x{RequestData.Index:X4}|0x{RequestData.SubIndex:X2}: {e}");
                }
            }
        }
        #endregion // constructors, Guid

        #region misc
        /// <summary>
        /// returns the number of created Items for this class
        /// </summary>
        public int NumberOfValueItemsCreated
        {
            // Every construction increments a static counter shared by all items.
            get
            {
                // Volatile.Read returns the latest value written by Interlocked.Increment on any
                // thread.
                return Volatile.Read(ref _nOfValueItemsCreated);
            }
        }
        #endregion //misc

        #region io
        /// <summary>
        /// flag that state that we have a value that has to be send to the 'IO'
        /// </summary> 
        public bool NewValueToWrite
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        // Set by the value setters in derived items and cleared by their Update
                        // once the write has been attempted.
                        return _newValueToWrite;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:NVTW:get 0x{RequestData.Index:X4}|0x{RequestData.SubIndex:X2}: {e}");

                    return _newValueToWrite;
                }
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _newValueToWrite = value;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    Logger.LogWarning($"IoV:NVTW:set 0x{RequestData.Index:X4}|0x{RequestData.SubIndex:X2}: {e}");
                }
            }
        }

        /// <summary>
        /// returns the update rate of the item
        /// </summary> 
        public virtual IoItemUpdateFrequencyT UpdateRate { get; set; }

        #endregion //io

        #region General

        public object RealValue { get; protected set; }

        /// <summary>
        /// Sets the flag, that the item is always updated.
        /// </summary>
        /// <param name="doAlwaysUpdate">new value for flag</param>
        public void SetAlwaysUpdateFlag(bool doAlwaysUpdate)
        {
            // The flag is written and read without LockObject.
            AlwaysUpdateFlag = doAlwaysUpdate;
        }

        /// <summary>
        /// Returns the flag, that the item is always updated
        /// </summary>
        /// <returns>Flag</returns>
        public bool GetAlwaysUpdateFlag()
        {
            return AlwaysUpdateFlag;
        }

        /// <summary>
        /// Does nothing here; IoValueItemBase overrides it to leave its updater list.
        /// </summary>
        internal virtual void UnregisterItemForFrequency()
        {
        }
        #endregion //General

        #region subscribers

        public bool SubscribersInUse { get; set; }

        public bool UpdateAllowed
        {
            get
            {
                // Without subscriber tracking, updates are always allowed. With it, at least one
                // subscriber is needed: after adding one name and removing it again, UpdateAllowed
                // is false.
                if (SubscribersInUse == false)
                {
                    return true;
                }
                else
                {
                    return (Subscribers !=null && Subscribers.Count > 0);
                }
            }
        }

        private List<string> Subscribers { get; }

        public void AddOrRemoveSubscriber(bool add, string subscriberName)
        {
            try
            {
                if (add)
                {
                    // A name is stored once; adding it again, or removing a name that is absent,
                    // changes nothing.
                    if (false == Subscribers.Contains(subscriberName))
                    {
                        Subscribers.Add(subscriberName);
                    }
                }
                else
                {
                    if (Subscribers.Contains(subscriberName))
                    {
                        Subscribers.Remove(subscriberName);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged with the arguments and the exception message, not rethrown.
                var sb = new StringBuilder();
                sb.AppendLine($"Error by RealValueSettings.AddOrRemoveSubscriber(add={add}, subscriberName={subscriberName} )");
                sb.AppendLine("      ");
                sb.Append(e.Message);

                Logger.LogError(sb.ToString());
            }
        }
        #endregion
    }
}
