/*
 * Support export kinds: minimal, full, custom or undefined.
 */
namespace Ixmeto.Common.DeviceControl.Models.SupportFile
{
    public enum ExportType
    {
        Minimal,
        Full,
        Custom,
        Undefined
    }
}
