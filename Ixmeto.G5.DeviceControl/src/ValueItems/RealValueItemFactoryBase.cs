/*
 * Hands out value items for device requests: each Get method finds or creates one shared real
 * value item per channel proxy, request key and item type, then wraps it in a new typed value
 * item. The constructor registers three sinks over two proxies, so Hardware and AsyncReadWrite
 * share cache entries. A Get returns null while the sink's proxy has no CommChannel.
 * UnsubscribeValueItem and Release switch cached items to manual updating and drop them under the
 * same lock; Release also passes a null link for every sink. RealValueItemFactory is one lazily
 * built instance over the process-wide updaters.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    /// <summary>
    /// Creates the real value items (one per request, width and channel) and a value item over
    /// each on every call. Hardware and AsyncReadWrite share one channel: the asynchronous items are
    /// those the updater refreshes on that same link.
    /// </summary>
    public class RealValueItemFactoryBase : IRealValueItemFactory
    {
        /// <summary>
        /// Guards _realValueItems, so that the lookup-then-add in GetRealValueItem, the removals in
        /// UnsubscribeValueItem and the clearing in Release do not interleave.
        /// </summary>
        private readonly object _lock = new object();
        private readonly IoValueUpdaterBase _ioValueUpdater;
        private readonly RealValueItemUpdaterBase _realValueItemUpdater;
        private readonly DeviceCommChannelPerTarget _channels = new DeviceCommChannelPerTarget();
        /// <summary>
        /// The key is (proxy, request key, concrete real item type): a 16-bit and a 32-bit item for
        /// the same request are separate entries, while a request asked on Hardware and on
        /// AsyncReadWrite lands on one entry because both sinks hold the same proxy.
        /// </summary>
        private readonly Dictionary<(CommChannelProxy, ulong, Type), IRealValueItemBase> _realValueItems = new Dictionary<(CommChannelProxy, ulong, Type), IRealValueItemBase>();

        public RealValueItemFactoryBase(IoValueUpdaterBase ioValueUpdater, RealValueItemUpdaterBase realValueItemUpdater)
        {
            _ioValueUpdater = ioValueUpdater ?? throw new ArgumentNullException(nameof(ioValueUpdater));
            _realValueItemUpdater = realValueItemUpdater ?? throw new ArgumentNullException(nameof(realValueItemUpdater));
            // The property starts as the same updater object, but new items receive
            // _realValueItemUpdater, so assigning ValueItemUpdater later does not change what they
            // get.
            ValueItemUpdater = realValueItemUpdater;
            var hardware = new CommChannelProxy();
            _channels.AddCommChannelProxy(DeviceIoSink.Hardware, hardware);
            // Same proxy object as Hardware. Example: Get16BitValueItem(r, Hardware) followed by
            // Get16BitValueItem(r, AsyncReadWrite) builds the key (hardware, r.Key(),
            // RealValueItem16Bit) twice, finds the first item and returns a second wrapper over
            // it.
            _channels.AddCommChannelProxy(DeviceIoSink.AsyncReadWrite, hardware);
            // HardwareAutonomous has its own proxy, so its items and link stay apart from the
            // other two sinks.
            _channels.AddCommChannelProxy(DeviceIoSink.HardwareAutonomous, new CommChannelProxy());
        }

        public RealValueUpdater ValueItemUpdater { get; set; }

        public ValueItem Get16BitValueItem(IRequestData requestData, DeviceIoSink target)
        {
            // The cast matches the stored item because the key includes
            // typeof(RealValueItem16Bit); a null result stays null.
            var real = (IUpdateValue16Bit)GetRealValueItem(requestData, target, (name, proxy) => new RealValueItem16Bit(requestData, name, proxy, null, _ioValueUpdater, _realValueItemUpdater));
            // A new wrapper on each call; only the real item underneath is shared.
            return real == null ? null : new ValueItem16Bit(real);
        }

        public ValueItem Get32BitValueItem(IRequestData requestData, DeviceIoSink target)
        {
            var real = (IUpdateValue32Bit)GetRealValueItem(requestData, target, (name, proxy) => new RealValueItem32Bit(requestData, name, proxy, null, _ioValueUpdater, _realValueItemUpdater));
            return real == null ? null : new ValueItem32Bit(real);
        }

        public ValueItem Get64BitValueItem(IRequestData requestData, DeviceIoSink target)
        {
            var real = (IUpdateValue64Bit)GetRealValueItem(requestData, target, (name, proxy) => new RealValueItem64Bit(requestData, name, proxy, null, _ioValueUpdater, _realValueItemUpdater));
            return real == null ? null : new ValueItem64Bit(real);
        }

        public ValueItem GetBlockValueItem(IRequestData requestData, DeviceIoSink target)
        {
            var real = (IUpdateValueBlock)GetRealValueItem(requestData, target, (name, proxy) => new RealValueItemBlock(requestData, name, proxy, null, _ioValueUpdater, _realValueItemUpdater));
            return real == null ? null : new ValueItemBlock(real);
        }

        public ValueItem GetStringValueItem(IRequestData requestData, DeviceIoSink target)
        {
            var real = (IUpdateValueString)GetRealValueItem(requestData, target, (name, proxy) => new RealValueItemString(requestData, name, proxy, null, _ioValueUpdater, _realValueItemUpdater));
            return real == null ? null : new ValueItemString(real);
        }

        /// <summary>
        /// Takes the request's real value items out of automatic updating and forgets them.
        /// </summary>
        public bool UnsubscribeValueItem(IRequestData requestData, DeviceIoSink target)
        {
            CommChannelProxy proxy = _channels.GetCommChannelProxy(target);
            bool found = false;
            lock (_lock)
            {
                // Loops over a copy, since removing from a Dictionary while enumerating it throws
                // InvalidOperationException.
                foreach (var entry in new List<KeyValuePair<(CommChannelProxy, ulong, Type), IRealValueItemBase>>(_realValueItems))
                {
                    // Compares proxy and request key but not the item type, so every width created
                    // for this request on this channel is removed.
                    if (entry.Key.Item1 == proxy && entry.Key.Item2 == requestData.Key())
                    {
                        entry.Value.UpdateRate = IoItemUpdateFrequencyT.EManual;
                        _realValueItems.Remove(entry.Key);
                        found = true;
                    }
                }
            }

            // False when nothing matched, which includes a sink without a proxy, because no cache
            // key holds a null proxy.
            return found;
        }

        public void SetDeviceCommChannelForTarget(IDeviceCommunication commChannel, DeviceIoSink target)
        {
            _channels.SetDeviceCommunication(target, commChannel);
        }

        /// <summary>
        /// Stops automatic updating of every real value item, forgets them and drops the channels.
        /// </summary>
        public void Release()
        {
            lock (_lock)
            {
                foreach (IRealValueItemBase realValueItem in _realValueItems.Values)
                {
                    realValueItem.UpdateRate = IoItemUpdateFrequencyT.EManual;
                }

                // Emptied before the links go, so a later Get builds new items instead of
                // returning the released ones.
                _realValueItems.Clear();
                foreach (DeviceIoSink sink in Enum.GetValues<DeviceIoSink>())
                {
                    _channels.SetDeviceCommunication(sink, null);
                }
            }
        }

        /// <summary>
        /// Null while the sink has no channel: real value items need the link's talk version.
        /// </summary>
        private IRealValueItemBase GetRealValueItem<TReal>(IRequestData requestData, DeviceIoSink target, Func<string, CommChannelProxy, TReal> create) where TReal : IRealValueItemBase
        {
            CommChannelProxy proxy = _channels.GetCommChannelProxy(target);
            // Nothing is cached on this path, and the Get methods turn the null into a null value
            // item.
            if (requestData == null || proxy?.CommChannel == null)
            {
                return null;
            }

            lock (_lock)
            {
                var key = (proxy, requestData.Key(), typeof(TReal));
                // Lookup and add happen under one lock, so two callers asking for the same key at
                // once get the same item.
                if (!_realValueItems.TryGetValue(key, out IRealValueItemBase realValueItem))
                {
                    string subBoardName = IndexRangeDefinition.Instance.GetSubBoardName(requestData.Index);
                    realValueItem = create(subBoardName, proxy);
                    _realValueItems.Add(key, realValueItem);
                }

                return realValueItem;
            }
        }
    }

    /// <summary>
    /// The process-wide real value item factory, over the process-wide updaters.
    /// </summary>
    public class RealValueItemFactory : RealValueItemFactoryBase
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the private constructor once, on the
        /// first read of Instance.
        /// </summary>
        private static readonly Lazy<RealValueItemFactory> LazyInstance = new Lazy<RealValueItemFactory>(() => new RealValueItemFactory());

        private RealValueItemFactory()
            : base(IoValueUpdater.Instance(), RealValueItemUpdater.Instance)
        {
        }

        public static RealValueItemFactory Instance => LazyInstance.Value;
    }
}
