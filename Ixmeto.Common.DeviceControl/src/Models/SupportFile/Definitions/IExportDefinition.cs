/*
 * Bundles a support export: its ExportType, the export subtasks, one cleanup subtask and a
 * SupportExportDto.
 */
using Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks;
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Definitions
{
    public interface IExportDefinition
    {
        ExportType ExportType { get; }

        IEnumerable<IExportSubtask> ExportSubtasks { get; }

        ICleanupSubtask CleanupSubtask { get; }

        SupportExportDto SupportExportDto { get; }
    }
}
