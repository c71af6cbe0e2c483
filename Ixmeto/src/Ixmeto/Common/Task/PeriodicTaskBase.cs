using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.Common.Task
{
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    ///     Provides a fixed rate cycle task, that calls the cyclic function.
    ///     Functions are overwritten by the PoweObjects type.
    ///     Period time, wait time must be set each time the task is started.
    /// </summary>
    public abstract class PeriodicTaskBase : IPeriodicTask
    {
        #region Private Fields

        /// <summary>
        ///     Encapsulates the workload to run in parallel with the main thread.
        /// </summary>
        private Task _workerTask;

        /// <summary>
        ///     This token source is used to cancel the parallel task.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Parameter to set the period time the task should be called.
        /// </summary>
        public int UpdateIntervallMs { get; set; }

        /// <summary>
        ///     Parameter to set the wait time before first execution.
        /// </summary>
        public int DelayMs { get; set; }

        #endregion

        #region Protected Properties

        /// <summary>
        ///     The cancel thread. If thread is canceled, the function stops the PeriodicWorker (DoWork).
        /// </summary>
        protected CancellationToken CancelToken { get; private set; }

        #endregion

        #region Protected Constructors

        /// <summary>
        ///     Constructor sets some parameters to default values.
        /// </summary>
        protected PeriodicTaskBase()
        {
            // The defaults are one call per second, with no initial delay.
            UpdateIntervallMs = 1000;
            DelayMs = 0;
        }

        #endregion

        #region Public Functions

        /// <summary>
        ///     Create new parallel task, and start it.
        /// </summary>
        /// <returns></returns>
        public virtual bool Start()
        {
            if (IsTaskActive() == false)
            {
                // Reinstantiate the source and token every time we start, so that we can restart after we've cancelled...
                _tokenSource = new CancellationTokenSource();
                CancelToken = _tokenSource.Token;

                // to explicitly select the scheduler we're using.
                _workerTask = Task.Factory.StartNew(
                    PeriodicWorker // action to perform periodically
                    , CancelToken, // cancelation token used to stop task
                    TaskCreationOptions.LongRunning, // allows to create new high niceness task, better for longer tasks with large time spans.
                    TaskScheduler.Default); // also allow to reassign a scheduler
            }

            return true;
        }


        /// <summary>
        ///     Stop the task, if it is running
        /// </summary>
        /// <returns></returns>
        public virtual bool Stop()
        {
            // Runs on every call, even when no task is active, and before cancellation, so DoWork
            // may still be executing.
            BeforeStop();

            if (IsTaskActive())
            {
                // DoWork is not interrupted. The loop only ends once DoWork returns or reacts to
                // the token itself.
                _tokenSource.Cancel(); // kill signal is send, but CPU usage could be different

                try
                {
                    _workerTask.Wait(); // wait for the thread to stop (a wait on the cancelled token would return at once)
                }
                catch (OperationCanceledException)
                {
                    ; // do nothing
                }
                catch (Exception e)
                {
                    if (!(e.InnerException is TaskCanceledException))
                    {
                        throw;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Function called before the task is stopped
        /// </summary>
        public virtual void BeforeStop()
        {

        }

        /// <summary>
        ///     This functions returns if the task is active or not.
        /// </summary>
        /// <returns></returns>
        public bool IsTaskActive()
        {
            // A task waiting to run counts as active as well. A task that was cancelled or
            // faulted, or that finished, can be started again.
            return (_workerTask != null && !_workerTask.IsCompleted);
        }

        #endregion

        #region Abstract Method

        /// <summary>
        ///     This function is internally called; override this function in your child class.
        /// </summary>
        /// <param name="cancelToken"></param>
        public abstract void DoWork(CancellationToken cancelToken);

        #endregion

        #region Private Functions

        /// <summary>
        ///     The Worker function.
        ///     After Startup, wait first the DelayMs property time.
        ///     Call the DoWork function periodically every UpdateIntervallMs,
        ///     and measure the DoWork execution time.
        ///     In case of DoWork execution time > UpdateIntervallMs, update immediately.
        /// </summary>
        private void PeriodicWorker()
        {
            // the first time delay
            if (DelayMs > 0)
            {
                // Cancelling during this delay throws OperationCanceledException out of the
                // worker. The task then ends as Canceled without calling DoWork.
                Task.Delay(DelayMs, CancelToken).Wait(CancelToken);
            }

            var watch = new Stopwatch();
            while (!CancelToken.IsCancellationRequested)
            {
                // Only DoWork is timed, so the wait keeps one call starting about every
                // UpdateIntervallMs.
                watch.Start();

                //Perpetually call DoWork
                DoWork(CancelToken);

                watch.Stop();


                // this update is too slow, skip the wait and update immediately
                // normal update case, wait some time ...
                if (UpdateIntervallMs > watch.ElapsedMilliseconds)
                {
                    try
                    {
                        Task.Delay(UpdateIntervallMs - (int) watch.ElapsedMilliseconds, CancelToken)
                            .Wait(CancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        // do nothing
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                }

                // Reset is needed because Start would otherwise keep adding to the previous
                // elapsed time.
                watch.Reset();
            }
        }

        #endregion
    }
}
