/*
 * Two caches guarded by one lock: a per-sink cache keyed by width and target, and a user-defined
 * cache keyed by width alone on the hardware sink. Inside each bucket, entries are keyed by the
 * value item key built from request and caller id. A miss asks the real factory, and only a
 * non-null result is stored. Release empties the user-defined cache and unsubscribes a real item
 * only when the per-sink cache holds no item with that same real item. ValueItemFactory and
 * ValueItemHelper are lazily built process-wide instances, and the helper wraps the factory.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    /// <summary>
    /// Hands out value items per caller: the same caller asking again for the same request, width
    /// and sink gets the same instance. The type argument fixes the width: (s)byte and (u)short give
    /// a 16-bit item, (u)int and float a 32-bit item, (u)long and double a 64-bit item, string a
    /// string item and any array a block item; other types give null. A miss asks the real value
    /// item factory.
    /// </summary>
    public class ValueItemFactoryBase
    {
        /// <summary>
        /// Picks both the cache bucket and the real factory method to call; GetWidth yields only
        /// these five values.
        /// </summary>
        private enum Width { Bit16, Bit32, Bit64, String, Block }

        private readonly object _lock = new object();
        /// <summary>
        /// Outer key is width plus sink; inner key comes from ValueItem.GenerateValueItemKey, so
        /// each caller gets its own entry per request.
        /// </summary>
        private readonly Dictionary<(Width, DeviceIoSink), ValueItemsDict> _valueItems = new Dictionary<(Width, DeviceIoSink), ValueItemsDict>();
        /// <summary>
        /// No sink in the key, because user-defined items are always created on
        /// DeviceIoSink.Hardware.
        /// </summary>
        private readonly Dictionary<Width, ValueItemsDict> _userDefinedValueItems = new Dictionary<Width, ValueItemsDict>();
        /// <summary>
        /// Remembers each user-defined item's request so Release can unsubscribe it later; a repeat
        /// request overwrites the entry.
        /// </summary>
        private readonly Dictionary<ValueItem, IRequestData> _userDefinedRequests = new Dictionary<ValueItem, IRequestData>();

        public ValueItemFactoryBase(IRealValueItemFactory realValueItemFactory)
        {
            // Rejecting null here lets every later method call the factory without checks.
            RealValueItemFactory = realValueItemFactory ?? throw new ArgumentNullException(nameof(realValueItemFactory));
        }

        protected IRealValueItemFactory RealValueItemFactory { get; }

        /// <summary>
        /// A verifyWrite with a value sets the item's ReadAfterWrite; null leaves it.
        /// </summary>
        public ValueItem GetValueItem<T>(byte callerId, IRequestData requestData, bool? verifyWrite, DeviceIoSink target)
        {
            Width? width = GetWidth(typeof(T));
            // Returns before locking, so no empty bucket is created. Example: GetValueItem<bool>
            // maps to TypeCode.Boolean, gets a null width and returns null.
            if (width == null || requestData == null)
            {
                return null;
            }

            lock (_lock)
            {
                // Buckets are created lazily on the first request for a width and sink pair.
                if (!_valueItems.TryGetValue((width.Value, target), out ValueItemsDict items))
                {
                    items = _valueItems[(width.Value, target)] = new ValueItemsDict();
                }

                ValueItem valueItem = GetOrCreate(items, callerId, requestData, width.Value, target);
                // This also runs on a cache hit, so the latest caller's verifyWrite overwrites the
                // flag on the shared item.
                if (valueItem != null && verifyWrite.HasValue)
                {
                    valueItem.ReadAfterWrite = verifyWrite.Value;
                }

                return valueItem;
            }
        }

        public ValueItem GetValueItem<T>(byte callerId, IRequestData requestData, DeviceIoSink target)
        {
            // Passing null leaves ReadAfterWrite as it is.
            return GetValueItem<T>(callerId, requestData, null, target);
        }

        /// <summary>
        /// Like GetValueItem on the hardware sink, but the item is kept until <see cref="Release"/>.
        /// </summary>
        public ValueItem GetUserDefinedValueItem<T>(byte callerId, IRequestData requestData, bool verifyWrite)
        {
            Width? width = GetWidth(typeof(T));
            if (width == null || requestData == null)
            {
                return null;
            }

            lock (_lock)
            {
                if (!_userDefinedValueItems.TryGetValue(width.Value, out ValueItemsDict items))
                {
                    items = _userDefinedValueItems[width.Value] = new ValueItemsDict();
                }

                // Uses a separate cache, so the same request through GetValueItem yields a
                // different cached entry.
                ValueItem valueItem = GetOrCreate(items, callerId, requestData, width.Value, DeviceIoSink.Hardware);
                if (valueItem != null)
                {
                    _userDefinedRequests[valueItem] = requestData;
                    // Unlike GetValueItem, the flag is always written, even on a cache hit.
                    valueItem.ReadAfterWrite = verifyWrite;
                }

                return valueItem;
            }
        }

        /// <summary>
        /// Releases every user-defined value item: its events, its listeners (OnRelease) and, when
        /// no other cached item shares it, its real value item.
        /// </summary>
        public void Release()
        {
            lock (_lock)
            {
                foreach (ValueItemsDict items in _userDefinedValueItems.Values)
                {
                    foreach (ValueItem valueItem in items.Values)
                    {
                        valueItem.ReleaseEvents();
                        valueItem.NotifyOnRelease();
                        // Looks only at the per-sink cache, comparing by reference.
                        if (!IsRealValueItemShared(valueItem.RealValueItem))
                        {
                            RealValueItemFactory.UnsubscribeValueItem(_userDefinedRequests[valueItem], DeviceIoSink.Hardware);
                        }
                    }

                    // The bucket stays in the dictionary but is emptied, so a later request
                    // creates fresh items.
                    items.Clear();
                }

                _userDefinedRequests.Clear();
            }
        }

        private ValueItem GetOrCreate(ValueItemsDict items, byte callerId, IRequestData requestData, Width width, DeviceIoSink target)
        {
            ulong key = ValueItem.GenerateValueItemKey(requestData, callerId);
            if (items.TryGetValue(key, out ValueItem valueItem))
            {
                return valueItem;
            }

            // Block is the default arm, and it is the only width that reaches it.
            valueItem = width switch
            {
                Width.Bit16 => RealValueItemFactory.Get16BitValueItem(requestData, target),
                Width.Bit32 => RealValueItemFactory.Get32BitValueItem(requestData, target),
                Width.Bit64 => RealValueItemFactory.Get64BitValueItem(requestData, target),
                Width.String => RealValueItemFactory.GetStringValueItem(requestData, target),
                _ => RealValueItemFactory.GetBlockValueItem(requestData, target),
            };
            // A null result is not cached, so the next call asks the real factory again.
            if (valueItem != null)
            {
                items.Add(key, valueItem);
            }

            return valueItem;
        }

        private bool IsRealValueItemShared(object realValueItem)
        {
            foreach (ValueItemsDict items in _valueItems.Values)
            {
                foreach (ValueItem valueItem in items.Values)
                {
                    if (ReferenceEquals(valueItem.RealValueItem, realValueItem))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static Width? GetWidth(Type type)
        {
            // Checked before the type code, because an array's TypeCode is Object and would fall
            // to the null default.
            if (type.IsArray)
            {
                return Width.Block;
            }

            // Example: float gives Bit32 and double gives Bit64. Char, Boolean, Decimal and
            // DateTime give null.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                    return Width.Bit16;
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Single:
                    return Width.Bit32;
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Double:
                    return Width.Bit64;
                case TypeCode.String:
                    return Width.String;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// The process-wide value item factory, over <see cref="RealValueItemFactory.Instance"/>.
    /// </summary>
    public class ValueItemFactory : ValueItemFactoryBase
    {
        /// <summary>
        /// Lazy with a factory delegate defaults to thread-safe execution and publication, so only
        /// one instance is ever built.
        /// </summary>
        private static readonly Lazy<ValueItemFactory> LazyInstance = new Lazy<ValueItemFactory>(() => new ValueItemFactory());

        /// <summary>
        /// The global:: path is needed because, inside this class, the plain name
        /// RealValueItemFactory would bind to the inherited property, not the type.
        /// </summary>
        private ValueItemFactory()
            : base(global::Ixmeto.G5.DeviceControl.ValueItems.RealValueItemFactory.Instance)
        {
        }

        public static ValueItemFactory Instance => LazyInstance.Value;
    }

    /// <summary>
    /// The process-wide value item helper, over <see cref="ValueItemFactory.Instance"/>.
    /// </summary>
    public class ValueItemHelper : ValueItemHelperBase
    {
        private static readonly Lazy<ValueItemHelper> LazyInstance = new Lazy<ValueItemHelper>(() => new ValueItemHelper());

        /// <summary>
        /// Building the helper also forces creation of the factory singleton.
        /// </summary>
        private ValueItemHelper()
            : base(ValueItemFactory.Instance)
        {
        }

        public static ValueItemHelper Instance => LazyInstance.Value;
    }
}
