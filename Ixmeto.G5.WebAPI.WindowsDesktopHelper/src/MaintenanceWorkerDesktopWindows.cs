/*
 * Runs maintenance actions for the Windows desktop build on top of the shared maintenance base,
 * which receives every broker and the settings from the constructor. The firmware update only
 * pushes a timed run of progress values to the system value broker. Reboot scheduling returns
 * success without acting. Support file generation resets the support folder and then hands the
 * work to the base implementation.
 */
using Ixmeto.G5.WebAPI.Core;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using System.IO;
using System.Threading.Tasks;

namespace Ixmeto.G5.WebAPI.WindowsDesktopHelper
{
    public class MaintenanceWorkerDesktopWindows : MaintenanceWorkerBase
    {

        public MaintenanceWorkerDesktopWindows(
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

        /// <summary>
        /// Returns true once the progress loop finishes, so the reported outcome never depends on
        /// the loop's values.
        /// </summary>
        public override bool PerformFwUpdate(string filePath)
        {
            // Runs 120 steps 50 ms apart, about 6 seconds of blocking wait.
            for(int i = 0; i < 120; i++)
            {
                // Covers only the upper half of the range: i = 0 gives 50 and i = 119 gives 50 +
                // (int)49.58 = 99, so the loop never reports 100.
                int progress = 50 + (int)((float)i * (100.0f/240.0f));
                SystemValueBroker.SetFwUpdateProgress(progress);
                // Blocks the calling thread between steps instead of awaiting.
                Task.Delay(50).Wait();
            }
            return true;
        }

        public override bool ScheduleReboot()
        {
            return true;
        }

        public override (bool, string) GenerateSupportFile()
        {
            // The recursive delete followed by a fresh create means the base call starts from an
            // empty folder, with no files left from an earlier run.
            if(Directory.Exists(SupportFolder))
            {
                Directory.Delete(SupportFolder, true);
            }
            Directory.CreateDirectory(SupportFolder);
            return base.GenerateSupportFile();
        }
    }
}
