using System;
using System.Runtime.InteropServices;

namespace Ixmeto.Common.Utilities
{
    /// <summary>
    /// Tells the platform the process runs on, so callers can pick paths and platform services.
    /// </summary>
    public static class EnvironmentHelper
    {
        /// <summary>
        /// WindowsDesktopApplication and ARM32 are compared against by callers but not detected here.
        /// </summary>
        public enum RunningEnv
        {
            Unknown,
            Windows,
            WindowsDesktopApplication,
            Linux,
            LinuxArm,
            ARM32,
            azure
        }

        /// <summary>
        /// Azure App Service sets these variables for every hosted site.
        /// </summary>
        private static readonly string[] AzureAppServiceVariables = { "WEBSITE_SITE_NAME", "WEBSITE_INSTANCE_ID" };

        /// <summary>
        /// The update tool of the HMI module's Linux; an Arm Linux without it is a plain Linux host,
        /// on which nothing may reboot the machine or change its network or clock.
        /// </summary>
        public const string HmiModuleUpdateTool = "/usr/bin/rauc";

        /// <summary>
        /// azure when an App Service variable is set; otherwise Windows, LinuxArm (the HMI module: Linux
        /// on an Arm processor with its update tool), Linux, or Unknown for any other operating system.
        /// </summary>
        public static RunningEnv GetRunningEnvironment()
        {
            foreach (string variable in AzureAppServiceVariables)
            {
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(variable)))
                {
                    return RunningEnv.azure;
                }
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return RunningEnv.Windows;
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                switch (RuntimeInformation.ProcessArchitecture)
                {
                    case Architecture.Arm:
                    case Architecture.Arm64:
                    case Architecture.Armv6:
                        return System.IO.File.Exists(HmiModuleUpdateTool) ? RunningEnv.LinuxArm : RunningEnv.Linux;
                    default:
                        return RunningEnv.Linux;
                }
            }

            return RunningEnv.Unknown;
        }
    }
}
