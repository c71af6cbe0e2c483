/*
 * Linux side of the maintenance worker: VerifyUpdateFile runs the UpdateTool's info command on a
 * bundle, PerformFwUpdate runs its install command and forwards the percentages it prints to the
 * system value broker, ScheduleReboot waits the base delay and then calls reboot, and
 * GenerateSupportFile copies the log folder into the support folder before the base implementation
 * runs. Exit code 0 of the tool counts as success.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Ixmeto.G5.WebAPI.Core;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.LinuxArmHelper.Files;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper
{
    /// <summary>
    /// Firmware update of the HMI module through its update tool (rauc), reboot and support file.
    /// </summary>
    public class MaintenanceWorkerLinuxArm : MaintenanceWorkerBase
    {
        public const string UpdateTool = "/usr/bin/rauc";

        public MaintenanceWorkerLinuxArm(
            ISystemValueBroker systemValueBroker,
            IControlValueBroker controlValueBroker,
            IConfigLoadProtectErrorsValueBroker protectErrorsBroker,
            IConfigLoadProtectWarningsValueBroker protectWarningsBroker,
            IConfigRefValueSettingsBroker configReferenceValueBroker,
            IConfigSensingValueBroker configSensingBroker,
            IFuncGenValueBroker funcGenValueBroker,
            IDeviceInfoValueBroker devInfoValueBroker,
            ISettingsValueBroker settingsValueBroker,
            IWebApiSettings settings) : base(systemValueBroker, controlValueBroker, protectErrorsBroker, protectWarningsBroker, configReferenceValueBroker, configSensingBroker, funcGenValueBroker, devInfoValueBroker, settingsValueBroker, settings)
        {
        }

        public override bool VerifyUpdateFile(string filePath, out string errorString)
        {
            errorString = string.Empty;
            if (!File.Exists(filePath))
            {
                errorString = $"Update file {filePath} not found";
                return false;
            }
            // The check may take up to 60000 ms; the tool's output is added to the error text when
            // it fails.
            var (success, output) = LinuxArmCommand.Run(UpdateTool, $"info \"{filePath}\"", 60000);
            if (!success)
            {
                errorString = $"Update file {filePath} is not a valid update bundle. {output}";
            }
            return success;
        }

        public override bool PerformFwUpdate(string filePath)
        {
            // Output is read line by line while the install runs, so progress reaches the broker
            // before the process ends.
            ProcessStartInfo psi = new ProcessStartInfo(UpdateTool, $"install \"{filePath}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using Process process = Process.Start(psi);
            if (process == null)
            {
                return false;
            }
            // the tool reports its progress as lines starting with "<n>%"
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                // Example: a line "  42% ..." matches with group 42 and sets progress to 42; lines
                // without a leading number of one to three digits are skipped.
                Match match = Regex.Match(line, @"^\s*(\d{1,3})%");
                if (match.Success)
                {
                    SystemValueBroker.SetFwUpdateProgress(int.Parse(match.Groups[1].Value));
                }
            }
            // The output stream has ended here; waiting lets ExitCode be read.
            process.WaitForExit();
            return process.ExitCode == 0;
        }

        public override bool ScheduleReboot()
        {
            try
            {
                // PerformRebootDelay comes from the base class and runs before the reboot command;
                // an exception in either gives false.
                PerformRebootDelay();
                return LinuxArmCommand.Run("reboot", string.Empty).success;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override (bool, string) GenerateSupportFile()
        {
            // The support folder is deleted and recreated so files from an earlier run are not
            // included.
            if (Directory.Exists(SupportFolder))
            {
                Directory.Delete(SupportFolder, true);
            }
            Directory.CreateDirectory(SupportFolder);
            if (Directory.Exists(LinuxArmSpecificFilePaths.LogSubFolder))
            {
                string logs = Path.Combine(SupportFolder, "logs");
                Directory.CreateDirectory(logs);
                foreach (string file in Directory.GetFiles(LinuxArmSpecificFilePaths.LogSubFolder))
                {
                    // Copies overwrite, and only files directly in the log folder are taken, not
                    // subfolders.
                    File.Copy(file, Path.Combine(logs, Path.GetFileName(file)), true);
                }
            }
            return base.GenerateSupportFile();
        }
    }
}
