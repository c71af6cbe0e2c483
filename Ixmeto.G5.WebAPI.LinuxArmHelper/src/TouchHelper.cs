/*
 * Writes each value of the Touch configuration section to the file of the same name in the folder
 * given by SysfsFolder. Nothing happens without a configuration, a folder key or an existing
 * folder.
 */
using System;
using System.IO;
using Microsoft.Extensions.Configuration;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper
{
    /// <summary>
    /// Applies the touch panel parameters of the configuration section "Touch" (each key a sysfs
    /// attribute of the touch controller, each value what is written to it).
    /// </summary>
    public class TouchHelper
    {
        public const string TouchSection = "Touch";
        public const string TouchSysfsFolderKey = "SysfsFolder";

        private readonly IConfiguration Configuration;
        private readonly ILogging Log = new LoggingProvider().GetLogger("GeneralInformation");

        public TouchHelper(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public void SetTouchParameter()
        {
            IConfigurationSection section = Configuration?.GetSection(TouchSection);
            string folder = section?[TouchSysfsFolderKey];
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return;
            }
            foreach (IConfigurationSection parameter in section.GetChildren())
            {
                // Skips the folder key itself and child sections, whose Value is null.
                if (parameter.Key == TouchSysfsFolderKey || parameter.Value == null)
                {
                    continue;
                }
                try
                {
                    // Each write stands alone: a failing one is logged and the next parameter is
                    // still written. Path.Combine uses the key as a file name under the folder.
                    File.WriteAllText(Path.Combine(folder, parameter.Key), parameter.Value);
                }
                catch (Exception ex)
                {
                    Log.LogError($"TouchHelper.SetTouchParameter: {parameter.Key}: {ex.Message}");
                }
            }
        }
    }
}
