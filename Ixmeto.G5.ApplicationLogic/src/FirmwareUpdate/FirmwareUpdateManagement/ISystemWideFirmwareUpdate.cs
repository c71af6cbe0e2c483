using System.Collections.Generic;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Gives the access to update the firmware of the whole system.
    /// </summary>
    public interface ISystemWideFirmwareUpdate: IFirmwareUpdateEventGeneration, System.IDisposable
    {
        /// <summary>
        /// Updates the firmware of a whole system.
        /// </summary>
        Task<bool> SystemFirmwareUpdateFromPackageAsync(string g5FirmwarePackageFilePath, bool isForceUpdateChecked, System.IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null);
        
        /// <summary>
        /// Updates the firmware of a whole system using the G5FirmwarePackage.
        /// </summary>
        Task<bool> SystemFirmwareUpdateFromDeserializedPackageDataAsync(List<FwUpdateManifestDto> firmwareUpdateInformationList, bool isForceUpdateChecked, System.IProgress<IFirmwareOperationProgress> firmwareOperationProgress, System.Threading.CancellationToken cancellationToken = default); 

        /// <summary>
        /// Updates the firmware of a whole system using a specific converter firmware type.
        /// </summary>
        Task<bool> SystemFirmwareUpdateSpecificTypeFromPackageAsync(ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, System.IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null);
        /// <summary>
        /// Controller board counterpart of the converter board overload above; the progress
        /// reporter is optional.
        /// </summary>
        Task<bool> SystemFirmwareUpdateSpecificTypeFromPackageAsync(ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, System.IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null);

        /// <summary>
        /// Updates the firmware of the whole system by selecting a BroadcastFirmwareType and a given file.
        /// </summary>
        /// <param name="broadcastFirmwareType">Firmware type used to check devices and boards.</param>
        /// <param name="firmwareFilePath">Describes the file path for firmware update.</param>
        Task<bool> SystemFirmwareUpdateModuleBroadcastAsync(BroadcastFirmwareType broadcastFirmwareType, string firmwareFilePath, System.IProgress<IFirmwareOperationProgress> firmwareOperationProgress);

        /// <summary>
        /// Updates the firmware of the whole system by selecting a ConverterBoardFirmwareType and a given file.
        /// </summary>
        /// <param name="converterBoardFirmwareType">Firmware type used to check devices and boards.</param>
        /// <param name="firmwareFilePath">Describes the file path for firmware update.</param>
        Task<bool> SystemFirmwareUpdateModuleBroadcastAsync(ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, System.IProgress<IFirmwareOperationProgress> firmwareOperationProgress);

        /// <summary>
        /// Updates the firmware of the whole system by selecting a ControllerBoardFirmwareType and a given file.
        /// </summary>
        /// <param name="controllerBoardFirmwareType">ControllerBoardFirmwareType.</param>
        /// <param name="firmwareFilePath">Describes the file path for firmware update.</param>
        Task<bool> SystemFirmwareUpdateModuleBroadcastAsync(ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, System.IProgress<IFirmwareOperationProgress> firmwareOperationProgress);
    }
}
