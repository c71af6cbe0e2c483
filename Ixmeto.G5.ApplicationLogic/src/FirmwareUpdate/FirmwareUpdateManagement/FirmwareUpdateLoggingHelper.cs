/*
 * Writes the info-level log lines for each stage of a firmware update: the start of a
 * whole-system, broadcast, per-device or single-board update, progress per component, skips,
 * cancellation, completion and the power-cycle notice. Each public method builds its message from
 * English resource strings fetched by key through GlobalResources.GetEnglishString. It joins them
 * with the paths, ids, enum names and counts it is given and passes the result to the injected
 * logger. Some public methods call others, so a single-board start also writes the selected board,
 * the firmware type and the programming line. No state is kept beyond the logger, so the methods
 * can be called in any order.
 */
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    public class FirmwareUpdateLoggingHelper : IFirmwareUpdateLoggingHelper
    {
        private readonly ILogging _logger;

        public FirmwareUpdateLoggingHelper(ILogging logger)
        {
            // A null logger is refused at construction with an ArgumentNullException, so the
            // helper cannot be built without one.
            _logger = logger ?? throw new ArgumentNullException();
        }

        /// <summary>
        /// This overload is for updates started from a package file. It writes the start line with
        /// the file path, then the selected and installed package ids through LogPackageIds.
        /// </summary>
        public void LogStartingWholeSystemUpdate(string selectedFirmwarePackageId, string installedFirmwarePackageId,
            string actualFirmwareFilePath)
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("StartingPackageUpdateWithFileColumn") + " " +
                             actualFirmwareFilePath);
            LogPackageIds(selectedFirmwarePackageId, installedFirmwarePackageId);
        }

        /// <summary>
        /// This works like the overload above, but the start line uses a different resource key and
        /// carries no file path.
        /// </summary>
        public void LogStartingWholeSystemUpdate(string selectedFirmwarePackageId, string installedFirmwarePackageId)
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("StartingPackageUpdateColumn"));
            LogPackageIds(selectedFirmwarePackageId, installedFirmwarePackageId);
        }

        public void LogStartingFirmwareBroadcast(BroadcastFirmwareType broadcastFirmwareType,
            FwUpdateManifestDto updateInformation, string filePath)
        {
            // The broadcast type appears twice in different forms: here as the name of the G5
            // device type it maps to, quoted with a Broadcast suffix, and on the next line as its
            // EnumFirmwareType value.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} \"{broadcastFirmwareType.ToG5DeviceType().DeviceTypeName()} Broadcast\" {GlobalResources.GetEnglishString("FirmwareUpdateWithFileColumn")} {filePath}");
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("SelectedFirmwareType")}: {broadcastFirmwareType.ToEnumFirmwareType()}");
        }

        public void LogStartingDeviceSingleUpdateForAllControllerBoards(string firmwareFilePath, IDevice device,
            ControllerBoardFirmwareType controllerBoardFirmwareType)
        {
            // The device name comes from the device's G5DeviceType. The firmware type on the next
            // line is written with the enum's default ToString, not with FirmwareTypeName.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} {device.G5DeviceType.DeviceTypeName()} {GlobalResources.GetEnglishString("FirmwareUpdateForAllControllerBoardsWithFileColumn")} {firmwareFilePath}");
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("SelectedFirmwareType")}: {controllerBoardFirmwareType}");
        }

        public void LogStartingDeviceSingleUpdateForAllControllerBoardsFromPackage(string firmwareFilePath, IDevice device,
            ControllerBoardFirmwareType controllerBoardFirmwareType)
        {
            // This differs from the method above only in its resource key, which marks the file as
            // coming from a package.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} {device.G5DeviceType.DeviceTypeName()} {GlobalResources.GetEnglishString("FirmwareUpdateForAllControllerBoardsFromPackageWithFileColumn")} {firmwareFilePath}");
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("SelectedFirmwareType")}: {controllerBoardFirmwareType}");
        }

        /// <summary>
        /// These are the converter-board counterparts of the two controller-board methods above,
        /// each with its own resource key.
        /// </summary>
        public void LogStartingDeviceSingleUpdateForAllConverterBoards(string firmwareFilePath, IDevice device,
            ConverterBoardFirmwareType converterBoardFirmwareType)
        {
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} {device.G5DeviceType.DeviceTypeName()} {GlobalResources.GetEnglishString("FirmwareUpdateForAllConverterBoardsWithFileColumn")} {firmwareFilePath}");
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("SelectedFirmwareType")}: {converterBoardFirmwareType}");
        }

        public void LogStartingDeviceSingleUpdateForAllConverterBoardsFromPackage(string firmwareFilePath, IDevice device,
            ConverterBoardFirmwareType converterBoardFirmwareType)
        {
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} {device.G5DeviceType.DeviceTypeName()} {GlobalResources.GetEnglishString("FirmwareUpdateForAllConverterBoardsFromPackageWithFileColumn")} {firmwareFilePath}");
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("SelectedFirmwareType")}: {converterBoardFirmwareType}");
        }

        public void LogStartingDeviceUpdateAllAvailableBoards(string firmwareFilePath, IDevice device)
        {
            // This writes a single line with no firmware type, because every board available on
            // the device is included.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} {device.G5DeviceType.DeviceTypeName()} {GlobalResources.GetEnglishString("FirmwareUpdateForAllAvailableBoardsWithFileColumn")} {firmwareFilePath}");
        }

        public void LogStartingSingleSelectionControllerBoardUpdate(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType,
            string actualFirmwareFilePath, string currentlyRunningFirmwareUpdateString)
        {
            // The board is read through a null-conditional, so a null board leaves the device type
            // name empty in this line.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} {controllerBoard?.CommonDeviceType.DeviceTypeName()} {GlobalResources.GetEnglishString("FirmwareUpdateWithFileColumn")} {actualFirmwareFilePath}");
            // This adds the selected board and the firmware type, named with FirmwareTypeName, and
            // then the programming line for the running update string.
            LogSingleSelectionUpdate(controllerBoard, controllerBoardFirmwareType.FirmwareTypeName());
            LogProgrammingFirmware(currentlyRunningFirmwareUpdateString);
        }

        public void LogStartingSingleSelectionConverterBoardUpdate(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType,
            string actualFirmwareFilePath, string currentlyRunningFirmwareUpdateString)
        {
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("Starting")} {converterBoard?.CommonDeviceType.DeviceTypeName()} {GlobalResources.GetEnglishString("FirmwareUpdateWithFileColumn")} {actualFirmwareFilePath}");
            LogSingleSelectionUpdate(converterBoard, converterBoardFirmwareType.FirmwareTypeName());
            LogProgrammingFirmware(currentlyRunningFirmwareUpdateString);
        }

        public void LogStartingSingleSelectionControllerBoardFirmwareUpdateFromPackage(IControllerBoard controllerBoard, string actualFirmwareFilePath)
        {
            // Only the file path is written, after a resource string that covers all
            // controller-board firmware types from a package.
            _logger?.LogInfo(GlobalResources.GetEnglishString("FirmwareUpdateAllControllerBoardFirmwareTypesFromPackageWithFileColumn") + " : " + actualFirmwareFilePath);
        }

        public void LogStartingSingleSelectionConverterBoardFirmwareUpdateFromPackage(IConverterBoard converterBoard, string actualFirmwareFilePath)
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("FirmwareUpdateAllConverterBoardFirmwareTypesFromPackageWithFileColumn") + " : " + actualFirmwareFilePath);
        }

        /// <summary>
        /// This writes two lines: the board as formatted by FormatSelectedBoardString, and the
        /// firmware type string as given. selectedBoard must be non-null, because its DeviceId is
        /// read before formatting.
        /// </summary>
        public void LogSingleSelectionUpdate(ICommonBoard selectedBoard, string selectedFirmwareType)
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("SelectedBoardType") + ": " +
                             FormatSelectedBoardString(selectedBoard.DeviceId, selectedBoard));
            _logger?.LogInfo(GlobalResources.GetEnglishString("SelectedFirmwareType") + ": " + selectedFirmwareType);
        }

        public void LogWholeSystemDetailedInformation(bool isForceUpdateChecked,
            List<FwUpdateManifestDto> fwUpdateManifestDtos)
        {
            // The count summary is written only when at least one entry is marked SkipUpdate and
            // force update is off. An empty list makes Any false, so nothing is written. A null
            // list makes Any throw.
            if (fwUpdateManifestDtos.Any(d => d.SkipUpdate) && !isForceUpdateChecked)
            {
                var totalNumberOfUpdates = fwUpdateManifestDtos.Count;
                // Example: with 5 entries of which 2 have SkipUpdate, the line reports a total of
                // 5, 3 carried out and 2 skipped.
                var numberOfSkippedUpdates = fwUpdateManifestDtos.Where(d => d.SkipUpdate).ToList().Count();

                _logger?.LogInfo($"{GlobalResources.GetEnglishString("TotalNumberOfUpdateComponents")} {totalNumberOfUpdates}, {GlobalResources.GetEnglishString("NumberOfCarriedOutUpdates")} {totalNumberOfUpdates - numberOfSkippedUpdates}, {GlobalResources.GetEnglishString("NumberOfSkippedUpdates")} {numberOfSkippedUpdates}");
            }

            // When forcing, skip flags are ignored, so no count line is written, only the
            // force-enabled notice.
            if (isForceUpdateChecked)
            {
                _logger?.LogInfo(GlobalResources.GetEnglishString("ForceUpdate") + " " +
                                 GlobalResources.GetEnglishString("Enabled"));
            }
        }

        public void LogProgrammingFirmwareWithNumberOfList(string currentlyRunningFirmwareUpdate, int activeInformationCounter, int numberOfUpdates)
        {
            // The counter and total are written as given, with nothing checked. Passing 2 and 5
            // yields "... 2 of 5: " followed by the component string.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("FirmwareUpdateInProgressWithComponents")} {activeInformationCounter} of {numberOfUpdates}: {currentlyRunningFirmwareUpdate}");
        }

        public void LogProgrammingFirmware(string currentlyRunningFirmwareUpdate)
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("ProgrammingFirmware") + ": " +
                             currentlyRunningFirmwareUpdate);
        }

        public void LogSkippingFirmware(string currentlyRunningFirmwareUpdateString)
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("Skipping") + " " + currentlyRunningFirmwareUpdateString);
        }

        public void LogSkippingAllFirmwareUpdates()
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("AllFirmwareUpdatesBeingSkipped"));
        }

        public void LogFirmwareUpdateCancelled(string currentlyRunningFirmwareUpdateString)
        {
            // This writes the canceled message, then the last successfully loaded component,
            // ending with a period.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("FirmwarePackageUpdateCanceled")} {GlobalResources.GetEnglishString("LastSuccessfullyLoaded")}: {currentlyRunningFirmwareUpdateString}.");
        }

        public void LogProgrammingFirmwareUpdateCompleted()
        {
            // Both completion methods share the ProgrammingFirmware prefix used by
            // LogProgrammingFirmware, so the result reads as the last programming line.
            _logger?.LogInfo(GlobalResources.GetEnglishString("ProgrammingFirmware") + ": " +
                             GlobalResources.GetEnglishString("UpdateCompleted"));
        }

        public void LogProgrammingFirmwareUpdateCompletedWithError()
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("ProgrammingFirmware") + ": " +
                             GlobalResources.GetEnglishString("UpdateCompletedWithError"));
        }

        public void LogWhenUpdateFinishedPowerCycleIsRequired()
        {
            _logger?.LogInfo(GlobalResources.GetEnglishString("FirmwareUpdatePowerCycle"));
        }

        public void LogExtractControllerBoardComponentFromPackage(ControllerBoardFirmwareType controllerBoardFirmwareType, string actualFirmwareFilePath)
        {
            // The component type and the package path are each wrapped in double quotes.
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("ExtractingFirmwareComponentOfType")} \"{controllerBoardFirmwareType.FirmwareTypeName()}\" {GlobalResources.GetEnglishString("FromTheFirmwarePackage")} \"{actualFirmwareFilePath}\"");
        }

        public void LogExtractConverterBoardComponentFromPackage(ConverterBoardFirmwareType converterBoardFirmwareType, string actualFirmwareFilePath)
        {
            _logger?.LogInfo($"{GlobalResources.GetEnglishString("ExtractingFirmwareComponentOfType")} \"{converterBoardFirmwareType.FirmwareTypeName()}\" {GlobalResources.GetEnglishString("FromTheFirmwarePackage")} \"{actualFirmwareFilePath}\"");
        }

        private string FormatSelectedBoardString(ushort deviceId, ICommonBoard board)
        {
            // Example: deviceId 3 and board id 1 give "Device #3 | " followed by the board's type
            // name and " #1".
            return $"Device #{deviceId} | {board.CommonDeviceType.DeviceTypeName()} #{board.BoardId}";
        }

        private void LogPackageIds(string selectedFirmwarePackageId, string installedSystemFirmwarePackageId)
        {
            // Each id gets its own line, the selected one first and then the installed one.
            _logger?.LogInfo(GlobalResources.GetEnglishString("SelectedPackageId") + " " + selectedFirmwarePackageId);
            _logger?.LogInfo(GlobalResources.GetEnglishString("InstalledPackageId") + " " + installedSystemFirmwarePackageId);
        }

        public void LogSelectedFirmwarePackageBeforeUpdate(string actualFirmwareFilePath, string selectedFirmwarePackageId, string installedFirmwarePackageId)
        {
            // Only the file path is written to the log.
            _logger?.LogInfo(GlobalResources.GetEnglishString("SelectedFirmwarePackageFileColumn") + " " + actualFirmwareFilePath);
        }
    }
}
