namespace Ixmeto.Common.DeviceControl.ValueItems
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
    using System.Threading;
	using System.Threading.Tasks;
	using System.Timers;
	using Ch.Ixmeto.Common.Syncronisation;
	using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
	using Ixmeto.Common.DeviceAccess.Communication;
	using Ixmeto.Common.Logging;

    /// <summary>
    /// 
    /// </summary>
    public class RealValueUpdater : IRealValueUpdater
	{
        /// <summary>
        /// 
        /// </summary>
        private static readonly object SyncRoot = new object();
		#region constructor
        /// <summary>
        /// 
        /// </summary>
		public RealValueUpdater()
		{
            // Two frequencies, 0.5 Hz and 1 Hz, each get their own timer, lock and stop flag, all
            // keyed by the same frequency value. Any new frequency must be added to all three
            // dictionaries, or lookups by that key will throw.
            UpdateTimerDictionary updateTimers = new UpdateTimerDictionary();
            _disableLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            _skippedList = new List<ulong>(64);

            // create fixed Timers. The wait times can be set later on!
            var timerWaitTimeMs = new LockWaitTimeDictionary
                               {
                                    {IoItemUpdateFrequencyT.E0_5Hz, 2000},
                                    {IoItemUpdateFrequencyT.E1Hz, 1000},
                               };

            // The timer interval starts at the frequency's period, here 2000 ms for 0.5 Hz and
            // 1000 ms for 1 Hz.
            updateTimers.Add(IoItemUpdateFrequencyT.E0_5Hz, new System.Timers.Timer(timerWaitTimeMs[IoItemUpdateFrequencyT.E0_5Hz]));
            updateTimers.Add(IoItemUpdateFrequencyT.E1Hz, new System.Timers.Timer(timerWaitTimeMs[IoItemUpdateFrequencyT.E1Hz]));

            // With these periods the longest wait is 2000 ms and the sum is 3000 ms. The sum
            // bounds how long the enable or disable switch waits for its write lock.
            _maxWaitTimeForAll = 0;
            _longestWaitTime = 0;
            foreach (var waitTimes in timerWaitTimeMs)
            {
                if (waitTimes.Value > _longestWaitTime)
                {
                    _longestWaitTime = waitTimes.Value;
                }
                _maxWaitTimeForAll += waitTimes.Value;
            }
            TimerWaitTimeMs = timerWaitTimeMs;

            // AutoReset is off, so each timer fires once per Start. Any repeat must come from
            // restarting the timer, for example from a derived UpdateInterval.
            updateTimers[IoItemUpdateFrequencyT.E0_5Hz].AutoReset = false;
            updateTimers[IoItemUpdateFrequencyT.E1Hz].AutoReset = false;
            // Each timer has its own handler, so a tick tells UpdateInterval which frequency is
            // due without reading the sender.
            updateTimers[IoItemUpdateFrequencyT.E0_5Hz].Elapsed += Timer05HzOnElapsed;
            updateTimers[IoItemUpdateFrequencyT.E1Hz].Elapsed += Timer1HzOnElapsed;

            UpdateTimerList = updateTimers;

            var timerLocks = new TimerLockDictionary();

            timerLocks.Add(IoItemUpdateFrequencyT.E0_5Hz, new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion));
            timerLocks.Add(IoItemUpdateFrequencyT.E1Hz, new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion));

            TimerLockList = timerLocks;

			StopRequestDictionary stopRequests = new StopRequestDictionary();
			stopRequests.Add(IoItemUpdateFrequencyT.E0_5Hz, false);
			stopRequests.Add(IoItemUpdateFrequencyT.E1Hz, false);
			StopRequestList = stopRequests;
			
		}
		#endregion
        /// <summary>
        /// This field is initialised before the constructor body runs, so it can be used from the
        /// constructor.
        /// </summary>
        protected readonly ILogging Logger = CommonDeviceControlAssemblyLogging.Instance.AssemblyLogger;
        /// <summary>
        /// 
        /// </summary>
        protected StopRequestDictionary StopRequestList { get; }
        /// <summary>
        /// 
        /// </summary>
        protected UpdateTimerDictionary UpdateTimerList { get; }
        /// <summary>
        /// 
        /// </summary>
        protected LockWaitTimeDictionary TimerWaitTimeMs { get; }
        /// <summary>
        /// 
        /// </summary>
        protected TimerLockDictionary TimerLockList { get; }

        #region SkippedListMethods
        
        /// <summary>
        /// 
        /// </summary>
	    internal ReaderWriterLockSlim DisableLock => _disableLock;
        /// <summary>
        /// 
        /// </summary>
        private readonly int _maxWaitTimeForAll;
        /// <summary>
        /// 
        /// </summary>
        private readonly int _longestWaitTime;
        /// <summary>
        /// 
        /// </summary>
        private readonly ReaderWriterLockSlim _disableLock;
        /// <summary>
        /// 
        /// </summary>
        private bool _autoUpdateDisabled = true;
        /// <summary>
        /// 
        /// </summary>
        private readonly List<ulong> _skippedList;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
	    internal bool SkippedListContains(ulong item) => _skippedList.Contains(item);
        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
	    internal void SkippedListAdd(ulong item) => _skippedList.Add(item);

        #endregion
	    #region public
        /// <summary>
        /// 
        /// </summary>
		/// <returns>Returns true if the AutoUpdate is enabled.</returns>
		public bool IsAutoUpdateEnabled =>  !_autoUpdateDisabled;
        /// <summary>
        /// 
        /// </summary>
        public delegate void AutoUpdateDisabledChangedDelegate();
		/// <summary>
		/// 
		/// </summary>
		public event AutoUpdateDisabledChangedDelegate AutoUpdateDisabledChangedEvent;
		/// <summary>
		/// 
		/// </summary>
		public event RealValueItemUpdateErrorDelegate RealValueItemUpdateErrorEvent;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="updateFreq"></param>
        /// <returns></returns>
        internal bool IsStopRequested(IoItemUpdateFrequencyT updateFreq)
	    {
	        // This throws KeyNotFoundException for any frequency not added in the constructor,
	        // such as a manual rate.
	        return StopRequestList[updateFreq];
	    }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
	    public bool AutoUpdateDisabled
	    {
	        get { return _autoUpdateDisabled; }
	        set
	        {
	            // Toggles run under the disable lock, waiting at most the summed wait time. The
	            // flag is cleared before Start and set only after Stop, because both Start
	            // overloads do nothing while auto update is disabled.
	            using (new WriteGuard(_disableLock, _maxWaitTimeForAll))
	            {
                    // only do this, if the states are different 
                    // otherwise the visualisation might be confused
	                if (value != _autoUpdateDisabled)
	                {
	                    if (value)
	                    {
                            Logger.LogInfo("Disabled Auto Update");
                            // from NOT Disabled to Disabled + we want to disable it! 
	                        Stop();
	                        _autoUpdateDisabled = true;
	                    }
	                    else
	                    {
                            Logger.LogInfo("Enabled Auto Update");
                            // from Disabled to NOT Disabled + we want to enable it! 
	                        _autoUpdateDisabled = false;
                            // Start the thread
	                        Start();
	                    }
	                    // The handler is copied to a local before the null check, so an
	                    // unsubscribe on another thread cannot cause a null call. The event fires
	                    // only when the state actually changed, and it fires while the disable
	                    // lock is still held.
	                    var disableEvent = AutoUpdateDisabledChangedEvent;
	                    disableEvent?.Invoke();
	                } 
	            }
	        }
	    }

        #endregion
        #region protected

        /// <summary>
		/// This method starts the initial watch thread which activates all non zero thread timers.
		/// </summary>
		private void Start()
		{
		    try
		    {
				// when initialising, then first clear the skipped list, to not carry over old values!
                _skippedList.Clear();
                
			    // The public Start overload passes true for startImmediately, so the interval is
			    // left as it is. The comment below describes the effect of the timer's first tick
			    // rather than the argument value.
			    if (!AutoUpdateDisabled)
			    {
				    foreach (var item in UpdateTimerList)
				    {
                        // start the update, but not immediately! first wait for the first Elapsed event
					    Start((IoItemUpdateFrequencyT) item.Key, true);
				    }
			    }
				else
				{
                    Logger.LogInfo("Starting of AutoUpdate has been prohibited. Feature temp disabled");
                }
		    }
		    catch (SynchronizationLockException ex)
		    {
                // Catches lock timeouts from the per-frequency Start calls and rethrows them after
                // logging.
                Logger.LogError($"AcsIoValueUpdater: Could not start the updater (timeout exceeded). ErrorMsg:{ex.Message}");
                throw;
            }
		}
		/// <summary>
		/// This method calls the start method of the concrete timer.
		/// </summary>
		/// <param name="updateFrequency">The updateFrequency of the timer, which has to be started.</param>
        /// <param name="startImmediately">This flag indicates if the timer shall be started immediatelly, or wait for the first time period</param>
		protected void Start(IoItemUpdateFrequencyT updateFrequency, bool startImmediately = true)
		{
			if (!AutoUpdateDisabled)
			{
                if (startImmediately == false)
                {
                    UpdateTimerList[updateFrequency].Interval = TimerWaitTimeMs[updateFrequency];
                }
				StopRequestList[updateFrequency] = false;
				UpdateTimerList[updateFrequency].Start();

			}
			else
			{
                Logger.LogInfo("Starting of AutoUpdate has been prohibited. Feature temp disabled");
			}
		}
		/// <summary>
		/// 
		/// </summary>
		private void Stop()
		{
            try
            { 
                foreach (var item in UpdateTimerList)
				{
					Stop((IoItemUpdateFrequencyT) item.Key);
				}
            }
			catch (SynchronizationLockException ex)
			{
                // The log text says "start", but this path is taken when stopping.
                Logger.LogError($"AcsIoValueUpdater: Could not start the updater (timeout exceeded).ErrorMsg:{ex.Message}");
                throw;
			}
		}
		/// <summary>
        /// This method calls the stop method of the concrete timer.
		/// </summary>
		/// <param name="updateFrequency">The updateFrequency of the timer, which has to be stopped.</param>
		protected void Stop(IoItemUpdateFrequencyT updateFrequency)
		{
            // turning the elapsed event off
            UpdateTimerList[updateFrequency].Stop();

            // indicating the request to stop the processing of all values
			StopRequestList[updateFrequency] = true;
            // Stop the timer first and raise the stop flag, then take the frequency's write lock
            // for up to twice its period. This only succeeds once a running elapsed handler
            // releases its read or write hold, so Stop waits for an update in progress to finish.
            // On timeout it logs, sleeps one second and returns without throwing.
            try
            {
                // wait for the lock release -> means the elapsed processing has come to an end
                using (new WriteGuard(TimerLockList[updateFrequency], TimerWaitTimeMs[updateFrequency] * 2)) { }
            }
            catch (SynchronizationLockException ex)
            {
                Logger.LogError($"Hit the timeout {TimerWaitTimeMs[updateFrequency] * 2}ms while waiting for eventhandler for frequency {updateFrequency}. ErrorMsg:{ex.Message}");
                Thread.Sleep(1000);
            }

        }
		/// <summary>
		/// Determines if the given rate exists in the list.
		/// </summary>
		/// <param name="rate">The rate.</param>
		/// <returns></returns>
		protected bool HasAutoUpdateList(IoItemUpdateFrequencyT rate)
		{
			// A manual rate or an enum value of zero has no timer-driven update list. Every other
			// value counts as automatic, even one with no timer.
			if ((IoItemUpdateFrequencyT.EManual == rate) || (0 == (int) rate))
			{
				return false;
			}

		    return true;

		}

        /// <summary>
        /// 
        /// </summary>
        protected int LongestWaitTime => _longestWaitTime;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="updateFreq"></param>
        protected virtual void UpdateInterval(IoItemUpdateFrequencyT updateFreq)
        {
            // in dervived classes this method is used
        }

        /// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="elapsedEventArgs"></param>
		private void Timer05HzOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			UpdateInterval(IoItemUpdateFrequencyT.E0_5Hz);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="elapsedEventArgs"></param>
		private void Timer1HzOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			UpdateInterval(IoItemUpdateFrequencyT.E1Hz);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="cycleTime"></param>
        /// <param name="minUsedTimeLimit"></param>
        /// <returns></returns>
        protected double CalculateIntervalTimeLeft(DateTime dtStart, double cycleTime, int minUsedTimeLimit = 10)
        {
            // Returns the time left until the next cycle boundary measured from dtStart. For
            // example, with a cycle of 1000 ms and 2300 ms used, the factor is 2 and the result is
            // 3000 - 2300 = 700 ms. If 10 ms or less is left, a full cycle is returned instead, so
            // the timer is never set to fire almost at once. The static lock is shared by all
            // instances.
            lock (SyncRoot)
            {
                TimeSpan ts = DateTime.Now - dtStart;
                var usedTime = ts.TotalMilliseconds;

                var factor = Math.Floor(usedTime / cycleTime);
                var intervalTime = Math.Floor(cycleTime * (factor + 1) - usedTime);
                if (intervalTime <= minUsedTimeLimit)
                {
                    intervalTime = cycleTime;
                }
                return intervalTime;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="requestData"></param>
        protected void InvokeRealValueItemUpdateErrorEventAsync(IRequestData requestData, CommResultT result)
        {
            // Each subscriber runs on its own thread pool task, so a slow or throwing handler
            // cannot block the update cycle or the other subscribers. Exceptions inside these
            // tasks are not observed here.
            Delegate[] autoUpdateErrorList = RealValueItemUpdateErrorEvent?.GetInvocationList();
            if (autoUpdateErrorList != null)
            {
                #region changed because of FxCop
                foreach (Delegate autoUpdateError in autoUpdateErrorList)
                {
                    RealValueItemUpdateErrorDelegate autoUpdateErrorHandler = autoUpdateError as RealValueItemUpdateErrorDelegate;
                    if (autoUpdateErrorHandler != null)
                    {
                        System.Threading.Tasks.Task.Run(() => autoUpdateErrorHandler(requestData,result));
                    }
                }
                #endregion
            }
        }

		#endregion
        #region Interface Implementation IRealValueUpdater
        /// <summary>
        ///  
        /// </summary>
        public virtual void CleanUp()
        {
            Stop();
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual void Release()
        {
            CleanUp();
            // Stop before detaching and disposing, so no elapsed handler is still running when the
            // timers are disposed.
            UpdateTimerList[IoItemUpdateFrequencyT.E0_5Hz].Elapsed -= Timer05HzOnElapsed;
            UpdateTimerList[IoItemUpdateFrequencyT.E1Hz].Elapsed -= Timer1HzOnElapsed;

            UpdateTimerList[IoItemUpdateFrequencyT.E0_5Hz].Dispose();
            UpdateTimerList[IoItemUpdateFrequencyT.E1Hz].Dispose();
        }
   
        #endregion
    }
}
