using Ch.Ixmeto.Common.Utilities;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Represents a value item that can notify property changes and value item changes.
    /// </summary>
    public abstract class ValueItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Logger instance for logging messages.
        /// </summary>
        protected readonly Logging.ILogging Logger = CommonDeviceControlAssemblyLogging.Instance.AssemblyLogger;

        /// <summary>
        /// The lock object for synchronization.
        /// </summary>
        protected readonly ReaderWriterLockSlim LockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// The handler for value item changed events.
        /// </summary>
        private ValueItemChangedHandler _itemChangedHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueItem"/> class.
        /// </summary>
        protected ValueItem()
        {
            // Stays 0 until a derived class assigns a key.
            ValueItemKey = 0;
            RealValueItem = null;
            Guid = new GuidHelper().ToString();
        }

        /// <summary>
        /// Occurs when the value item is changed.
        /// </summary>
        public event ValueItemChangedHandler ValueItemChangedEvent
        {
            add
            {
                this._itemChangedHandler += value;
            }
            remove
            {
                if (this._itemChangedHandler != null)
                {
                    this._itemChangedHandler -= value;
                }
            }
        }

        /// <summary>
        /// Gets the number of registered events for the value item changed event.
        /// </summary>
        /// <returns>The number of registered events.</returns>
        public int ValueItemChangedEventNrOfRegisteredEvent()
        {
            if (this._itemChangedHandler == null)
            {
                return 0;
            }
            // Counts every subscription, including the same handler added more than once.
            return this._itemChangedHandler.GetInvocationList().Length;
        }

        /// <summary>
        /// Gets the unique identifier (GUID) for the value item.
        /// </summary>
        public string Guid { get; private set; }

        /// <summary>
        /// Gets the key of the value item.
        /// </summary>
        public int ValueItemKey { get; protected set; }

        /// <summary>
        /// Generates a unique value item key based on the specified parameters.
        /// </summary>
        /// <param name="callerId">The caller ID.</param>
        /// <param name="index">The index.</param>
        /// <param name="subIndex">The sub-index.</param>
        /// <returns>The generated value item key.</returns>
        public static int GenerateValueItemKey(byte callerId, ushort index, byte subIndex)
        {
            // The three fields do not overlap: callerId fills bits 24–31, index bits 8–23 and
            // subIndex bits 0–7. For example, callerId 0x01, index 0x2000 and subIndex 0x03 give
            // 0x01200003. A callerId of 0x80 or above sets the sign bit, so the key comes out
            // negative.
            return (callerId << 24) + (index << 8) + subIndex;
        }

        /// <summary>
        /// Generates a unique value item key based on the specified request data and caller ID.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <param name="callerId">The caller ID.</param>
        /// <returns>The generated value item key.</returns>
        public static ulong GenerateValueItemKey(IRequestData requestData, byte callerId)
        {
            try
            {
                byte[] index = BitConverter.GetBytes(requestData.Index);
                byte[] deviceType = BitConverter.GetBytes(requestData.DeviceType);
                // Byte order: caller, sub-board, device, sub-index, then two bytes each of index
                // and device type. BitConverter follows machine endianness, so on little-endian
                // hardware callerId becomes the lowest byte of the key.
                byte[] bytes = new byte[] { callerId, requestData.TargetId.SubBoardId, requestData.TargetId.DeviceId, requestData.SubIndex, index[0], index[1], deviceType[0], deviceType[1] };
                return BitConverter.ToUInt64(bytes, 0);
            }
            catch
            { }
            // Any exception while building the key, such as a null requestData, is swallowed and
            // gives 0.
            return 0;
        }

        /// <summary>
        /// Gets the real value item.
        /// </summary>
        public IRealValueItemBase RealValueItem { get; protected set; }

        /// <summary>
        /// This and the members below forward to RealValueItem. It is null from the constructor
        /// until a derived class assigns it, so calling them earlier throws NullReferenceException.
        /// </summary>
        public void AddSubscriber(string subscriberName)
        {
            RealValueItem.AddOrRemoveSubscriber(true, subscriberName);
        }

        public void RemoveSubscriber(string subscriberName)
        {
            RealValueItem.AddOrRemoveSubscriber(false, subscriberName);
        }

        public bool UpdateAllowed
        {
            get
            {
                return RealValueItem.UpdateAllowed;
            }
        }

        public bool SubscribersInUse
        {
            get
            {
                return RealValueItem.SubscribersInUse;
            }
            set
            {
                RealValueItem.SubscribersInUse = value;
            }
        }

        public bool ReadAfterWrite
        {
            get
            {
                return RealValueItem.ReadAfterWrite;
            }
            set
            {
                RealValueItem.ReadAfterWrite = value;
            }
        }

        /// <summary>
        /// Updates the value item.
        /// </summary>
        public abstract void Update();
        public event PropertyChangedEventHandler PropertyChanged;

        public IoItemUpdateFrequencyT UpdateRate
        {
            get
            {
                return RealValueItem.UpdateRate;
            }
            set
            {
                RealValueItem.UpdateRate = value;
            }
        }

        /// <summary>
        /// Gets the communication result.
        /// </summary>
        public abstract CommResultT Result { get; }

        /// <summary>
        /// Notifies the property changed event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Unlike ValueItemChangedEvent, this event runs synchronously on the calling thread.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Notifies the value item changed handler.
        /// </summary>
        protected void NotifyValueItemChanged()
        {
            if (_itemChangedHandler != null)
            {
                try
                {
                    // Each subscriber gets its own thread-pool work item, so one slow or throwing
                    // handler does not delay the others. Handlers run after this method returns,
                    // in no guaranteed order. Exceptions inside them are not caught by the catch
                    // below.
                    foreach (Delegate del in _itemChangedHandler.GetInvocationList())
                    {
                        var handler = del as ValueItemChangedHandler;
                        if (handler != null)
                        {
                            // The arguments name the receiving handler and the item address, both
                            // in hex. Index 0x2000 with sub-index 3 gives "ValueItem_0x2000/0x03".
                            ValueItemChangedEventArgs args = new ValueItemChangedEventArgs(
                                $"{handler.Target?.GetType() ?? handler.Method.DeclaringType}.{handler.Method.Name}",
                                $"ValueItem_0x{RealValueItem.Index:X4}/0x{RealValueItem.SubIndex:X2}");

                            ThreadPool.QueueUserWorkItem(s =>
                            {
                                // A handler failing on the pool thread would end the process.
                                try { handler(this, args); }
                                catch (Exception ex) { Logger.LogError("NotifyValueItemChanged() the eventhandler for (" + this.ValueItemKey + ") failed. " + ex); }
                            });
                            Logger.LogInfo($"NotifyValueItemChanged()- kick handler {handler.Target?.GetType() ?? handler.Method.DeclaringType}.{handler.Method.Name} for ValueItem{RealValueItem.Index:X}/{RealValueItem.SubIndex:X})");
                        }
                    }
                }
                catch (Exception ex)
                { Logger.LogError("NotifyValueItemChanged() Could not start notify the eventhalder for (" + this.ValueItemKey + "). " + ex); }
            }
        }

        /// <summary>
        /// Updates value item manager value items without firing ValueItemChangedEvent for the specified handler.
        /// </summary>
        /// <param name="valueItemChangedHandler">The value item changed handler.</param>
        public void UpdateWithoutChangeNotification(ValueItemChangedHandler valueItemChangedHandler)
        {
            // Delegate equality compares target and method, so a newly created delegate for the
            // same method still matches. Only notifications queued while Update runs are skipped.
            // The handler is added back at the end of the invocation order.
            bool registered = (this._itemChangedHandler != null && this._itemChangedHandler.GetInvocationList().Any(handler => handler.Equals(valueItemChangedHandler)));
            if (registered)
            {
                this.ValueItemChangedEvent -= valueItemChangedHandler;
            }

            this.Update();

            if (registered)
            {
                this.ValueItemChangedEvent += valueItemChangedHandler;
            }
        }

        /// <summary>
        /// Releases the event.
        /// </summary>
        public delegate void ReleaseDelegate(ValueItem valueItem);

        public event ReleaseDelegate OnRelease;

        /// <summary>
        /// Represents the method that will handle the value item changed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        public delegate void ValueItemChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Called when the value item is changed.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        protected abstract void OnRealValueItemChangedHandler(IRequestData requestData);

        /// <summary>
        /// Gets the index of the value item.
        /// </summary>
        /// <returns>The index of the value item.</returns>
        public UInt16 GetIndex()
        {
            return RealValueItem.Index;
        }

        /// <summary>
        /// Gets the subindex of the value item.
        /// </summary>
        /// <returns>The subindex of the value item.</returns>
        public byte GetSubIndex()
        {
            return RealValueItem.SubIndex;
        }

        /// <summary>
        /// Notifies the OnRelease event.
        /// </summary>
        public void NotifyOnRelease()
        {
            // Listeners run synchronously, and nothing happens when none are attached.
            OnRelease?.Invoke(this);
        }

        /// <summary>
        /// Releases all events.
        /// </summary>
        public virtual void ReleaseEvents()
        {
            try
            {
                if (this._itemChangedHandler != null)
                {
                    // GetInvocationList returns a snapshot, so removing from the field during the
                    // loop is allowed. After the loop the handler field is null.
                    foreach (Delegate del in this._itemChangedHandler.GetInvocationList())
                    {
                        var handler = del as ValueItemChangedHandler;
                        this._itemChangedHandler -= handler;
                    }
                }
            }
            catch (Exception)
            { }
        }
    }
}
