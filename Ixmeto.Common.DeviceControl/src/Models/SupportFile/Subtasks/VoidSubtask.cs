/*
 * A subtask that can stand where a cleanup subtask is expected but performs no work and has an
 * empty description.
 */
using System.Threading;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Placeholder subtask which does nothing
    /// </summary>
    public class VoidSubtask : ExportSubtask, ICleanupSubtask
    {
        /// <inheritdoc />
        public override string Description { get; set; } = string.Empty;

        public VoidSubtask()
        {
        }

        /// <inheritdoc />
        protected override void DoWork(CancellationToken token)
        {
        }
    }
}
