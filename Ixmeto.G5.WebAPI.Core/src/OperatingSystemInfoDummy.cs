/*
 * Reports the OS version as unavailable by returning failure with "N/A".
 */
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Core
{
    public class OperatingSystemInfoDummy : IOperatingSystemInfo
    {
        public (bool success, string osVersion) GetOsVersion()
        {
            return (false, "N/A");
        }
    }
}
