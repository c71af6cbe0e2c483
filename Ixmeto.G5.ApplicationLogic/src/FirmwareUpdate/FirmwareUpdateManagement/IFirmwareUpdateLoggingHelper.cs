/*
 * Writes log entries for firmware updates, with one method per stage or scope. These cover
 * whole-system, broadcast, per-device and single-board starts, package extraction, programming and
 * skipping of each item, and messages for completion, errors, cancellation and power cycles. Every
 * method returns void, so logging reports nothing back to the caller.
 */
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    public interface IFirmwareUpdateLoggingHelper
    {
        void LogStartingWholeSystemUpdate(string selectedFirmwarePackageId, string installedFirmwarePackageId, string actualFirmwareFilePath);
        /// <summary>
        /// This overload leaves out the firmware file path that the other one takes.
        /// </summary>
        void LogStartingWholeSystemUpdate(string selectedFirmwarePackageId, string installedFirmwarePackageId);
        /// <summary>
        /// A broadcast start takes the firmware type, the manifest DTO for that update and the file
        /// path.
        /// </summary>
        void LogStartingFirmwareBroadcast(BroadcastFirmwareType broadcastFirmwareType, FwUpdateManifestDto updateInformation, string filePath);
        void LogStartingDeviceSingleUpdateForAllControllerBoards(string firmwareFilePath, IDevice device, ControllerBoardFirmwareType controllerBoardFirmwareType);
        void LogStartingDeviceSingleUpdateForAllControllerBoardsFromPackage(string firmwareFilePath, IDevice device, ControllerBoardFirmwareType controllerBoardFirmwareType);
        void LogStartingDeviceSingleUpdateForAllConverterBoards(string firmwareFilePath, IDevice device, ConverterBoardFirmwareType converterBoardFirmwareType);
        void LogStartingDeviceSingleUpdateForAllConverterBoardsFromPackage(string firmwareFilePath, IDevice device, ConverterBoardFirmwareType converterBoardFirmwareType);
        void LogStartingDeviceUpdateAllAvailableBoards(string firmwareFilePath, IDevice device);
        /// <summary>
        /// Single-board starts take the board, its firmware type, the file path and a text that
        /// describes the update now running.
        /// </summary>
        void LogStartingSingleSelectionControllerBoardUpdate(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string actualFirmwareFilePath, string currentlyRunningFirmwareUpdateString);
        void LogStartingSingleSelectionConverterBoardUpdate(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string actualFirmwareFilePath, string currentlyRunningFirmwareUpdateString);
        /// <summary>
        /// The package variants take only the board and the file path; no firmware type is passed.
        /// </summary>
        void LogStartingSingleSelectionControllerBoardFirmwareUpdateFromPackage(IControllerBoard controllerBoard, string actualFirmwareFilePath);
        void LogStartingSingleSelectionConverterBoardFirmwareUpdateFromPackage(IConverterBoard converterBoard, string actualFirmwareFilePath);
        void LogSingleSelectionUpdate(ICommonBoard selectedBoard, string selectedFirmwareType);
        /// <summary>
        /// Takes the force-update flag together with the full manifest list, for a detailed
        /// whole-system entry.
        /// </summary>
        void LogWholeSystemDetailedInformation(bool isForceUpdateChecked, List<FwUpdateManifestDto> fwUpdateManifestDtos);
        /// <summary>
        /// The counter and total let the entry show where it stands in the update list, for example
        /// item 2 of 5.
        /// </summary>
        void LogProgrammingFirmwareWithNumberOfList(string currentlyRunningFirmwareUpdate, int activeInformationCounter, int numberOfUpdates);
        void LogProgrammingFirmware(string currentlyRunningFirmwareUpdate);
        void LogSkippingFirmware(string currentlyRunningFirmwareUpdateString);
        void LogSkippingAllFirmwareUpdates();
        void LogProgrammingFirmwareUpdateCompleted();
        void LogProgrammingFirmwareUpdateCompletedWithError();
        void LogFirmwareUpdateCancelled(string currentlyRunningFirmwareUpdateString);
        void LogWhenUpdateFinishedPowerCycleIsRequired();
        /// <summary>
        /// Extraction entries take a board firmware type and the file path, with one method for
        /// each kind of board.
        /// </summary>
        void LogExtractControllerBoardComponentFromPackage(ControllerBoardFirmwareType controllerBoardFirmwareType, string actualFirmwareFilePath);
        void LogExtractConverterBoardComponentFromPackage(ConverterBoardFirmwareType converterBoardFirmwareType, string actualFirmwareFilePath);
        /// <summary>
        /// Records the file path with both package IDs, the selected one and the installed one,
        /// before the update.
        /// </summary>
        void LogSelectedFirmwarePackageBeforeUpdate(string actualFirmwareFilePath, string selectedFirmwarePackageId, string installedFirmwarePackageId);
    }
}
