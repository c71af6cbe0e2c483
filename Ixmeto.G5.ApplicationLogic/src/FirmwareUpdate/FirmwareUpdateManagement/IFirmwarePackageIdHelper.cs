using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Handles the creation of the firmware package ID based on the information from the package
    /// (to create the id for the selected package)
    /// and the system itself (to create the id for the installed firmware packages). 
    /// </summary>
    public interface IFirmwarePackageIdHelper
    {
        /// <summary>
        /// Get the Firmware Package ID of the installed firmware packages from system.
        /// </summary>
        /// <param name="firmwareVersionsOverview">The overview of the firmware versions of the system.</param>
        /// <returns>The unique a value for an installed sequence of firmwares.</returns>
        string GetInstalledFirmwarePackageId(IFirmwareVersionsOverview firmwareVersionsOverview);

        /// <summary>
        /// Get the Firmware Package ID of the selected firmware package.
        /// </summary>
        /// <param name="fwUpdateManifestDtos">An agregated object containing the info about a firmware package required.</param>
        /// <returns>a unique a value for a sequence of firmwares.</returns>
        string CalculateFirmwarePackageIdFromUpdateManifest(List<FwUpdateManifestDto> fwUpdateManifestDtos);
    }
}
