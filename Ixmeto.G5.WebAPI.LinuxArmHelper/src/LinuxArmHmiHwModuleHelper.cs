using System;
using System.Globalization;
using System.IO;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.LinuxArmHelper.Files;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper
{
    /// <summary>
    /// CPU temperature from sysfs and the system clock of the HMI module's Linux.
    /// </summary>
    public class LinuxArmHmiHwModuleHelper : IHmiHwModuleHelper
    {
        private readonly ILogging Log = new LoggingProvider().GetLogger("System");

        public (bool, float) GetCpuTemperature()
        {
            try
            {
                // sysfs gives millidegrees Celsius
                string raw = File.ReadAllText(LinuxArmSpecificFilePaths.ThermalZoneTemperature).Trim();
                return (true, int.Parse(raw, CultureInfo.InvariantCulture) / 1000.0f);
            }
            catch (Exception ex)
            {
                Log.LogError($"LinuxArmHmiHwModuleHelper.GetCpuTemperature: {ex.Message}");
                return (false, 0.0f);
            }
        }

        public bool SetUtcTime(ulong linuxTime)
        {
            try
            {
                bool ok = LinuxArmCommand.Run("date", $"-u -s @{linuxTime}").success;
                // keep the hardware clock in step with the system clock
                return ok && LinuxArmCommand.Run("hwclock", "-w -u").success;
            }
            catch (Exception ex)
            {
                Log.LogError($"LinuxArmHmiHwModuleHelper.SetUtcTime: {ex.Message}");
                return false;
            }
        }
    }
}
