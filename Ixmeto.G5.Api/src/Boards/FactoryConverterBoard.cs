/*
 * Extends a converter board with factory-only helpers for scope, incident history, board commands,
 * operating time, serial number writing and firmware update. The helpers are built in the private
 * constructor from the board's worker. SetConnection passes each state change to the base board
 * and then to every helper, and Release disconnects them and clears the fields it can. Each getter
 * except GetFirmwareUpdate checks initialization first. The OperatingTime helper is created only
 * on its first request and then cached.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.Resources.Resources;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Api.Boards.Internals;

namespace Ixmeto.G5.Api.Boards
{
    /// <summary>
    /// Offers factory used converter board functions.
    /// </summary>
    public class FactoryConverterBoard : ConverterBoard
    {
        /// <summary>
        /// Cleared in Release, hence not readonly.
        /// </summary>
        private ConverterBoardFirmwareUpdate _converterBoardFirmwareUpdate;
        private OperatingTime _operatingTime;
        private IncidentHistory _incidentHistory;
        private Scope _scope;
        /// <summary>
        /// Readonly, so Release disconnects it but keeps the reference.
        /// </summary>
        private readonly BoardCommands _boardCommands;
        
        private FactoryConverterBoard(BoardWorker boardWorker, ILogging logger, ISystem system, ITopConIo topConIo, byte callerId) :
            base(boardWorker, logger, callerId)
        {

            _scope = new Scope(boardWorker.Board, logger, system, topConIo);
            _scope.SetConnection(system.IsConnected, callerId);

            // Wraps the worker's IncidentHistoryLists plus one extra inner list whose single entry
            // is this board's own incident history.
            _incidentHistory = new IncidentHistory(Worker.IncidentHistoryLists, new List<global::System.Collections.Generic.IList<Ixmeto.Common.DeviceControl.Board.IIncidentHistory>>() { new global::System.Collections.Generic.List<Ixmeto.Common.DeviceControl.Board.IIncidentHistory>() { this.IncidentHistory } }, Logger);
            _incidentHistory.SetConnection(system.IsConnected, callerId);

            _boardCommands = new BoardCommands(boardWorker.Commands, logger);
            _boardCommands.SetConnection(system.IsConnected, callerId);

            // Only constructed here, with no SetConnection call. It gets its update manager on the
            // next SetConnection(true, …) of this board.
            _converterBoardFirmwareUpdate = new ConverterBoardFirmwareUpdate(system, boardWorker.Board, logger);
        }

        #region internal

        /// <summary>
        /// Reuses the given converter board's worker, logger and CallerId, so the factory view
        /// works on the same worker.
        /// </summary>
        protected internal FactoryConverterBoard(ConverterBoard converterBoard, ISystem system, ITopConIo topConIo) : this(converterBoard.Worker, converterBoard.Logger, system, topConIo, converterBoard.CallerId)
        {
        }

        internal Ixmeto.Common.DeviceControl.Board.IIncidentHistory IncidentHistory => Worker.IncidentHistory;

        /// <summary>
        /// The base board is updated before the helpers. Null-conditional calls skip helpers
        /// already released.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            base.SetConnection(connected, callerId);

            _scope?.SetConnection(connected, callerId);
            _incidentHistory?.SetConnection(connected, callerId);
            _boardCommands?.SetConnection(connected, callerId);
            _converterBoardFirmwareUpdate?.SetConnection(connected, callerId);
        }

        /// <summary>
        /// Helpers are disconnected with the stored CallerId because Release has no id parameter.
        /// </summary>
        internal override void Release()
        {
            base.Release();
                        
            _scope?.SetConnection(false, CallerId);
            _scope = null;
            _incidentHistory?.SetConnection(false, CallerId);
            _incidentHistory = null;
            _boardCommands?.SetConnection(false, CallerId);
            _converterBoardFirmwareUpdate?.SetConnection(false, CallerId);
            _converterBoardFirmwareUpdate = null;
        }

        #endregion

        #region public

        /// <summary>
        /// Get board commands.
        /// <para>With board commands you can reset the device or jump to bootloader mode.</para>
        /// </summary>
        public Commands GetBoardCommands()
        {
            ThrowExceptionIfNotInitialized();

            return _boardCommands;
        }

        /// <summary>
        /// Get operating times.
        /// </summary>
        public OperatingTime GetOperatingTime()
        {
            ThrowExceptionIfNotInitialized();

            // Lazily built on first use and returned as the same instance afterwards.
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

            // Called on every request before returning the one shared Scope instance.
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
                // Uses the base class's _firmwareVersions with this board's CallerId. Errors are
                // logged, wrapped and rethrown, not turned into false.
                return _firmwareVersions.SetSerialNumber(serialNumber, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Returns the converter firmware update helper without an initialization check, so the
        /// result is null after Release.
        /// </summary>
        public ConverterBoardFirmwareUpdate GetFirmwareUpdate()
        {
            return _converterBoardFirmwareUpdate;
        }

        #endregion

    }
}
