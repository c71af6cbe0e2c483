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
        /// azure when an App Service variable is set; otherwise Windows, LinuxArm (Linux on an Arm
        /// processor), Linux, or Unknown for any other operating system.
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
                        return RunningEnv.LinuxArm;
                    default:
                        return RunningEnv.Linux;
                }
            }

            return RunningEnv.Unknown;
        }
    }
}
