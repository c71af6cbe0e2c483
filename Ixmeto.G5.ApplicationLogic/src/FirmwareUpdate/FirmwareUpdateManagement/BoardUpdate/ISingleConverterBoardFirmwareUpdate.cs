using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.Common;
using System;
using System.Threading.Tasks;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// The interface <see cref="ISingleConverterBoardFirmwareUpdate"/> provides some updating methods which are just for a single converter board <see cref="IConverterBoard"/>.
/// </summary>
public interface ISingleConverterBoardFirmwareUpdate : IDisposable
{
    /// <summary>
    /// Method to update a single selected converter board <see cref="IConverterBoard"/>
    /// </summary>
    /// <param name="converterBoard">The controller board <see cref="IConverterBoard"/> to be updated, which was selected by the user on the firmware update gui.</param>
    /// <param name="converterBoardFirmwareType">The type of the converter board firmware <see cref="ConverterBoardFirmwareType"/> which is updating.</param>
    /// <param name="firmwareFilePath">The file path to the firmware (.g2f-File).</param>
    /// <param name="firmwareOperationProgress">The progress of the whole update, which is required to update the progress bar and the current board number.</param>
    /// <returns><see cref="bool"/>successful update or fail</returns>
    Task<bool> SingleSelectionConverterBoardUpdateAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress);

    /// <summary>
    /// Method to update a single selected converter board <see cref="IConverterBoard"/>.
    /// </summary>
    /// <param name="converterBoard">The controller board <see cref="IConverterBoard"/> to be updated, which was selected by the user on the firmware update gui.</param>
    /// <param name="converterBoardFirmwareType">The type of the converter board firmware <see cref="ConverterBoardFirmwareType"/> which is updating.</param>
    /// <param name="g5FirmwarePackageFilePath">The file path to the package (.g2z-File)</param>
    /// <param name="firmwareOperationProgress">The progress of the whole update, which is required to update the progress bar and the current board number.</param>
    /// <returns><see cref="bool"/>successful update or fail</returns>
    Task<bool> SingleSelectionConverterBoardUpdateFromPackageAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress);

    /// <summary>
    /// Method to update a single selected converter board <see cref="IConverterBoard"/>.
    /// </summary>
    /// <param name="converterBoard">The controller board <see cref="IConverterBoard"/> to be updated, which was selected by the user on the firmware update gui.</param>
    /// <param name="g5FirmwarePackageFilePath">The file path to the package (.g2z-File)</param>
    /// <param name="isForceUpdateChecked"><see langword="true"/> to ignore breaking changes within the package, otherwise <see langword="false"/></param>
    /// <param name="firmwareOperationProgress">The progress of the whole update, which is required to update the progress bar and the current board number.</param>
    /// <returns><see cref="bool"/>successful update or fail</returns>
    Task<bool> UpdateFirmwareFromPackageAsync(IConverterBoard converterBoard, string g5FirmwarePackageFilePath, bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress> firmwareOperationProgress);
    /// <summary>
    /// Writes one firmware file to a single converter board <see cref="IConverterBoard"/> without the start and result log lines;
    /// used by the updates that log for a whole list.
    /// </summary>
    Task<bool> SingleSelectionConverterBoardUpdateNoLogAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null);
}
