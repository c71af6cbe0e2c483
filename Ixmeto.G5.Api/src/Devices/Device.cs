/*
 * Exposes a device's controller board and converter boards as API wrapper objects built on top of
 * the shared DeviceWorker. Each wrapper gets its own BoardWorker around the low-level board
 * interface, plus this device's CallerId. Each wrapper is created on first request and then
 * reused. Connection handling and the rest of the device surface come from DeviceBase.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.Api.Devices.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    ///     Represents a class providing available G5 Device functionalities.
    /// </summary>
    /// <seealso cref="DeviceBase{ControllerBoard,ConverterBoard}" />
    public sealed class Device : DeviceBase<ControllerBoard, ConverterBoard>
    {
        /// <summary>
        /// Cached wrapper, created by the first GetControllerBoard call that finds a board and
        /// returned unchanged afterwards.
        /// </summary>
        private ControllerBoard _controllerBoard;
        /// <summary>
        /// Cached converter board list; once assigned, later calls return this same list instance
        /// without asking the worker again.
        /// </summary>
        private List<ConverterBoard> _converterBoards;

        internal Device(ISystem system, DeviceWorker deviceWorker, ILogging logger, ConnectionDriver connectionDriver, ILicensingOptionsManager licensingOptionsManager)
            : base(system, deviceWorker, logger, connectionDriver, licensingOptionsManager)
        {
            // The base constructor has already run and reported the connection, so any board
            // wrappers still cached are marked disconnected with this device's CallerId and
            // dropped, letting the getters build fresh ones.
            if (_controllerBoard != null)
            {
                _controllerBoard.SetConnection(false, CallerId);
                _controllerBoard = null;
            }

            if (_converterBoards != null)
            {
                foreach (var converterBoard in _converterBoards)
                {
                    converterBoard.SetConnection(false, CallerId);
                }
                _converterBoards.Clear();
                _converterBoards = null;
            }
        }

        /// <summary>
        ///     Gets the available converter boards.
        /// </summary>
        /// <returns>If any returns a list of ConverterBoards, null otherwise.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public override List<ConverterBoard> GetConverterBoards()
        {
            try
            {
                // Built only once: after the first successful call the stored list, even an empty
                // one, is reused.
                if (_converterBoards == null)
                {
                    var converterBoards = new List<ConverterBoard>();
                    var iCBoards = Worker.GetIConverterBoardsList();
                    // A null board list from the worker yields an empty list, not null, and that
                    // empty list is cached as well.
                    if (iCBoards != null)
                        foreach (var iConverterBoard in iCBoards)
                        {
                            var converterBoard = new Boards.ConverterBoard(new BoardWorker(iConverterBoard, CallerId), Logger, CallerId);
                            converterBoards.Add(converterBoard);
                        }
                    _converterBoards = converterBoards;
                }

                return _converterBoards;
            }
            catch (Exception ex)
            {
                // A failure from the worker or a board constructor leaves _converterBoards
                // unassigned, because the list is only stored after the loop, so the next call
                // tries again.
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Gets the available controller board.
        /// </summary>
        /// <returns>If found returns a ControllerBoard, null otherwise.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public override ControllerBoard GetControllerBoard()
        {
            try
            {
                // The worker is asked on every call, so a missing board returns null even when a
                // wrapper is already cached.
                var iControllerBoard = Worker.GetIControllerBoard();
                if (iControllerBoard == null)
                    return null;

                if (_controllerBoard == null)
                    _controllerBoard = new ControllerBoard(new BoardWorker(iControllerBoard, CallerId), Logger, CallerId);

                return _controllerBoard;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }
    }
}
