namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Fills the host part of the support data.
    /// </summary>
    public interface IHostInformationSubtask : IExportSubtask
    {
    }
}
