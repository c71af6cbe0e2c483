using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Checks in the firmware update package if a power cycle is required.
    /// </summary>
    public interface IFirmwareUpdatePowerCycleInformation
    {
        /// <summary>
        /// The force flag is taken into account, so forced updates may need a power cycle where
        /// normal ones do not.
        /// </summary>
        bool CheckIfPowerCycleIsRequired(List<FwUpdateManifestDto> firmwareUpdateInformationList, bool isForceUpdateEnabled);
    }
}
