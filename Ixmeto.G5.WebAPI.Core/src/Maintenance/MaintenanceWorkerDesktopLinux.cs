/*
 * Maintenance worker that passes every broker and the settings unchanged to MaintenanceWorkerBase
 * and overrides three operations with fixed results. The firmware update only reports progress
 * through the system value broker, reboot scheduling reports success, and support-file generation
 * reports failure.
 */
using System.Threading.Tasks;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;

namespace Ixmeto.G5.WebAPI.Core.Maintenance
{
    public class MaintenanceWorkerDesktopLinux : MaintenanceWorkerBase
    {
        public MaintenanceWorkerDesktopLinux(ISystemValueBroker systemValueBroker,
            IControlValueBroker controlValueBroker,
            IConfigLoadProtectErrorsValueBroker protectErrorsBroker,
            IConfigLoadProtectWarningsValueBroker protectWarningsBroker,
            IConfigRefValueSettingsBroker configReferenceValueBroker,
            IConfigSensingValueBroker configSensingBroker,
            IFuncGenValueBroker funcGenValueBroker,
            IDeviceInfoValueBroker devInfoValueBroker,
            ISettingsValueBroker settingsValueBroker,
            IWebApiSettings settings
        ) : base(systemValueBroker, controlValueBroker,
            protectErrorsBroker, protectWarningsBroker,
            configReferenceValueBroker,
            configSensingBroker,
            funcGenValueBroker,
            devInfoValueBroker,
            settingsValueBroker,
            settings)
        {
        }

        public override bool PerformFwUpdate(string filePath)
        {
            // Runs 120 passes, each setting progress to 50 and blocking the calling thread for one
            // second through Wait. The call therefore takes about two minutes before it returns
            // true.
            for (int i = 0; i < 120; ++i)
            {
                int percent = 50;
                SystemValueBroker.SetFwUpdateProgress(percent);
                Task.Delay(1000).Wait();
            }

            return true;
        }

        public override bool ScheduleReboot()
        {
            // Reports success; the code here takes no other action.
            return true;
        }

        public override (bool, string) GenerateSupportFile()
        {
            // Returns false with an empty string, so callers receive no support file.
            return (false, string.Empty);
        }
    }
}
