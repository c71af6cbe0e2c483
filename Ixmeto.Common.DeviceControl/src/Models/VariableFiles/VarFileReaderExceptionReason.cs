/*
 * Reasons a varfile read can fail; Unknown is the zero default.
 */
namespace Ixmeto.Common.DeviceControl.Models.VariableFiles
{
    [System.Serializable()]
    public enum VarFileReaderExceptionReason
    {
        Unknown,
        TooManyVariableEntries,
        NoAccessRights
    }
}
