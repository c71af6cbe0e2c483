/*
 * Read-only host facts: operating system and time zone.
 */
namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    public interface IHostInformationData
    {
        OperatingSystem OperatingSystem { get; }

        TimeZone TimeZone { get; }
    }
}
