/*
 * Decides whether a power cycle is needed after an update by scanning the manifest entries and
 * returning true at the first match. A match is an entry that will be applied and that is either
 * DC-DC FPGA firmware for ConverterPwrStackerU3 or asks for a manual reboot. An entry counts as
 * applied when it is not marked SkipUpdate or when force update is on. An empty list yields false.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    public class FirmwareUpdatePowerCycleInformation : IFirmwareUpdatePowerCycleInformation
    {
        public bool CheckIfPowerCycleIsRequired(List<FwUpdateManifestDto> firmwareUpdateInformationList, bool isForceUpdateEnabled)
        {
            foreach (FwUpdateManifestDto updateInformation in firmwareUpdateInformationList)
            {
                if (IsDcDcFpgaFirmwareUpdateCarriedOut(updateInformation, isForceUpdateEnabled) || 
                    DoesFirmwareUpdateRequireManualReboot(updateInformation, isForceUpdateEnabled))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsDcDcFpgaFirmwareUpdateCarriedOut(FwUpdateManifestDto updateInformation, bool isForceUpdateEnabled)
        {
            return updateInformation.FirmwareType == Ixmeto.Common.FirmwareUpdateManifest.EnumFirmwareType.FirmwareDcDcFpga &&
                   updateInformation.G5DeviceType == G5DeviceType.ConverterPwrStackerU3 && (!updateInformation.SkipUpdate || isForceUpdateEnabled);
        }

        private bool DoesFirmwareUpdateRequireManualReboot(FwUpdateManifestDto updateInformation, bool isForceUpdateEnabled)
        {
            // Reboot is parsed into EnumReboot ignoring case. A value that does not parse, such as
            // null, counts as no manual reboot. Example: Reboot "manual" with SkipUpdate true and
            // force off gives false.
            if (System.Enum.TryParse(updateInformation.Reboot, true, out Ixmeto.Common.FirmwareUpdateManifest.EnumReboot updateRebootType) &&
                updateRebootType == Ixmeto.Common.FirmwareUpdateManifest.EnumReboot.Manual &&
                (!updateInformation.SkipUpdate || isForceUpdateEnabled))
            {
                return true;
            }

            return false;
        }
    }
}
