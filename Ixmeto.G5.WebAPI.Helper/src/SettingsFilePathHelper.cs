using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.WebAPI.Helper
{
    public static class SettingsFilePathHelper
    {
        public const string IxmetoDirLinuxArm = "//opt//ixmeto//";
        public const string IxmetoConfigDirLinuxArm = "config//";
        public const string CustomSettingsFileName = "tc5hmi_settings.json";

        /// <summary>
        /// Return absolute path of file to store user settings based on running environment.
        /// </summary>
        public static string GetCustomSettingFilePath()
        {
            string settingPath = string.Empty;

            var runningEnv = EnvironmentHelper.GetRunningEnvironment();
            if (runningEnv == EnvironmentHelper.RunningEnv.LinuxArm)
            {
                // The doubled slashes give //opt//ixmeto//config//tc5hmi_settings.json, which
                // Linux resolves like single slashes.
                settingPath =IxmetoDirLinuxArm + IxmetoConfigDirLinuxArm+ CustomSettingsFileName;
            }
            else if (runningEnv == EnvironmentHelper.RunningEnv.Linux)
            {
                // A bare file name, so it resolves against the process working directory.
                settingPath = CustomSettingsFileName;
            }
            else
            {
                // Uses the folder of the assembly holding this class, joined with a backslash.
                settingPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\"+ CustomSettingsFileName;
            }
            
            return settingPath;
        }
    }
}
