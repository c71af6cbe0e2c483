using System;
using System.Collections.Generic;
using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    /// <summary>
    /// Handles the update of the manifest.json file for a specific G5 firmware update file (i.e. manifest.prog + manifest.s19).
    /// </summary>
    public interface IG5ManifestUpdater : IManifestUpdater, IDisposable
    {
        /// <summary>
        /// Checks the existence of the firmware componentes inside the g5package. Its routing on specified seperation after <see cref="FirmwareUpdateMode"/>.
        /// </summary>
        /// <param name="filePath">Filepath of the g5package</param>
        /// <param name="firmwareVersionsOverview">Version overview of the device firmware</param>
        /// <returns> Returns a list of software update information objects.</returns>
        List<FwUpdateManifestDto> CheckFirmwarePackageAndCreateUpdateInformation(string filePath, IFirmwareVersionsOverview firmwareVersionsOverview);

        /// <summary>
        /// Extracts all availabe UpdateInformation from the G5Package.
        /// </summary>
        /// <param name="g5PackageFilePath"></param>
        /// <returns></returns>
        List<FwUpdateManifestDto> CheckFirmwarePackageAndCreateUpdateInformationFromManifest(string g5PackageFilePath);

        /// <summary>
        /// Builds update information for one firmware file of the given broadcast type, compared
        /// against the installed versions.
        /// </summary>
        FwUpdateManifestDto CreateG5UpdateInformation(string firmwareFilePath, IFirmwareVersionsOverview firmwareVersionsOverview, BroadcastFirmwareType broadcastFirmwareType);
        /// <summary>
        /// Each overload extracts one firmware type from the package, either for the whole system
        /// or for one given board.
        /// </summary>
        FwUpdateManifestDto ExtractSpecificBroadcastFirmwareTypeFromPackage(ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview);
        FwUpdateManifestDto ExtractSpecificBroadcastFirmwareTypeFromPackage(ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview);
        FwUpdateManifestDto ExtractSpecificUpdateInformation(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview);
        FwUpdateManifestDto ExtractSpecificUpdateInformation(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview);
    }
}
