/*
 * Serializable access modes of an item, including Const and Unknown.
 */
namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    [System.Serializable()]
    public enum EAccessType
    {
        ReadWrite,
        Const,
        Unknown,
        ReadOnly,
        WriteOnly
    }
}
