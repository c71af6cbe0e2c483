/*
 * Has the same shape as the cleanup subtask: a settable Description and a cancellable ExecuteAsync
 * that returns a Task.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    public interface IExportSubtask
    {
        string Description { get; set; }

        System.Threading.Tasks.Task ExecuteAsync(CancellationToken token);
    }
}
