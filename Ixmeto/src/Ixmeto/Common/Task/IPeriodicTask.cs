using System.Threading;

namespace Ixmeto.Common.Task
{
    /// <summary>
    /// This interface describes a task that is started via a factory
    /// </summary>
    public interface IPeriodicTask
    {
        /// <summary>
        /// Period in ms between the starts of DoWork calls.
        /// Both values are milliseconds, matching the Ms suffix.
        /// </summary>
        int UpdateIntervallMs { get; set; }

        int DelayMs { get; set; }

        /// <summary>
        /// Cancellation is checked only between calls, so a long-running DoWork has to watch the
        /// token itself.
        /// </summary>
        void DoWork(CancellationToken cancelToken);

        bool Start();

        bool Stop();

        bool IsTaskActive();
    }
}
