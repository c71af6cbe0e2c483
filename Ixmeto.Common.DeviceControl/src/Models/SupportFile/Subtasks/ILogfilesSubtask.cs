namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Copies the log files into the support data.
    /// </summary>
    public interface ILogfilesSubtask : IExportSubtask
    {
    }
}
