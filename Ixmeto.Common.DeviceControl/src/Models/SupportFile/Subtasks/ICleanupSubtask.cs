/*
 * A cleanup step with a settable Description and an ExecuteAsync that takes a CancellationToken
 * and returns a Task.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    public interface ICleanupSubtask
    {
        string Description { get; set; }

        System.Threading.Tasks.Task ExecuteAsync(CancellationToken token);
    }
}
