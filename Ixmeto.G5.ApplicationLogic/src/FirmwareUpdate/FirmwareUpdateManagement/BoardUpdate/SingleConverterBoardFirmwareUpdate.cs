/*
 * Updates the firmware of one converter board from a single firmware file, from one firmware type
 * found in a package, or from all converter-board entries of a package. Every public method starts
 * with CheckPreconditions, which requires a connection, a non-null board and a non-empty path.
 * Every write goes through the base WriteFirmwareAsync, which opens the file and streams it
 * through a loader made for the board's converter firmware update interface and the firmware type.
 * The package methods resolve file paths with G5ManifestUpdater and delegate to the single-file
 * methods, so the write itself is not duplicated.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// Updates the firmware of one selected converter board, from a firmware file or from a firmware package.
/// </summary>
public class SingleConverterBoardFirmwareUpdate : SingleBoardTypeFirmwareUpdateBase, ISingleConverterBoardFirmwareUpdate
{
    public SingleConverterBoardFirmwareUpdate(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory,
        IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwareUpdateLoggingHelper logHelper)
        : base(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, logHelper)
    {
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionConverterBoardUpdateAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        // Throws before any logging or event; only an empty path is refused, so a file that does
        // not exist fails later when it is opened for reading.
        CheckPreconditions(converterBoard, nameof(converterBoard), firmwareFilePath);
        // The label joins the device type name and the firmware type name with " - ", in the same
        // form the package loop uses for its entries.
        var currentlyRunningFirmwareUpdate = converterBoard.CommonDeviceType.DeviceTypeName() + " - " + converterBoardFirmwareType.FirmwareTypeName();
        LogHelper?.LogStartingSingleSelectionConverterBoardUpdate(converterBoard, converterBoardFirmwareType, firmwareFilePath, currentlyRunningFirmwareUpdate);
        FirmwareUpdateRelatedEvents.UpdateDataChanged(currentlyRunningFirmwareUpdate);
        // Stores the firmware type, converted to its broadcast form, as the last loader update
        // type; the NoLog method called by the package loop leaves it unchanged.
        FirmwareUpdateRelatedEvents.SetLastFirmwareLoaderUpdateType(FirmwareTypeConverter.ConvertToBroadcastFirmwareType(converterBoardFirmwareType));
        // Progress is reset to 0.0 in the Prepare state before the write, and the reporter, which
        // may be null, then goes to the loader.
        firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));

        var success = await WriteFirmwareAsync(converterBoard.ConverterBoardFirmwareUpdate, converterBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
        // The result is logged as completed or completed with error and returned as it is.
        LogResult(success);
        return success;
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionConverterBoardUpdateFromPackageAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(converterBoard, nameof(converterBoard), g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionConverterBoardFirmwareUpdateFromPackage(converterBoard, g5FirmwarePackageFilePath);
        // A null G5ManifestUpdater, or a package without an entry for this firmware type, leaves
        // updateInformation null, so the method returns false and nothing is written.
        var updateInformation = G5ManifestUpdater?.ExtractSpecificUpdateInformation(converterBoard, converterBoardFirmwareType, g5FirmwarePackageFilePath, System.FirmwareVersionsOverview);
        // When no entry was found, a null file path is logged.
        LogHelper?.LogExtractConverterBoardComponentFromPackage(converterBoardFirmwareType, updateInformation?.FirmwareFilePath);

        // A package without this firmware type updates nothing.
        return updateInformation != null
            && await SingleSelectionConverterBoardUpdateAsync(converterBoard, converterBoardFirmwareType, updateInformation.FirmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> UpdateFirmwareFromPackageAsync(IConverterBoard converterBoard, string g5FirmwarePackageFilePath, bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        CheckPreconditions(converterBoard, nameof(converterBoard), g5FirmwarePackageFilePath);
        LogHelper?.LogStartingSingleSelectionConverterBoardFirmwareUpdateFromPackage(converterBoard, g5FirmwarePackageFilePath);
        // Only converter-board entries are kept; a null G5ManifestUpdater throws
        // ArgumentNullException here, whereas the single-type package method returns false.
        var updateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, System.FirmwareVersionsOverview)
            .Where(updateInformation => updateInformation.G5DeviceType == G5DeviceType.ConverterBoard)
            .ToList() ?? throw new ArgumentNullException(nameof(G5ManifestUpdater));

        // Each entry's manifest firmware type is converted to a converter firmware type for its
        // label and for its write. The NoLog method is used because UpdateEachFirmwareAsync
        // already logs and announces every entry. For example, three entries, all marked
        // SkipUpdate, with force checked, give three writes, and one false result makes the whole
        // result false; without force, nothing is written and the result is true.
        return await UpdateEachFirmwareAsync(updateInformationList, isForceUpdateChecked,
            updateInformation => ManifestEnumConverterHelper.ConvertToConverterBoardFirmwareType(updateInformation.FirmwareType).FirmwareTypeName(),
            updateInformation => SingleSelectionConverterBoardUpdateNoLogAsync(converterBoard, ManifestEnumConverterHelper.ConvertToConverterBoardFirmwareType(updateInformation.FirmwareType), updateInformation.FirmwareFilePath, firmwareOperationProgress),
            firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> SingleSelectionConverterBoardUpdateNoLogAsync(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress = null)
    {
        // The preconditions are rechecked for each package entry, so a connection lost during the
        // loop throws before the next write.
        CheckPreconditions(converterBoard, nameof(converterBoard), firmwareFilePath);
        // No label, event or Prepare report is produced; the optional progress reporter is passed
        // through unchanged.
        return await WriteFirmwareAsync(converterBoard.ConverterBoardFirmwareUpdate, converterBoardFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(false);
    }
}
