/*
 * Exposes a string-type real value as a ValueItem and forwards its change notifications. Value is
 * read and written through the wrapped IUpdateValueString under this item's guards. When the
 * wrapped object raises its changed event, the handler raises PropertyChanged for Value and Result
 * and then the item-changed notification. ReleaseEvents detaches that handler again.
 */
using System;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class ValueItemString : ValueItem
    {
        private readonly IUpdateValueString _realValue;

        public ValueItemString(byte callerId, UInt16 index, byte subIndex, IUpdateValueString realValue)
        {
            // The key is built from caller id, index and sub-index; the second constructor leaves
            // ValueItemKey unset.
            ValueItemKey = GenerateValueItemKey(callerId, index, subIndex);
            _realValue = realValue;
			_realValue.OnRealValueItemChangedEvent += OnRealValueItemChangedHandler;
            RealValueItem = _realValue;
        }

        public ValueItemString(IUpdateValueString realValue)
        {
            _realValue = realValue;
			_realValue.OnRealValueItemChangedEvent += OnRealValueItemChangedHandler;
            RealValueItem = _realValue;
        }

        public string Value
        {

            get
            {
                try
                {
                    using(new ReadGuard(LockObject))
                    {
                        return _realValue.Value;
                    }
                }
                catch (SynchronizationLockException e)
                {
                    // After logging, the string is returned read without holding the guard.
                    Logger.LogWarning($"VI32:sV:get: {e}");
                    return _realValue.Value;
                }

            }
            set
            {
                try 
                {
                    using (new WriteGuard(LockObject))
                    {
                        _realValue.Value = value;
                    }
                }
                catch (SynchronizationLockException e)
                {
					// The lock failure is only logged; the caller gets no sign that the value may
					// not have been passed on.
					Logger.LogWarning($"VI32:sV:set: {e}");
                }
            }
        }

        public override CommResultT Result
        {
            // Read without taking this item's guard, unlike ValueItemBlock.Result.
            get { return _realValue.Result; }
        }

        /// <summary>
        /// Raised by the real value's changed event, so bindings refresh Value and Result before
        /// other listeners hear of the change.
        /// </summary>
        protected override void OnRealValueItemChangedHandler(IRequestData requestData)
        {
            NotifyPropertyChanged(nameof(Value)); 
            NotifyPropertyChanged(nameof(Result));
            NotifyValueItemChanged();
        }

        public override void Update()
        {
            _realValue.Update();
        }
       
        public override string ToString()
        {
            return _realValue.ToString();
        }

		/// <summary>
		/// Detaches the handler the constructors attached, then lets the base release its own
		/// events.
		/// </summary>
		public override void ReleaseEvents ()
		{
			NotifyOnRelease ();

			if (_realValue != null) {
				_realValue.OnRealValueItemChangedEvent -= OnRealValueItemChangedHandler;
			}

			base.ReleaseEvents ();
		}
    }
}
