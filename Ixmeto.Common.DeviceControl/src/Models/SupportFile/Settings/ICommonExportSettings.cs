/*
 * Export settings: the last used export path and the maximum number of incidents to export.
 */
namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Settings
{
    public interface ICommonExportSettings
    {
        string LastUsedExportPath { get; set; }
        uint MaximumIncidentExportCount { get; set; }
    }
}
