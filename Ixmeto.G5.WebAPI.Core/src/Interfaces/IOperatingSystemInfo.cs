/*
 * Defines how to fetch the operating system version, with a success flag.
 */
namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface IOperatingSystemInfo
    {
        (bool success, string osVersion) GetOsVersion();
    }
}
