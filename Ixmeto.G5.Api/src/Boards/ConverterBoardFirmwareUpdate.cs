/*
 * Gives the same blocking firmware update calls as the controller variant, but for a converter
 * board. All three update methods require the stored board to be an IConverterBoard. Each waits on
 * the converter part of the firmware update manager and reports any failure as false after logging
 * it. The manager lives only between SetConnection(true, …) and SetConnection(false, …). Each
 * connect builds a new one from the system wrapper made once in the constructor.
 */
using Ixmeto.Common.Logging;
using System;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.Resources.Resources;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;

namespace Ixmeto.G5.Api.Boards
{
    /// <summary>
    /// Offers Firmware Update related converter board functions.
    /// </summary>
    public class ConverterBoardFirmwareUpdate : ApiBase
    {

        /// <summary>
        /// Reassigned on every connect, and null until the first one. An update call made before
        /// that fails inside the try and yields false.
        /// </summary>
        private IFirmwareUpdateManager _firmwareUpdateManager;
        private readonly IBoard _board;
        /// <summary>
        /// Built once from the system passed to the constructor and reused by every manager
        /// instance.
        /// </summary>
        private readonly SystemWrapper _commonSystemWrapper;

        /// <summary>
        /// Offers update single firmware.
        /// </summary>
        /// <param name="firmwareType">Selects firmware type for single firmware update.</param>
        /// <param name="firmwareFilePath">Specify firmwarefile path (into the standalone firmware file) for single firmware update.</param>
        /// <returns></returns>
        public bool UpdateFirmware(ConverterBoardFirmwareType firmwareType, string firmwareFilePath)
        {
            try
            {
                // A controller board, or any other IBoard, skips this branch and reaches the
                // ArgumentException.
                if (_board is IConverterBoard board)
                {
                    Logger?.LogInfo("Boolean UpdateFirmware(ConverterBoardFirmwareType firmwareType, String firmwareFilePath)");
                    // Waiting on .Result makes the call synchronous. Exceptions from the task
                    // arrive wrapped in AggregateException and end in the catch.
                    return _firmwareUpdateManager.SingleBoardFirmwareUpdate.SingleConverterBoardFirmwareUpdate.SingleSelectionConverterBoardUpdateAsync(board, firmwareType, firmwareFilePath, null).Result;
                }

                // Caught by the surrounding catch, so a wrong board also returns false.
                throw new ArgumentException(StringResources.WrongBoardSelected);
            }
            catch (Exception ex)
            {
                // The wrapped exception is not thrown, which is why execution continues to the
                // return below.
                LogAndWrapException(ex);
            }

            // Only reached when the try ended in an exception.
            return false;
        }

        /// <summary>
        /// Offers update single firmware with firmware package.
        /// </summary>
        /// <param name="firmwareType">Selects firmware type for single firmware update.</param>
        /// <param name="firmwarePackageFilePath">Specifiy firmware package file path (bundle of standalone firmware files) for single firmware update.</param>
        /// <returns></returns>
        public bool UpdateFirmwareFromPackage(ConverterBoardFirmwareType firmwareType, string firmwarePackageFilePath)
        {
            try
            {
                if (_board is IConverterBoard board)
                {
                    Logger?.LogInfo("Boolean UpdateFirmwareFromPackage(ConverterBoardFirmwareType firmwareType, String firmwarePackageFilePath)");
                    // The firmware type is extracted from a package bundle rather than read from a
                    // standalone file.
                    return _firmwareUpdateManager.SingleBoardFirmwareUpdate.SingleConverterBoardFirmwareUpdate.SingleSelectionConverterBoardUpdateFromPackageAsync(board, firmwareType, firmwarePackageFilePath, null).Result;
                }

                throw new ArgumentException(StringResources.WrongBoardSelected);
            }
            catch (Exception ex)
            {
                LogAndWrapException(ex);
            }

            return false;
        }

        /// <summary>
        /// Offers update complete converter firmware with firmware package file.
        /// </summary>
        /// <param name="firmwarePackageFilePath">Specifiy firmware package file path (bundle of standalone firmware files).</param>
        /// <returns></returns>
        public bool UpdateFirmwareFromPackage(string firmwarePackageFilePath, bool forceUpdate = false)
        {
            try
            {
                if (_board is IConverterBoard board)
                {
                    Logger?.LogInfo("Boolean UpdateFirmwareFromPackage(String firmwarePackageFilePath)");
                    // Covers the complete converter firmware from one package. forceUpdate is
                    // passed on unchanged.
                    return _firmwareUpdateManager.SingleBoardFirmwareUpdate.SingleConverterBoardFirmwareUpdate.UpdateFirmwareFromPackageAsync(board, firmwarePackageFilePath, forceUpdate, null).Result;
                }

                throw new ArgumentException(StringResources.WrongBoardSelected);
            }
            catch (Exception ex)
            {
                LogAndWrapException(ex);
            }

            return false;
        }

        #region internal

        /// <summary>
        /// Keeps the board and wraps the system but creates no manager. Update calls work only
        /// after SetConnection(true, …).
        /// </summary>
        protected internal ConverterBoardFirmwareUpdate(ISystem system, IBoard board, ILogging logger) : base(logger)
        {
            _board = board;
            _commonSystemWrapper = new SystemWrapper(system);
        }

        /// <summary>
        /// Initialized mirrors connected. True creates a new manager each time, and false disposes
        /// the existing one if any.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            if (Initialized)
            {
                _firmwareUpdateManager = new FirmwareUpdateManager(_commonSystemWrapper, new G5ManifestUpdater(), new FirmwareLoaderFactory(), new FirmwareUpdateRelatedEvents(), new FirmwarePackageIdHelper(), new FirmwareUpdatePowerCycleInformation());
            }
            else
            {
                // The field still refers to the disposed manager until a later connect overwrites
                // it.
                _firmwareUpdateManager?.Dispose();
            }
        }

        #endregion

    }
}
