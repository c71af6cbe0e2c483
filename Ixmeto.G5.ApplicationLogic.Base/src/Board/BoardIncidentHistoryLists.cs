/*
 * Narrows the incident-history queries of IncidentHistoryLists to one board. Each override builds
 * a new one-item list holding the stored board and passes it to the GetIncidents or
 * GetNumberOfIncidents overload that takes a board collection, which does the actual fetching. The
 * only shared state is the readonly board reference set in the constructor, so calls keep nothing
 * between them and can come in any order. The count-bounded and time-interval variants follow the
 * same path and differ only in the arguments they forward.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Incidents;
using Ixmeto.Common.DeviceControl.Board;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// Restricts the base incident queries to the single board given at construction; results are
    /// keyed by that board only.
    /// </summary>
    public sealed class BoardIncidentHistoryLists : IncidentHistoryLists
    {
        /// <summary>
        /// Set only in the constructor; every query below wraps this same instance.
        /// </summary>
        private readonly ICommonBoard _board;

        public BoardIncidentHistoryLists(ICommonBoard board)
        {
            // A null board is rejected here, so every query has exactly one board to ask.
            _board = board ?? throw new ArgumentNullException(nameof(board));
        }

        /// <summary>
        /// Errors, warnings and events differ only in the IncidentTypeSelection passed on;
        /// numberOfErrors bounds how many are fetched.
        /// </summary>
        public override Dictionary<ICommonBoard, IList<IIncident>> GetErrors(UInt32 numberOfErrors, CancellationToken cancellationToken, byte callerId = 0)
        {
            // A new list is built on each call, so no list is shared between concurrent queries,
            // and the collection overload only ever sees this one board.
            var collection = new List<ICommonBoard> { _board };

            // The first argument is a board list, so this binds to the collection-taking overload
            // rather than to an override here, and the call does not recurse.
            return GetIncidents(collection, numberOfErrors, IncidentTypeSelection.Error, cancellationToken, callerId);
        }

        public override Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(UInt32 numberOfWarnings, CancellationToken cancellationToken, byte callerId = 0)
        {
            var collection = new List<ICommonBoard> { _board };

            return GetIncidents(collection, numberOfWarnings, IncidentTypeSelection.Warning, cancellationToken, callerId);
        }

        public override Dictionary<ICommonBoard, IList<IIncident>> GetEvents(UInt32 numberOfEvents, CancellationToken cancellationToken, byte callerId = 0)
        {
            var collection = new List<ICommonBoard> { _board };

            // The count is forwarded as given; a count of 0 is not special-cased here, so its
            // result is decided by the collection overload.
            return GetIncidents(collection, numberOfEvents, IncidentTypeSelection.Event, cancellationToken, callerId);
        }

        public override Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(UInt32 numberOfIncidents,
            IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId = 0)
        {
            var collection = new List<ICommonBoard> { _board };

            // The list argument selects the collection overload, not this method, so the call does
            // not recurse into itself.
            return GetIncidents(collection, numberOfIncidents, incidentTypeSelection, cancellationToken, callerId);
        }

        /// <summary>
        /// Counts incidents of all types for this board only.
        /// </summary>
        public override UInt32 GetNumberOfIncidents(byte callerId)
        {
            var collection = new List<ICommonBoard> { _board };

            // The list argument picks the collection count, so the total covers this board alone.
            return GetNumberOfIncidents(collection, callerId);
        }

        /// <summary>
        /// Time-range variants pass the interval through untouched, with the type filter fixed by
        /// the method name.
        /// </summary>
        public override Dictionary<ICommonBoard, IList<IIncident>> GetErrors(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
        {
            var collection = new List<ICommonBoard> { _board };

            // The interval bounds are neither checked nor reordered here; a start later than the
            // end reaches the collection overload as it is.
            return GetIncidents(collection, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Error, cancellationToken, callerId);
        }

        public override Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
        {
            var collection = new List<ICommonBoard> { _board };

            return GetIncidents(collection, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Warning, cancellationToken, callerId);
        }

        public override Dictionary<ICommonBoard, IList<IIncident>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, 
            CancellationToken cancellationToken, byte callerId)
        {
            var collection = new List<ICommonBoard> { _board };

            return GetIncidents(collection, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Event, cancellationToken, callerId);
        }

        public override Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(DateTime timeIntervalStart, DateTime timeIntervalEnd, 
            IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            var collection = new List<ICommonBoard> { _board };

            // The list argument selects the collection overload, not this method, so there is no
            // recursion.
            return GetIncidents(collection, timeIntervalStart, timeIntervalEnd, incidentTypeSelection, cancellationToken, callerId);
        }
    }
}
