using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Control class for a watchdog, providing appropriate start and stop methods.
    /// Includes the option to reset the watchdog timer periodically by extra thread.
    /// </summary>
    public class ConnectionWatchdogControl : IConnectionWatchdogControl
    {
        /// <summary>
        /// Default timeout for the parameterless Start; with the halving in DoWatchdogTimerReset
        /// this gives a reset every 500 ms.
        /// </summary>
        private const uint WatchdogTimeoutDefault = 1000u;
        private const System.Threading.ThreadPriority WatchdogThreadPriorityDefault = System.Threading.ThreadPriority.Normal;

        /// <summary>
        /// Guards Start, Stop, Synchronize and Reset so thread and token source are only replaced
        /// or torn down by one caller at a time.
        /// </summary>
        private readonly object _watchdogControlLock = new object();
        private readonly System.Threading.ThreadPriority _watchdogThreadPriority;
        private readonly IConnectionWatchdog _connectionWatchdog;

        /// <summary>
        /// Replaced on every successful StartControl; a live thread here makes further starts
        /// return false.
        /// </summary>
        private System.Threading.Thread _watchdogThread;
        private System.Threading.CancellationTokenSource _watchdogControlCancellationTokenSource;



        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionWatchdogControl"/> class.
        /// </summary>
        /// <param name="connectionWatchdog">The connection watchdog instance.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public ConnectionWatchdogControl(IConnectionWatchdog connectionWatchdog)
            : this(connectionWatchdog, WatchdogThreadPriorityDefault) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionWatchdogControl"/> class.
        /// </summary>
        /// <param name="connectionWatchdog">The connection watchdog instance.</param>
        /// <param name="watchdogThreadPriority">The watchdog thread priority.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public ConnectionWatchdogControl(IConnectionWatchdog connectionWatchdog, System.Threading.ThreadPriority watchdogThreadPriority)
        {
            _connectionWatchdog = connectionWatchdog ?? throw new System.ArgumentNullException(nameof(connectionWatchdog));
            _watchdogThreadPriority = watchdogThreadPriority;
        }


        #region IConnectionWatchdogControl

        /// <summary>
        /// Start the watchdog timer of the connection.
        /// Enables the watchdog timer and starts the watchdog thread.
        /// </summary>
        /// <returns><c>True</c> if successfully started, else <c>False</c>.</returns>
        public bool Start()
        {
            return Start(WatchdogTimeoutDefault);
        }

        /// <summary>
        /// Start the watchdog timer of the connection.
        /// Enables the watchdog timer and starts the watchdog thread.
        /// </summary>
        /// <param name="watchdogTimeout">
        /// The watchdog timeout. The timer inside the device is reset by <see cref="IConnectionWatchdog.Reset"/> by
        /// an extra thread in regular intervalls. The interval is determined by <paramref name="watchdogTimeout"/> / 2. (At least 1 milisecond.)
        /// </param>
        /// <returns><c>True</c> if successfully started, else <c>False</c>.</returns>
        public bool Start(uint watchdogTimeout)
        {
            lock (_watchdogControlLock)
            {
                // The start handler reprograms the device timer before the reset thread starts, so
                // the device never counts down with a stale timeout.
                return StartControl(watchdogTimeout, WatchdogControlStartHandler);
            }
        }

        /// <summary>
        /// Stop the watchdog timer of the connection.
        /// Disables the watchdog timer and stops the watchdog thread.
        /// </summary>
        public void Stop()
        {
            lock (_watchdogControlLock)
            {
                StopControl();
            }
        }

        /// <summary>
        /// Synchronizes this instance.
        /// Watchdog timer is started, if enabled.
        /// </summary>
        public void Synchronize()
        {
            lock (_watchdogControlLock)
            {
                // The timeout is read before the enabled check so the reset thread matches the
                // device's current setting; no start handler is passed, leaving the device
                // configuration untouched.
                var watchdogTimeout = _connectionWatchdog.GetTimeout();

                if (_connectionWatchdog.IsWatchdogEnabled())
                {
                    // The bool result is ignored: if a thread already runs, Synchronize does
                    // nothing.
                    StartControl(watchdogTimeout);
                }
            }
        }

        /// <summary>
        /// Reset the watchdog control.
        /// </summary>
        public void Reset()
        {
            lock (_watchdogControlLock)
            {
                // Only ends the reset thread; unlike Stop it does not disable the device watchdog,
                // so the device timer keeps running and can expire.
                TerminateWatchdogThread();
            }
        }

        #endregion

        #region Private Methods

        #region WatchdogControlStartHandler

        private delegate void WatchdogControlStartCallback(uint watchdogTimeout);
        private void WatchdogControlStartHandler(uint watchdogTimeout)
        {
            // initialize watchdog timer
            _connectionWatchdog.DisableWatchdog();
            // The timer is disabled while the timeout changes and enabled only afterwards, so the
            // new value is in place before counting restarts.
            _connectionWatchdog.SetTimeout(watchdogTimeout);
            _connectionWatchdog.EnableWatchdog();

        }

        #endregion

        #region Watchdog Control

        private bool StartControl(uint watchdogTimeout, WatchdogControlStartCallback startControlCallback = null)
        {
            // A second start while the thread runs is refused, keeping exactly one reset loop per
            // instance.
            if (_watchdogThread != null && _watchdogThread.IsAlive)
            {
                return false;
            }

            try
            {
                _watchdogControlCancellationTokenSource = new System.Threading.CancellationTokenSource();

                // The lambda reads the field when the thread runs, not when it is created, so the
                // token source must not be replaced or disposed before the thread has started.
                _watchdogThread = new System.Threading.Thread(
                    () => DoWatchdogTimerReset(watchdogTimeout, _watchdogControlCancellationTokenSource.Token)
                ) { Priority = _watchdogThreadPriority };


                // run watchdog start handler
                startControlCallback?.Invoke(watchdogTimeout);

                // start watchdog thread
                _watchdogThread.Start();
            }
            catch (System.ObjectDisposedException)
            {
                // do nothing.
                // if the thread was aborted due to an connection error, it is already disposed.
            }

            // Also returns true when ObjectDisposedException was swallowed, so true does not prove
            // the thread is running.
            return true;
        }

        private void StopControl()
        {
            // The device watchdog is disabled first, so stopping the reset loop afterwards cannot
            // let the device time out.
            _connectionWatchdog.DisableWatchdog();

            // stop watchdog thread
            TerminateWatchdogThread();
        }

        /// <summary>
        /// Terminates the watchdog thread.
        /// </summary>
        private void TerminateWatchdogThread()
        {
            // wait until watchdog thread terminates
            if (_watchdogThread != null && _watchdogThread.IsAlive)
            {
                try
                {
                    // A null or already-cancelled source means another stop is under way, so the
                    // method returns without joining.
                    if (_watchdogControlCancellationTokenSource == null || _watchdogControlCancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    _watchdogControlCancellationTokenSource.Cancel();
                }
                catch (System.ObjectDisposedException)
                {
                    // do nothing.
                    // if the thread was aborted due to an connection error, it is already disposed.
                }

                // Join on an unstarted thread would throw, so in that case the token source is
                // also left undisposed.
                if (_watchdogThread.ThreadState != System.Threading.ThreadState.Unstarted)
                    // Can happen if control gets stopped in completed EventHandler context. In this case thread never got started.
                {
                    // Join waits up to one reset interval, since the loop checks the token only
                    // between sleeps.
                    _watchdogThread.Join();

                    // Disposed only after Join so the thread never reads a disposed token.
                    _watchdogControlCancellationTokenSource?.Dispose();
                    _watchdogControlCancellationTokenSource = null;
                }
            }
        }

        private void DoWatchdogTimerReset(uint watchdogTimeout, System.Threading.CancellationToken cancellationToken)
        {
            // Half the timeout gives two resets per device timeout; the floor of 1 keeps timeouts
            // of 0 or 1 from making a busy loop. Example: 1000 gives 500 ms, 1 gives 1 ms.
            int watchdogResetInterval = (int)System.Math.Max(watchdogTimeout / 2, 1);

            while (true)
            {
                // check cancellationToken
                if (cancellationToken.IsCancellationRequested)
                {
                    // thread stops working.
                    // ConnectionWatchdog is disabled and stops DOG-indicator on the device front panel.
                    return;
                }

                // reset watchdog timer
                try
                {
                    // A failed reset is ignored and the loop keeps going, so only cancellation
                    // ends the thread.
                    _connectionWatchdog.Reset();
                }
                catch (Ixmeto.Common.DeviceControl.ValueItems.ValueItemException) {} // occurs when connection is aborted

                // wait for next reset interval
                System.Threading.Thread.Sleep(watchdogResetInterval);
            }
        }

        #endregion

        #endregion
    }
}
