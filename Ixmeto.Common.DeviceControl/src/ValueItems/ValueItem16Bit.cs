namespace Ixmeto.Common.DeviceControl.ValueItems
{
	using System;
    using System.Threading;
	using Ch.Ixmeto.Common.Syncronisation;
	using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
	using Ixmeto.Common.DeviceAccess.Communication;
	using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
    /// <summary>
    /// 
    /// </summary>
    public class ValueItem16Bit : ValueItem
	{
		#region constructor

		/// <summary>
		/// This is the same object as RealValueItem. Typed access here avoids casting the base
		/// reference.
		/// </summary>
		private readonly IUpdateValue16Bit _realValue;
        /// <summary>
        /// Constructor for internal use. Will create the valueItem and connect it with an existing UpdateValue16Bit.
        /// </summary>
        /// <param name="callerId">The id which uniquely identifies the caller.</param>
        /// <param name="index">The index to get the valueItem from.</param>
        /// <param name="subIndex">The subIndex to get the valueItem from.</param>
        /// <param name="realValue">The realValue.</param>
        public ValueItem16Bit(byte callerId, UInt16 index, byte subIndex, IUpdateValue16Bit realValue)
		{
			// Only this constructor sets a ValueItemKey. The realValue-only constructor leaves it
			// at its default.
			ValueItemKey = GenerateValueItemKey(callerId, index, subIndex);

			_realValue = realValue;
			// The subscription keeps this item reachable from the real value until ReleaseEvents
			// removes it.
			_realValue.OnRealValueItemChangedEvent += OnRealValueItemChangedHandler;

            RealValueItem = _realValue;
		}
        /// <summary>
        /// Constructor for internal use. Will create the valueItem and connect it with an existing UpdateValue16Bit.
        /// </summary>
        /// <param name="realValue">The realValue.</param>
        public ValueItem16Bit(IUpdateValue16Bit realValue)
		{
			_realValue = realValue;
			_realValue.OnRealValueItemChangedEvent += OnRealValueItemChangedHandler;

            RealValueItem = _realValue;
		}
		#endregion 

		#region public
		/// <summary>
		/// The unsigned value of the base requestValueType.
		/// </summary>
		/// <remarks>
		/// This will only change the value in memory.
		/// </remarks>
        public ushort UnsignedValue
		{
			get
			{ 
				try
					{ 
						using (new ReadGuard(LockObject))
						{
							return _realValue.UnsignedValue;
						}
					}
					catch (SynchronizationLockException ex)
					{
                        // On a lock timeout the getter still returns the value, read without the
                        // lock. A setter that times out only logs, so the write is dropped.
                        Logger.LogWarning($"VI16:UR:get: {ex}");
                        return _realValue.UnsignedValue;
                    }
			}
			set
			{
				try
				{
					using (new WriteGuard(LockObject))
					{
						_realValue.UnsignedValue = value;
					}
				}
				catch (SynchronizationLockException ex)
				{
                    Logger.LogWarning($"VI16:UR:set: {ex}");
                }
			}
		}

		/// <summary>
		/// The signed value of the base requestValueType.
		/// </summary>
		/// <remarks>
		/// This will only change the value in memory.
		/// </remarks>
        public Int16 SignedValue
		{
			get
			{
				try
				{
					using (new ReadGuard(LockObject))
					{
						return _realValue.SignedValue;
					}
				}
				catch (SynchronizationLockException ex)
				{
                    Logger.LogWarning($"VI16:SV:get: {ex}");
                    return _realValue.SignedValue;
                }
			}
			set
			{
				try
				{
					using (new WriteGuard(LockObject))
					{
						_realValue.SignedValue = value;
					}
				}
				catch (SynchronizationLockException ex)
				{
                    Logger.LogWarning($"VI16:SV:set: {ex}");
                }
			}
		}

		/// <summary>
		/// The Result of the valueItem.
		/// </summary>
		public override CommResultT Result
		{
		    get { return _realValue.Result; }
		}
	    #endregion

		#region overrides of Object
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// The string reads the value properties, so each call takes the read lock once per
			// property.
			string retValue = string.Format("{5}--Value(0x{0}/0x{1})--{5}  SignedValue: {2}{5}  UnsignedValue: {3}{5}  Result: {4}{5}------------------{5}",
					_realValue.Index.ToString("X"),
					_realValue.SubIndex.ToString("X"),
					SignedValue,
					UnsignedValue,
					Result,
					Environment.NewLine);
			return retValue;
		}

		#endregion

		#region GetSetFlags

        /// <summary>
        /// Changes the always update flag on the destination. 
        /// </summary>
        /// <param name="doAlwaysUpdate">
        /// True: The destination will be always updated even if the processid does not fit.
        /// False: The VI will only update the destination if the destination is owned by this.
        /// </param>
        public void SetAlwaysUpdateFlag(bool doAlwaysUpdate)
		{
			_realValue.SetAlwaysUpdateFlag(doAlwaysUpdate);
		}

		/// <summary>
		/// Gets the always update flag.
		/// </summary>
		/// <returns>The status of the always update flag.</returns>
		public bool GetAlwaysUpdateFlag()
		{
			return _realValue.GetAlwaysUpdateFlag();
		}

		/// <summary>
		/// Updates this instance.
		/// </summary>
		public override void Update()
		{
			_realValue.Update();
		}

		/// <summary>
		/// Gets the communication channel proxy.
		/// </summary>
		/// <returns></returns>
		public CommChannelProxy GetCommunicationChannelProxy()
		{
			return _realValue.CommChannelProxy;
		}

		#endregion 
		#region Interface Implementation IValueItem

        /// <summary>
        ///  
        /// </summary>
        public override void ReleaseEvents()
        {
            // Release listeners are notified before the change handler is detached.
            NotifyOnRelease();
            if (_realValue != null)
            {
                _realValue.OnRealValueItemChangedEvent -= OnRealValueItemChangedHandler;
            }

            base.ReleaseEvents();
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="requestData"></param>
        protected override void OnRealValueItemChangedHandler(IRequestData requestData)
        {
            // One device change raises change notifications for every view of the same value,
            // because they all derive from a single stored number.
            NotifyPropertyChanged(nameof(SignedValue));
            NotifyPropertyChanged(nameof(UnsignedValue));
            NotifyPropertyChanged(nameof(BooleanValue));
            NotifyPropertyChanged(nameof(Result));
            NotifyValueItemChanged();
        }
        /// <summary>
        /// The boolean value of the int16 value.
        /// </summary>
        public bool BooleanValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        // Any non-zero raw value reads as true. Writing true always stores 1.
                        return (_realValue.UnsignedValue != 0);
                    }
                }
                catch (SynchronizationLockException ex)
                {
                    Logger.LogWarning($"VI16:BV:get: {ex}");
                    return (_realValue.UnsignedValue != 0);
                }
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _realValue.UnsignedValue = (value == true) ? (ushort)1 : (ushort)0;
                    }
                }
                catch (SynchronizationLockException ex)
                {
                    Logger.LogWarning($"VI16:BV:set: {ex}");
                }
            }
        }
    }
}
