
/*
 * Top-level support information sections; host, connection and incidents can be replaced, while
 * CommonAttachments is get-only.
 */
namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    public interface ICommonSupportInformation
    {
        HostInformation HostInformation { get; set; }
        Connection Connection { get; set; }
        Incidents Incidents { get; set; }
        CommonAttachments CommonAttachments { get; }
    }
}
