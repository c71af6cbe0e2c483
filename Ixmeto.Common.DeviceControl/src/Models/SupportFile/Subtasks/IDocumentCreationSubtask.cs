namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Turns the collected XML into the HTML report.
    /// </summary>
    public interface IDocumentCreationSubtask : IExportSubtask
    {
    }
}
