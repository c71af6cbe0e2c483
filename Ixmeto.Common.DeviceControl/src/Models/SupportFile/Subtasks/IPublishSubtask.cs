namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Zips the export data and copies it to the target folder.
    /// </summary>
    public interface IPublishSubtask : IExportSubtask
    {
    }
}
