using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using StringResources = Ixmeto.G5.Resources.Resources.StringResources;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// Updates the firmware of one selected controller board, from a firmware file or from a firmware package.
/// </summary>
public class SingleControllerBoardFirmwareUpdate : FirmwareUpdateBase, ISingleControllerBoardFirmwareUpdate
{
    public SingleControllerBoardFirmwareUpdate(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory,
        IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwareUpdateLoggingHelper logHelper)
        : base(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, logHelper)
    {
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionControllerBoardUpdateAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(controllerBoard, firmwareFilePath);
        var currentlyRunningFirmwareUpdate = controllerBoard.CommonDeviceType.DeviceTypeName() + " - " + controllerBoardFirmwareType.FirmwareTypeName();
        LogHelper?.LogStartingSingleSelectionControllerBoardUpdate(controllerBoard, controllerBoardFirmwareType, firmwareFilePath, currentlyRunningFirmwareUpdate);
        FirmwareUpdateRelatedEvents.UpdateDataChanged(currentlyRunningFirmwareUpdate);
        FirmwareUpdateRelatedEvents.SetLastFirmwareLoaderUpdateType(FirmwareTypeConverter.ConvertToBroadcastFirmwareType(controllerBoardFirmwareType));
        firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));

        var success = await WriteFirmwareAsync(controllerBoard, controllerBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
        LogResult(success);
        return success;
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionControllerBoardUpdateFromPackageAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(controllerBoard, g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionControllerBoardFirmwareUpdateFromPackage(controllerBoard, g5FirmwarePackageFilePath);
        var updateInformation = G5ManifestUpdater?.ExtractSpecificUpdateInformation(controllerBoard, controllerBoardFirmwareType, g5FirmwarePackageFilePath, System.FirmwareVersionsOverview);
        LogHelper?.LogExtractControllerBoardComponentFromPackage(controllerBoardFirmwareType, updateInformation?.FirmwareFilePath);

        // A package without this firmware type updates nothing.
        return updateInformation != null
            && await SingleSelectionControllerBoardUpdateAsync(controllerBoard, controllerBoardFirmwareType, updateInformation.FirmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> UpdateFirmwareFromPackageAsync(IControllerBoard controllerBoard, string g5FirmwarePackageFilePath, bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(controllerBoard, g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionControllerBoardFirmwareUpdateFromPackage(controllerBoard, g5FirmwarePackageFilePath);
        var updateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, System.FirmwareVersionsOverview)
            .Where(updateInformation => updateInformation.G5DeviceType == G5DeviceType.ControllerBoard)
            .ToList() ?? throw new ArgumentNullException(nameof(G5ManifestUpdater));

        // Every firmware of the board in the package is written, unless it is marked to skip and no force is
        // given; a failed one makes the result false without stopping the others.
        var overallUpdateWasSuccessful = true;
        firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));
        foreach (var updateInformation in updateInformationList)
        {
            var firmwareType = ManifestEnumConverterHelper.ConvertToControllerBoardFirmwareType(updateInformation.FirmwareType);
            var currentlyRunningFirmwareUpdate = updateInformation.G5DeviceType.DeviceTypeName() + " - " + firmwareType.FirmwareTypeName();
            if (!updateInformation.SkipUpdate || isForceUpdateChecked)
            {
                LogHelper?.LogProgrammingFirmware(currentlyRunningFirmwareUpdate);
                FirmwareUpdateRelatedEvents.UpdateDataChanged(currentlyRunningFirmwareUpdate);
                overallUpdateWasSuccessful &= await SingleSelectionControllerBoardUpdateNoLogAsync(controllerBoard, firmwareType, updateInformation.FirmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
            }
            else
            {
                LogHelper?.LogSkippingFirmware(currentlyRunningFirmwareUpdate);
            }
        }

        LogResult(overallUpdateWasSuccessful);
        return overallUpdateWasSuccessful;
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionControllerBoardUpdateNoLogAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null)
    {
        CheckPreconditions(controllerBoard, firmwareFilePath);
        return await WriteFirmwareAsync(controllerBoard, controllerBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <summary>
    /// Writes the firmware file through a loader bound to the firmware update interface of the board.
    /// </summary>
    private async Task<bool> WriteFirmwareAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        using var firmwareStream = new FileStream(firmwareFilePath, FileMode.Open, FileAccess.Read);
        return await FirmwareLoaderFactory.CreateFirmwareLoader(controllerBoard.ControllerBoardFirmwareUpdate, controllerBoardFirmwareType)
            .WriteFirmwareAsync(firmwareStream, CancellationToken.None, firmwareOperationProgress).ConfigureAwait(false);
    }

    private void CheckPreconditions(IControllerBoard controllerBoard, string filePath)
    {
        if (!IsConnected)
        {
            throw new ArgumentException(StringResources.EstablishConnectionRequired);
        }
        if (controllerBoard is null)
        {
            throw new ArgumentNullException(nameof(controllerBoard));
        }
        if (string.IsNullOrEmpty(filePath))
        {
            throw new ArgumentException($"{StringResources.EmptyFilePathNotAllowed}. {nameof(filePath)}");
        }
    }

    private void LogResult(bool success)
    {
        if (success)
        {
            LogHelper?.LogProgrammingFirmwareUpdateCompleted();
        }
        else
        {
            LogHelper?.LogProgrammingFirmwareUpdateCompletedWithError();
        }
    }
}
