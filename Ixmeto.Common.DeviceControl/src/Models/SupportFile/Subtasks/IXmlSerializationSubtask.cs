namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Writes the support data to its XML file.
    /// </summary>
    public interface IXmlSerializationSubtask : IExportSubtask
    {
    }
}
