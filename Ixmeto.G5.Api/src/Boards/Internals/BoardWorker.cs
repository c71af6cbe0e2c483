/*
 * Wraps one board for the API layer and routes state, incident and operating-time queries to it.
 * The constructor tests whether the board is a controller board or a converter board. From
 * whichever matches, it takes the state object, the device type and the command set. Each later
 * query forwards the caller id stored at construction to the board state or the operating-time
 * object. Device and board ids fall back to the local target ids when no board was given.
 */
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.Incidents;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.DeviceControl;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.Common;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.Api.Boards.Internals
{
    using ControllerBoard = Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard.ControllerBoard;
    using ConverterBoard = Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard.ConverterBoard;

    internal sealed class BoardWorker
    {
        internal G5DeviceType DeviceType { get; }
        internal IBoard Board { get; }
        /// <summary>
        /// Fixed at construction and passed into every state and operating-time call, so all
        /// queries from this worker use the same caller identity.
        /// </summary>
        private byte CallerId { get; }
        internal IState State { get; }

        internal ICommands Commands { get; }

        /// <summary>
        /// The two type tests are independent. A board of neither type, or a null board, leaves
        /// State and Commands null and DeviceType at its default value.
        /// </summary>
        internal BoardWorker(IBoard board, byte callerId)
        {
            CallerId = callerId;
            Board = board;

            var controllerBoard = board as ControllerBoard;
            if (controllerBoard != null)
            {
                State = controllerBoard.BoardState;
                DeviceType = G5DeviceType.ControllerBoard;
                Commands = controllerBoard.ControllerBoardCommands;
            }

            var converterBoard = board as ConverterBoard;
            if (converterBoard != null)
            {
                State = converterBoard.BoardState;
                DeviceType = G5DeviceType.ConverterBoard;
                Commands = converterBoard.ConverterBoardCommands;
            }
        }

        /// <summary>
        /// A worker built with a null board still reports an id: the local device id from TargetId.
        /// </summary>
        internal ushort GetDeviceId()
        {
            if (Board != null)
            {
                return Board.DeviceId;
            }

            // If no board is available represent via Ids
            return TargetId.LocalDeviceId;
        }

        /// <summary>
        /// Mirrors GetDeviceId, falling back to the local board id.
        /// </summary>
        internal ushort GetBoardId()
        {
            if (Board != null)
            {
                return Board.BoardId;
            }

            // If no board is available represent via Ids
            return TargetId.LocalBoardId;
        }

        internal G5State GetState()
        {
            return State.GetState(CallerId);
        }

        internal bool HasErrors()
        {
            return State.HasErrors(CallerId);
        }

        internal bool HasWarnings()
        {
            return State.HasWarnings(CallerId);
        }

        internal IList<Incident> GetIncidents()
        {
            var incidents = new List<Incident>();

            // When State is null, an empty list is returned instead of null, so callers can always
            // enumerate the result.
            if (State != null)
            {
                // The board state's incidents are fetched for this caller, and each one is wrapped
                // in the API's Incident type.
                var originIncidents = State.GetIncidents(CancellationToken.None, CallerId);
                foreach (var originIncident in originIncidents)
                {
                    var incident = new Incident(originIncident);
                    incidents.Add(incident);
                }
            }

            return incidents;
        }

        /// <summary>
        /// The relative counters are read and reset through the board's operating-time object,
        /// keyed by this worker's caller id.
        /// </summary>
        internal bool ResetRelativeOperatingTime()
        {
            return Board.OperatingTime.ResetRelativeOperatingTime(CallerId);
        }

        internal uint GetRelativeOperatingTime()
        {
            return Board.OperatingTime.GetRelativeOperatingTime(CallerId);
        }

        internal bool ResetRelativeOperatingTimeVoltageOn()
        {
            return Board.OperatingTime.ResetRelativeOperatingTimeVoltageOn(CallerId);
        }

        internal uint GetRelativeOperatingTimeVoltageOn()
        {
            return Board.OperatingTime.GetRelativeOperatingTimeVoltageOn(CallerId);
        }

        /// <summary>
        /// Casts the board to ICommonBoard before reading the history. A null board yields null
        /// through the null-conditional access.
        /// </summary>
        internal IIncidentHistory IncidentHistory => ((ICommonBoard)Board)?.IncidentHistory;

        internal IIncidentHistoryLists IncidentHistoryLists => ((ICommonBoard)Board)?.IncidentHistoryLists;
    }
}
