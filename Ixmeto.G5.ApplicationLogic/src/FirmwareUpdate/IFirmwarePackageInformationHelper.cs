using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    /// <summary>
    /// Handles the extraction of version information from the firmware update package. 
    /// </summary>
    public interface IFirmwarePackageInformationHelper
    {
        /// <summary>
        /// Get the version of a controller board firmware from a package.
        /// </summary>
        /// <param name="controllerBoardFirmwareType">The controller board firmware type.</param>
        /// <param name="firmwarePackageFilePath">The file path of the package.</param>
        /// <returns>The version of the file or <c>null</c> in case the version could not read.</returns>
        Version GetControllerBoardFirmwareVersionFromFirmwarePackage(ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwarePackageFilePath);

        /// <summary>
        /// Get the version of a converter board firmware from a package.
        /// </summary>
        /// <param name="converterBoardFirmwareType">The controller board firmware type.</param>
        /// <param name="firmwarePackageFilePath">The file path of the package.</param>
        /// <returns>The version of the file or <c>null</c> in case the version could not read.</returns>
        Version GetConverterBoardFirmwareVersionFromFirmwarePackage(ConverterBoardFirmwareType converterBoardFirmwareType, string firmwarePackageFilePath);
    }
}
