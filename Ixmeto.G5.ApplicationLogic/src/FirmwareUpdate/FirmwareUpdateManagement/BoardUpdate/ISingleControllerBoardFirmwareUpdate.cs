using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.Common;
using System;
using System.Threading.Tasks;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// The interface <see cref="ISingleControllerBoardFirmwareUpdate"/> provides some updating method which is just for a single controller board <see cref="IControllerBoard"/>.
/// </summary>
public interface ISingleControllerBoardFirmwareUpdate : IDisposable
{
    /// <summary>
    /// method to update a single selected controller board <see cref="IControllerBoard"/>
    /// </summary>
    /// <param name="controllerBoard">The controller board <see cref="IControllerBoard"/> to be updated, which was selected by the user on the firmware update gui.</param>
    /// <param name="controllerBoardFirmwareType">The type of the controller board firmware <see cref="ControllerBoardFirmwareType"/> which is updating.</param>
    /// <param name="firmwareFilePath">The file path to the firmware (.g1f-File).</param>
    /// <param name="firmwareOperationProgress">The progress of the whole update, which is required to update the progress bar and the current board number.</param>
    /// <returns><see cref="bool"/>successful update or fail</returns>
    Task<bool> SingleSelectionControllerBoardUpdateAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress);

    /// <summary>
    /// Method to update a single selected controller board <see cref="IControllerBoard"/>
    /// </summary>
    /// <param name="controllerBoard">The controller board <see cref="IControllerBoard"/> to be updated, which was selected by the user on the firmware update gui.</param>
    /// <param name="controllerBoardFirmwareType">The type of the controller board firmware <see cref="ControllerBoardFirmwareType"/> which is updating.</param>
    /// <param name="g5FirmwarePackageFilePath">The file path to the package (.g1z-File)</param>
    /// <param name="firmwareOperationProgress">The progress of the whole update, which is required to update the progress bar and the current board number.</param>
    /// <returns><see cref="bool"/>successful update or fail</returns>
    Task<bool> SingleSelectionControllerBoardUpdateFromPackageAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress);

    /// <summary>
    /// Method to update a single selected controller board <see cref="IControllerBoard"/>
    /// </summary>
    /// <param name="controllerBoard">The controller board <see cref="IControllerBoard"/> to be updated, which was selected by the user on the firmware update gui.</param>
    /// <param name="g5FirmwarePackageFilePath">The file path to the package (.g1z-File)</param>
    /// <param name="isForceUpdateChecked"><see langword="true"/> to ignore breaking changes within the package, otherwise <see langword="false"/></param>
    /// <param name="firmwareOperationProgress">The progress of the whole update, which is required to update the progress bar and the current board number.</param>
    /// <returns><see cref="bool"/>successful update or fail</returns>
    Task<bool> UpdateFirmwareFromPackageAsync(IControllerBoard controllerBoard, string g5FirmwarePackageFilePath, bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress> firmwareOperationProgress);
    /// <summary>
    /// Writes one firmware file to a single controller board <see cref="IControllerBoard"/> without the start and result log lines;
    /// used by the updates that log for a whole list.
    /// </summary>
    Task<bool> SingleSelectionControllerBoardUpdateNoLogAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null);
}
