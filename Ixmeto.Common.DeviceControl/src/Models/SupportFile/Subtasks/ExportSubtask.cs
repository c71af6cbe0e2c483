/*
 * Base class for export steps. ExecuteAsync runs the subclass's synchronous DoWork on a task
 * started with the subclass's TaskCreationOptions and awaits it, so exceptions from DoWork reach
 * the caller.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    public abstract class ExportSubtask : IExportSubtask
    {
        public abstract string Description { get; set; }

        protected abstract void DoWork(CancellationToken token);

        public TaskCreationOptions TaskCreationOptions { get; protected set; }

        public async System.Threading.Tasks.Task ExecuteAsync(CancellationToken token)
        {
            // The token goes only to DoWork and not to StartNew, so DoWork itself must check it.
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
                                        {
                                            DoWork(token);
                                        },
                                        TaskCreationOptions);
        }
    }
}
