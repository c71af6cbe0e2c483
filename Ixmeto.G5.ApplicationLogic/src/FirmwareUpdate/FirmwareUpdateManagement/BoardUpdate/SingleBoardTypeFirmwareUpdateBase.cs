using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.G5.DeviceControl;
using StringResources = Ixmeto.G5.Resources.Resources.StringResources;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// What the controller and converter board updaters share: the preconditions, the write through a firmware loader,
/// the package loop and the result log.
/// </summary>
public abstract class SingleBoardTypeFirmwareUpdateBase : FirmwareUpdateBase
{
    protected SingleBoardTypeFirmwareUpdateBase(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory,
        IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwareUpdateLoggingHelper logHelper)
        : base(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, logHelper)
    {
    }

    /// <summary>
    /// Writes the firmware file through a loader bound to the firmware update interface of the board.
    /// </summary>
    protected async Task<bool> WriteFirmwareAsync(IFirmwareUpdate boardFirmwareUpdate, Enum firmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        using var firmwareStream = new FileStream(firmwareFilePath, FileMode.Open, FileAccess.Read);
        return await FirmwareLoaderFactory.CreateFirmwareLoader(boardFirmwareUpdate, firmwareType)
            .WriteFirmwareAsync(firmwareStream, CancellationToken.None, firmwareOperationProgress).ConfigureAwait(false);
    }

    /// <summary>
    /// Every firmware of the board in the package is written, unless it is marked to skip and no force is
    /// given; a failed one makes the result false without stopping the others.
    /// </summary>
    protected async Task<bool> UpdateEachFirmwareAsync(IEnumerable<FwUpdateManifestDto> updateInformationList, bool isForceUpdateChecked,
        Func<FwUpdateManifestDto, string> firmwareTypeName, Func<FwUpdateManifestDto, Task<bool>> writeFirmwareAsync,
        IProgress<IFirmwareOperationProgress> firmwareOperationProgress)
    {
        var overallUpdateWasSuccessful = true;
        firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));
        foreach (var updateInformation in updateInformationList)
        {
            var currentlyRunningFirmwareUpdate = updateInformation.G5DeviceType.DeviceTypeName() + " - " + firmwareTypeName(updateInformation);
            if (!updateInformation.SkipUpdate || isForceUpdateChecked)
            {
                LogHelper?.LogProgrammingFirmware(currentlyRunningFirmwareUpdate);
                FirmwareUpdateRelatedEvents.UpdateDataChanged(currentlyRunningFirmwareUpdate);
                overallUpdateWasSuccessful &= await writeFirmwareAsync(updateInformation).ConfigureAwait(false);
            }
            else
            {
                LogHelper?.LogSkippingFirmware(currentlyRunningFirmwareUpdate);
            }
        }

        LogResult(overallUpdateWasSuccessful);
        return overallUpdateWasSuccessful;
    }

    protected void CheckPreconditions(object board, string boardParameterName, string filePath)
    {
        if (!IsConnected)
        {
            throw new ArgumentException(StringResources.EstablishConnectionRequired);
        }
        if (board is null)
        {
            throw new ArgumentNullException(boardParameterName);
        }
        if (string.IsNullOrEmpty(filePath))
        {
            throw new ArgumentException($"{StringResources.EmptyFilePathNotAllowed}. {nameof(filePath)}");
        }
    }

    protected void LogResult(bool success)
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
