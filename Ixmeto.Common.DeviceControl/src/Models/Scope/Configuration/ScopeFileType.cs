/*
 * Scope file kinds: none, a scope file, or a crash record file.
 */
namespace Ixmeto.Common.DeviceControl.Models.Scope.Configuration
{
    [System.Serializable()]
    public enum ScopeFileType
    {
        None,
        ScopeFile,
        CrashRecordFile
    }
}
