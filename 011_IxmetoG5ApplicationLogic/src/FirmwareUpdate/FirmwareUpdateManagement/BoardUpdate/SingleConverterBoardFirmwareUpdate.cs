using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using StringResources = Ixmeto.G5.Resources.Resources.StringResources;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// Updates the firmware of one selected converter board, from a firmware file or from a firmware package.
/// </summary>
public class SingleConverterBoardFirmwareUpdate : FirmwareUpdateBase, ISingleConverterBoardFirmwareUpdate
{
    public SingleConverterBoardFirmwareUpdate(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory,
        IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwareUpdateLoggingHelper logHelper)
        : base(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, logHelper)
    {
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionConverterBoardUpdateAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(converterBoard, firmwareFilePath);
        var currentlyRunningFirmwareUpdate = converterBoard.CommonDeviceType.DeviceTypeName() + " - " + converterBoardFirmwareType.FirmwareTypeName();
        LogHelper?.LogStartingSingleSelectionConverterBoardUpdate(converterBoard, converterBoardFirmwareType, firmwareFilePath, currentlyRunningFirmwareUpdate);
        FirmwareUpdateRelatedEvents.UpdateDataChanged(currentlyRunningFirmwareUpdate);
        FirmwareUpdateRelatedEvents.SetLastFirmwareLoaderUpdateType(FirmwareTypeConverter.ConvertToBroadcastFirmwareType(converterBoardFirmwareType));
        firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));

        var success = await WriteFirmwareAsync(converterBoard, converterBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
        LogResult(success);
        return success;
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionConverterBoardUpdateFromPackageAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(converterBoard, g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionConverterBoardFirmwareUpdateFromPackage(converterBoard, g5FirmwarePackageFilePath);
        var updateInformation = G5ManifestUpdater?.ExtractSpecificUpdateInformation(converterBoard, converterBoardFirmwareType, g5FirmwarePackageFilePath, System.FirmwareVersionsOverview);
        LogHelper?.LogExtractConverterBoardComponentFromPackage(converterBoardFirmwareType, updateInformation?.FirmwareFilePath);

        // A package without this firmware type updates nothing.
        return updateInformation != null
            && await SingleSelectionConverterBoardUpdateAsync(converterBoard, converterBoardFirmwareType, updateInformation.FirmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> UpdateFirmwareFromPackageAsync(IConverterBoard converterBoard, string g5FirmwarePackageFilePath, bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(converterBoard, g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionConverterBoardFirmwareUpdateFromPackage(converterBoard, g5FirmwarePackageFilePath);
        var updateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, System.FirmwareVersionsOverview)
            .Where(updateInformation => updateInformation.G5DeviceType == G5DeviceType.ConverterBoard)
            .ToList() ?? throw new ArgumentNullException(nameof(G5ManifestUpdater));

        // Every firmware of the board in the package is written, unless it is marked to skip and no force is
        // given; a failed one makes the result false without stopping the others.
        var overallUpdateWasSuccessful = true;
        firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));
        foreach (var updateInformation in updateInformationList)
        {
            var firmwareType = ManifestEnumConverterHelper.ConvertToConverterBoardFirmwareType(updateInformation.FirmwareType);
            var currentlyRunningFirmwareUpdate = updateInformation.G5DeviceType.DeviceTypeName() + " - " + firmwareType.FirmwareTypeName();
            if (!updateInformation.SkipUpdate || isForceUpdateChecked)
            {
                LogHelper?.LogProgrammingFirmware(currentlyRunningFirmwareUpdate);
                FirmwareUpdateRelatedEvents.UpdateDataChanged(currentlyRunningFirmwareUpdate);
                overallUpdateWasSuccessful &= await SingleSelectionConverterBoardUpdateNoLogAsync(converterBoard, firmwareType, updateInformation.FirmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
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
    public async Task<bool> SingleSelectionConverterBoardUpdateNoLogAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null)
    {
        CheckPreconditions(converterBoard, firmwareFilePath);
        return await WriteFirmwareAsync(converterBoard, converterBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <summary>
    /// Writes the firmware file through a loader bound to the firmware update interface of the board.
    /// </summary>
    private async Task<bool> WriteFirmwareAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        using var firmwareStream = new FileStream(firmwareFilePath, FileMode.Open, FileAccess.Read);
        return await FirmwareLoaderFactory.CreateFirmwareLoader(converterBoard.ConverterBoardFirmwareUpdate, converterBoardFirmwareType)
            .WriteFirmwareAsync(firmwareStream, CancellationToken.None, firmwareOperationProgress).ConfigureAwait(false);
    }

    private void CheckPreconditions(IConverterBoard converterBoard, string filePath)
    {
        if (!IsConnected)
        {
            throw new ArgumentException(StringResources.EstablishConnectionRequired);
        }
        if (converterBoard is null)
        {
            throw new ArgumentNullException(nameof(converterBoard));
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
