namespace Ixmeto.Common.DeviceControl.ValueItems
{
	using System;
	using System.Threading;
	using Ch.Ixmeto.Common.Syncronisation;
    using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
	using Ixmeto.Common.DeviceAccess.Communication;
	using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
	/// <summary>
	/// A ValueItem for a 32Bit value
	/// </summary>
	public class ValueItem32Bit :ValueItem
	{
		#region constructor
		/// <summary>
		/// This is the same object as RealValueItem. Typed access here avoids casting the base
		/// reference.
		/// </summary>
		private readonly IUpdateValue32Bit _realValue;

        /// <summary>
        /// Produces ValueItem with all the Explicit<para/>
        /// The valueItem can be use as a linkers destination.
        /// </summary>
        ///<param name="callerId">The id which uniquely identifies a caller. In the create method it is checked if already a valueItem with this index/subindex with the given callerId exist.
        /// If so, the existing valueItem is returned. If not this constructor will be called.</param>
        /// <param name="index">The index.</param>
        /// <param name="subIndex">The subIndex.</param>
        /// <param name="realValue">The realValue.</param>
        public ValueItem32Bit(byte callerId, UInt16 index, byte subIndex, IUpdateValue32Bit realValue)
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
        /// Produces ValueItem with all the Explicit.<para/>
        /// The valueItem can be use as a linkers destination.
        /// </summary>
        /// <param name="realValue">The realValue.</param>
        public ValueItem32Bit(IUpdateValue32Bit realValue)
		{
			_realValue = realValue;
			_realValue.OnRealValueItemChangedEvent += OnRealValueItemChangedHandler;

            RealValueItem = _realValue;
        }
        #endregion

        /// <summary>
        /// This cycle time in ms until when the desitnation value must be updated!
        /// </summary>
        public int WriteAnswerTimeout
	    {
		    // Passed through to the real value without taking LockObject, unlike the value
		    // properties.
		    get { return RealValueItem.WriteAnswerTimeout;}
		    set { RealValueItem.WriteAnswerTimeout = value;}
	    }

		#region public

		/// <summary>
		/// The unsigned value of the base requestValueType.
		/// </summary>
		/// <remarks>
		/// This will only change the value in memory.
		/// </remarks>
		/// <value></value>
        public UInt32 UnsignedValue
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
                    // On a lock timeout the getter still returns the value, read without the lock.
                    // A setter that times out only logs, so the write is dropped.
                    Logger.LogWarning($"VI32:UV:get: {ex}");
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
                    Logger.LogWarning($"VI32:UV:set: {ex}");
                }
			}
		}

		/// <summary>
		/// The signed value of the base requestValueType.
		/// </summary>
		/// <remarks>
		/// This will only change the value in memory.
		/// </remarks>
		/// <value></value>
        public Int32 SignedValue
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
                    Logger.LogWarning($"VI32:SV:get: {ex}");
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
                    Logger.LogWarning($"VI32:SV:set: {ex}");
                }
			}
		}

        /// <summary>
        /// Signd floating point number of the data (using the <see cref="SignedValue"/>)
        /// Very useful when using a 32bit value as Int32 with decimals in ACS, applying the unit and displaying the formated output.
        /// </summary>
        public float FloatValue
        {
            get
            {
                try
                {
                    using (new ReadGuard(LockObject))
                    {
                        // A float view of the same 32-bit value. Writing it changes what
                        // SignedValue and UnsignedValue read.
                        return _realValue.FloatValue;
                    }
                }
                catch (SynchronizationLockException ex)
                {
                    Logger.LogWarning($"VI32:FV:get: {ex}");
                    return _realValue.FloatValue;
                }
            }
            set
            {
                try
                {
                    using (new WriteGuard(LockObject))
                    {
                        _realValue.FloatValue = value;
                    }
                }
                catch (SynchronizationLockException ex)
                {
                    Logger.LogWarning($"VI32:FV:set: {ex}");
                }
            }
        }

        /// <summary>
        /// The <see cref="CommResultT"/>.
        /// </summary>
        /// <value>The result.</value>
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
			string retValue = string.Format("{7}--Value(0x{0}/0x{1})--{7}  SignedValue: {2}{7}  FloatValue: {3}{7}  UnsignedValue: {4}{7}  Result: {5}{7}  WriteAnswerTimeout: {6}{7}------------------{7}",
					_realValue.Index.ToString("X"),
					_realValue.SubIndex.ToString("X"),
					SignedValue,
                    FloatValue,
					UnsignedValue,
					Result,
                    WriteAnswerTimeout,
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
            // One device change raises notifications for every view, because they all derive from
            // a single stored number.
            NotifyPropertyChanged(nameof(SignedValue));
            NotifyPropertyChanged(nameof(UnsignedValue));
            NotifyPropertyChanged(nameof(FloatValue));
            NotifyPropertyChanged(nameof(Result));
            NotifyValueItemChanged();
        }
    }
}
