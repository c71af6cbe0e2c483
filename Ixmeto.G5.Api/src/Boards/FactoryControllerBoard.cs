/*
 * Extends a controller board with factory-only services: scope, incident history, board commands,
 * operating time, serial number writing and firmware update. The private constructor builds the
 * helper objects from the board's worker and brings each to the system's current connection state
 * right away. After that, SetConnection forwards every state change to the base board first and
 * then to each helper, and Release disconnects and drops them. Every getter except the firmware
 * update getter requires the board to be initialized. Operating time is built lazily on first
 * request.
 */
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.Resources.Resources;
using System;
using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Api.Boards.Internals;

namespace Ixmeto.G5.Api.Boards
{
    /// <summary>
    /// Offers factory used controller board functions.
    /// </summary>
    public class FactoryControllerBoard : ControllerBoard
    {
        /// <summary>
        /// Set to null in Release, so it cannot be readonly.
        /// </summary>
        private ControllerBoardFirmwareUpdate _controllerBoardFirmwareUpdate;
        /// <summary>
        /// Stays null until GetOperatingTime first runs.
        /// </summary>
        private OperatingTime _operatingTime;
        private IncidentHistory _incidentHistory;
        private Scope _scope;
        /// <summary>
        /// Readonly, so Release can disconnect it but never clear it.
        /// </summary>
        private readonly BoardCommands _boardCommands;

        private FactoryControllerBoard(BoardWorker boardWorker, ILogging logger, ISystem system, ITopConIo topConIo, byte callerId) :
            base(boardWorker, logger, callerId)
        {
            // Scope is given the board, system and topConIo, then synced with system.IsConnected
            // at once.
            _scope = new Scope(boardWorker.Board, logger, system, topConIo);
            _scope.SetConnection(system.IsConnected, callerId);

            // The second argument is a list holding one inner list whose only entry is this
            // board's own incident history from the worker. It is passed alongside the worker's
            // IncidentHistoryLists.
            _incidentHistory = new IncidentHistory(Worker.IncidentHistoryLists, new List<global::System.Collections.Generic.IList<Ixmeto.Common.DeviceControl.Board.IIncidentHistory>>() { new global::System.Collections.Generic.List<Ixmeto.Common.DeviceControl.Board.IIncidentHistory>() { this.IncidentHistory } }, Logger);
            _incidentHistory.SetConnection(system.IsConnected, callerId);

            // BoardCommands is brought up to the current connection state like the others.
            _boardCommands = new BoardCommands(boardWorker.Commands, logger);
            _boardCommands.SetConnection(system.IsConnected, callerId);

            // Built on the same system and board. Its update manager appears only through the
            // SetConnection call that follows.
            _controllerBoardFirmwareUpdate = new ControllerBoardFirmwareUpdate(system, boardWorker.Board, logger);
            _controllerBoardFirmwareUpdate?.SetConnection(system.IsConnected, callerId);
        }

        #region internal

        /// <summary>
        /// Turns an existing ControllerBoard into the factory variant by reusing its worker, logger
        /// and CallerId, so both objects share one worker.
        /// </summary>
        internal FactoryControllerBoard(ControllerBoard controllerBoard, ISystem system, ITopConIo topConIo) : this(controllerBoard.Worker, controllerBoard.Logger, system, topConIo, controllerBoard.CallerId)
        {
        }

        internal Ixmeto.Common.DeviceControl.Board.IIncidentHistory IncidentHistory => Worker.IncidentHistory;

        /// <summary>
        /// Base first, then each helper in turn. The null checks cover helpers already cleared by
        /// Release.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            base.SetConnection(connected, callerId);

            _scope?.SetConnection(connected, callerId);
            _incidentHistory?.SetConnection(connected, callerId);
            _boardCommands?.SetConnection(connected, callerId);
            _controllerBoardFirmwareUpdate?.SetConnection(connected, callerId);
        }

        /// <summary>
        /// Release takes no id, so the helpers are disconnected with the stored CallerId.
        /// </summary>
        internal override void Release()
        {
            base.Release();

            _scope?.SetConnection(false, CallerId);
            _scope = null;
            _incidentHistory?.SetConnection(false, CallerId);
            _incidentHistory = null;
            _boardCommands?.SetConnection(false, CallerId);
            _controllerBoardFirmwareUpdate?.SetConnection(false, CallerId);
            _controllerBoardFirmwareUpdate = null;
        }

        #endregion

        #region public

        /// <summary>
        /// Get board commands.
        /// <para>With board commands you can reset the device or jump to bootloader mode.</para>
        /// </summary>
        public Commands GetBoardCommands()
        {
            // Throws when not initialized instead of handing out a disconnected helper.
            ThrowExceptionIfNotInitialized();

            return _boardCommands;
        }

        /// <summary>
        /// Get operating times.
        /// </summary>
        public OperatingTime GetOperatingTime()
        {
            ThrowExceptionIfNotInitialized();

            // Created once and reused, so later calls return the same instance.
            if (_operatingTime == null)
            {
                _operatingTime = new OperatingTime(Worker, Logger);
            }
            return _operatingTime;
        }

        /// <summary>
        /// Get incident history.
        /// </summary>
        public IncidentHistory GetIncidentHistory()
        {
            ThrowExceptionIfNotInitialized();

            return _incidentHistory;
        }

        /// <summary>
        /// Get scope.
        /// </summary>
        public Scope GetScope()
        {
            ThrowExceptionIfNotInitialized();

            // SetBoard runs on every request, not only the first, before the shared Scope is
            // handed out.
            _scope.SetBoard();
            return _scope;
        }

        /// <summary>
        /// Write serial number to device.
        /// </summary>
        /// <param name="serialNumber">Serial number with a length of up to 16 characters.</param>
        /// <returns>True if serial number was written successfully.</returns>
        public bool SetSerialNumber(string serialNumber)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Delegated to _firmwareVersions from the base class with this board's CallerId.
                // Unlike the firmware update methods, failures here are logged, wrapped and
                // rethrown.
                return _firmwareVersions.SetSerialNumber(serialNumber, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get controller board firmware update functions
        /// </summary>
        public ControllerBoardFirmwareUpdate GetControllerBoardFirmwareUpdate()
        {
            // No initialization check, so after Release this returns null.
            return _controllerBoardFirmwareUpdate;
        }

        #endregion
    }
}
