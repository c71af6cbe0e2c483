/*
 * Fixed file locations on the HMI module's Linux, plus a check that the program runs there;
 * IxmetoDir ends in a slash, which LogSubFolder needs when it appends the folder name.
 */
using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper.Files
{
    /// <summary>
    /// File locations on the HMI module's Linux.
    /// </summary>
    public static class LinuxArmSpecificFilePaths
    {
        public const string IxmetoDir = "/opt/ixmeto/";

        public static bool IsLinuxArmOs => EnvironmentHelper.GetRunningEnvironment() == EnvironmentHelper.RunningEnv.LinuxArm;

        public static string LogSubFolder => IxmetoDir + "logs";

        public static string ThermalZoneTemperature => "/sys/class/thermal/thermal_zone0/temp";

        public static string OsRelease => "/etc/os-release";
    }
}
