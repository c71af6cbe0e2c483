using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.Common.Task
{
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    /// Provides the ability to generate an adjustable CPU load.
    /// </summary>
    public class LoadGeneratorTask
    {
        #region Private Fields

        /// <summary>
        /// Encapsulates the workload to run in parallel with the main thread.
        /// </summary>
        private Task _workerTask;

        /// <summary>
        /// This token source is used to cancel the parallel task.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        /// <summary>
        /// Expected in the range 0..100; it sets both the busy time and the sleep time of each 100
        /// ms cycle. Above 100 the delay passed to Task.Delay becomes negative.
        /// </summary>
        public uint LoadPercent { get; set; }

        #endregion

        #region Protected Properties

        /// <summary>
        /// The cancel thread. If thread is canceled, the function tries to abort the parallel thread.
        /// </summary>
        protected CancellationToken CancelToken { get; private set; }

        #endregion

        #region Public Functions

        public LoadGeneratorTask(uint loadPercent)
        {
            LoadPercent = loadPercent;
        }

        /// <summary>
        /// This function creates/startsthe cycle task
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            if (IsTaskActive() == false)
            {
                // Reinstantiate the source and token every time we start, so that we can restart after we've cancelled...
                _tokenSource = new CancellationTokenSource();
                // The worker reads CancelToken, so it has to be assigned before the task is
                // created.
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
        /// This function stops the task.
        /// Call also this function from the dispose in order to delete the task.
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            if (IsTaskActive())
            {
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
                    // Exceptions wrapping a TaskCanceledException are swallowed like a plain
                    // cancellation. Any other failure is rethrown to the caller of Stop.
                    if (!(e.InnerException is TaskCanceledException))
                    {
                        throw;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// This functions returns if the task is active or not.
        /// </summary>
        /// <returns></returns>
        public bool IsTaskActive()
        {
            // Only the Running state counts as active. Canceled, Faulted or finished tasks let
            // Start create a new one.
            return (_workerTask?.Status == TaskStatus.Running);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// The Worker function, called periodically
        /// </summary>
        private void PeriodicWorker()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            while (!CancelToken.IsCancellationRequested)
            {
                // Busy-spins for LoadPercent ms, then sleeps the rest of 100 ms. Example: 30 gives
                // about 30 ms spin and 70 ms sleep, which is roughly 30 % of one core.
                if (sw.ElapsedMilliseconds > LoadPercent)
                {
                    try
                    {
                        Task.Delay(100 - (int)LoadPercent, CancelToken).Wait(CancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    // Restarting here measures the next busy phase from the end of the sleep, not
                    // from the loop start.
                    sw.Reset();
                    sw.Start();
                }
            }
        }

        #endregion
    }
}
