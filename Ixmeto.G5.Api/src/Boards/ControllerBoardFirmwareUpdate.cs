/*
 * Exposes blocking firmware update calls for one controller board by forwarding them to a firmware
 * update manager. The manager exists only while connected. SetConnection(true, …) builds a new one
 * around the system wrapper made in the constructor, and SetConnection(false, …) disposes it, so
 * SetConnection has to run before any update call. Each public method checks that the stored board
 * is a controller board and waits on the manager's async update. Every failure, including a wrong
 * board, is logged and the method returns false.
 */
using Ixmeto.Common.Logging;
using System;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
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
    /// Offers Firmware Update related controller board functions.
    /// </summary>
    public class ControllerBoardFirmwareUpdate : ApiBase
    {

        /// <summary>
        /// Not readonly because every SetConnection(true, …) replaces it. Until the first such call
        /// it is null, so an update call fails inside the try and returns false.
        /// </summary>
        private IFirmwareUpdateManager _firmwareUpdateManager;        
        private readonly IBoard _board;
        /// <summary>
        /// Created once in the constructor and handed to each manager built on a later connect.
        /// </summary>
        private readonly SystemWrapper _commonSystemWrapper;

        /// <summary>
        /// Offers update single firmware.
        /// </summary>
        /// <param name="firmwareType">Selects firmware type for single firmware update.</param>
        /// <param name="firmwareFilePath">Specify firmwarefile path (into the standalone firmware file) for single firmware update.</param>
        /// <returns></returns>
        public bool UpdateFirmware(ControllerBoardFirmwareType firmwareType, string firmwareFilePath)
        {
            // Everything, including the board check, sits inside this try, so no exception leaves
            // the method.
            try
            {
                // The board is held as a plain IBoard, so its kind is checked on every call. Any
                // other board kind falls through to the ArgumentException below.
                if (_board is IControllerBoard board)
                {
                    Logger?.LogInfo("Boolean UpdateFirmware(ControllerBoardFirmwareType firmwareType, String firmwareFilePath)");
                    // .Result blocks the caller until the update task ends. A faulted task throws
                    // AggregateException, which the catch below handles like any other error.
                    return _firmwareUpdateManager.SingleBoardFirmwareUpdate.SingleControllerBoardFirmwareUpdate.SingleSelectionControllerBoardUpdateAsync(board, firmwareType, firmwareFilePath, null).Result;
                }

                // Thrown inside the try, so it is caught at once and the caller gets false rather
                // than this exception.
                throw new ArgumentException(StringResources.WrongBoardSelected);
            }
            catch (Exception ex)
            {
                // The value returned by LogAndWrapException is discarded here, so the error is
                // only logged and not rethrown.
                LogAndWrapException(ex);
            }

            // Reached only after a caught exception.
            return false;
        }

        /// <summary>
        /// Offers update single firmware with firmware package.
        /// </summary>
        /// <param name="firmwareType">Selects firmware type for single firmware update.</param>
        /// <param name="firmwarePackageFilePath">Specifiy firmware package file path (bundle of standalone firmware files) for single firmware update.</param>
        /// <returns></returns>
        public bool UpdateFirmwareFromPackage(ControllerBoardFirmwareType firmwareType, string firmwarePackageFilePath)
        {
            try
            {
                if (_board is IControllerBoard board)
                {
                    Logger?.LogInfo("Boolean UpdateFirmwareFromPackage(ControllerBoardFirmwareType firmwareType, String firmwarePackageFilePath)");
                    // Same flow as UpdateFirmware, but the chosen firmware type is taken out of a
                    // package file instead of a standalone firmware file.
                    return _firmwareUpdateManager.SingleBoardFirmwareUpdate.SingleControllerBoardFirmwareUpdate.SingleSelectionControllerBoardUpdateFromPackageAsync(board, firmwareType, firmwarePackageFilePath, null).Result;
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
        /// Offers update complete controller firmware with firmware package file.
        /// </summary>
        /// <param name="firmwarePackageFilePath">Specifiy firmware package file path (bundle of standalone firmware files).</param>
        /// <returns></returns>
        public bool UpdateFirmwareFromPackage(string firmwarePackageFilePath, bool forceUpdate = false)
        {
            try
            {
                if (_board is IControllerBoard board)
                {
                    Logger?.LogInfo("Boolean UpdateFirmwareFromPackage(String firmwarePackageFilePath)");
                    // Updates the whole board from one package rather than a single firmware type.
                    // forceUpdate goes straight to the manager.
                    return _firmwareUpdateManager.SingleBoardFirmwareUpdate.SingleControllerBoardFirmwareUpdate.UpdateFirmwareFromPackageAsync(board, firmwarePackageFilePath, forceUpdate, null).Result;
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
        /// Only stores the board and wraps the system. No manager exists yet, so callers must
        /// follow up with SetConnection.
        /// </summary>
        protected internal ControllerBoardFirmwareUpdate(ISystem system, IBoard board, ILogging logger) : base(logger)
        {
            _board = board;
            _commonSystemWrapper = new SystemWrapper(system);
        }

        /// <summary>
        /// Initialized is set before it is tested. A call with connected=true therefore always
        /// builds a fresh manager, and a call with connected=false disposes the current one if
        /// there is one.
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
                // The disposed manager stays in the field until the next connect replaces it.
                _firmwareUpdateManager?.Dispose();
            }
        }

        #endregion

    }
}
