/*
 * Updates the firmware of one controller board in three ways: from a single firmware file, from
 * one firmware type taken out of a package, or from every controller-board entry of a package.
 * Each public method first runs CheckPreconditions, which needs a connection, a non-null board and
 * a non-empty path. Every write ends in the base WriteFirmwareAsync, which opens the file and
 * streams it through a loader built for the board's firmware update interface and firmware type.
 * The package methods only get file paths through G5ManifestUpdater and then call the single-file
 * methods, so writing happens in one place.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// Updates the firmware of one selected controller board, from a firmware file or from a firmware package.
/// </summary>
public class SingleControllerBoardFirmwareUpdate : SingleBoardTypeFirmwareUpdateBase, ISingleControllerBoardFirmwareUpdate
{
    public SingleControllerBoardFirmwareUpdate(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory,
        IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwareUpdateLoggingHelper logHelper)
        : base(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, logHelper)
    {
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionControllerBoardUpdateAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        // Throws before anything is logged or announced; only an empty path is rejected, so a
        // missing file first fails when WriteFirmwareAsync opens it.
        CheckPreconditions(controllerBoard, nameof(controllerBoard), firmwareFilePath);
        // The label is the device type name, then " - ", then the firmware type name;
        // UpdateEachFirmwareAsync builds the labels of package entries the same way.
        var currentlyRunningFirmwareUpdate = controllerBoard.CommonDeviceType.DeviceTypeName() + " - " + controllerBoardFirmwareType.FirmwareTypeName();
        LogHelper?.LogStartingSingleSelectionControllerBoardUpdate(controllerBoard, controllerBoardFirmwareType, firmwareFilePath, currentlyRunningFirmwareUpdate);
        FirmwareUpdateRelatedEvents.UpdateDataChanged(currentlyRunningFirmwareUpdate);
        // Records, in its broadcast form, which firmware type the loader is about to write; the
        // NoLog method used by the package loop does not set it.
        FirmwareUpdateRelatedEvents.SetLastFirmwareLoaderUpdateType(FirmwareTypeConverter.ConvertToBroadcastFirmwareType(controllerBoardFirmwareType));
        // Progress starts at 0.0 in the Prepare state, and the same reporter, which may be null,
        // is then handed on to the loader.
        firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));

        var success = await WriteFirmwareAsync(controllerBoard.ControllerBoardFirmwareUpdate, controllerBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
        // Logs completion with or without error according to the write result, which is returned
        // unchanged.
        LogResult(success);
        return success;
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionControllerBoardUpdateFromPackageAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(controllerBoard, nameof(controllerBoard), g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionControllerBoardFirmwareUpdateFromPackage(controllerBoard, g5FirmwarePackageFilePath);
        // If G5ManifestUpdater is null or the package has no entry for this firmware type,
        // updateInformation is null and the method returns false without writing.
        var updateInformation = G5ManifestUpdater?.ExtractSpecificUpdateInformation(controllerBoard, controllerBoardFirmwareType, g5FirmwarePackageFilePath, System.FirmwareVersionsOverview);
        // When nothing was found, a null file path is logged.
        LogHelper?.LogExtractControllerBoardComponentFromPackage(controllerBoardFirmwareType, updateInformation?.FirmwareFilePath);

        // A package without this firmware type updates nothing.
        return updateInformation != null
            && await SingleSelectionControllerBoardUpdateAsync(controllerBoard, controllerBoardFirmwareType, updateInformation.FirmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> UpdateFirmwareFromPackageAsync(IControllerBoard controllerBoard, string g5FirmwarePackageFilePath, bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(controllerBoard, nameof(controllerBoard), g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionControllerBoardFirmwareUpdateFromPackage(controllerBoard, g5FirmwarePackageFilePath);
        // Keeps only controller-board entries; unlike the single-type package method, a missing
        // G5ManifestUpdater throws ArgumentNullException here instead of returning false.
        var updateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, System.FirmwareVersionsOverview)
            .Where(updateInformation => updateInformation.G5DeviceType == G5DeviceType.ControllerBoard)
            .ToList() ?? throw new ArgumentNullException(nameof(G5ManifestUpdater));

        // The manifest firmware type of each entry is converted to a controller firmware type,
        // both for its label and for the write. The NoLog method is used because
        // UpdateEachFirmwareAsync logs and announces each entry itself. For example, two entries,
        // one marked SkipUpdate and no force, give a single write whose result is returned; an
        // empty list returns true.
        return await UpdateEachFirmwareAsync(updateInformationList, isForceUpdateChecked,
            updateInformation => ManifestEnumConverterHelper.ConvertToControllerBoardFirmwareType(updateInformation.FirmwareType).FirmwareTypeName(),
            updateInformation => SingleSelectionControllerBoardUpdateNoLogAsync(controllerBoard, ManifestEnumConverterHelper.ConvertToControllerBoardFirmwareType(updateInformation.FirmwareType), updateInformation.FirmwareFilePath, firmwareOperationProgress),
            firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionControllerBoardUpdateNoLogAsync(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null)
    {
        // This check runs again for every package entry, so a connection lost between entries
        // throws instead of writing.
        CheckPreconditions(controllerBoard, nameof(controllerBoard), firmwareFilePath);
        // No label, event or Prepare report is produced here; the progress reporter defaults to
        // null and is passed on as given.
        return await WriteFirmwareAsync(controllerBoard.ControllerBoardFirmwareUpdate, controllerBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }
}
