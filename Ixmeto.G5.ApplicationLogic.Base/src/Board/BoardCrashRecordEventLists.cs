/*
 * Adapts the multi-board crash recorder event queries of CrashRecordEventLists to one board that
 * is fixed at construction. Each override wraps that board in a new one-element list and forwards
 * it to the matching base overload that takes a board collection. Every other argument (count,
 * time interval, type selection, cancellation token, caller id) passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public sealed class BoardCrashRecordEventLists : CrashRecordEventLists
    {
        private readonly IBoard _board;

        public BoardCrashRecordEventLists(IBoard board)
        {
            // A null board is rejected here, so every forwarding method can rely on a non-null
            // single entry in the list it builds.
            _board = board ?? throw new ArgumentNullException(nameof(board));
        }

        public override UInt32 GetNumberOfEvents(byte callerId)
        {
            // The list always holds exactly this one board, so the count returned is whatever the
            // base computes for that board alone.
            var collection = new List<IBoard> { _board };

            return GetNumberOfEvents(collection, callerId);
        }

        public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            var collection = new List<IBoard> { _board };

            return GetEvents(collection, eventTypeSelection, cancellationToken, callerId);
        }


        public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(UInt32 numberOfEvents, CrashRecorderEventTypeSelection eventTypeSelection,
            CancellationToken cancellationToken, byte callerId)
        {
            var collection = new List<IBoard> { _board };

            return GetEvents(collection, numberOfEvents, eventTypeSelection, cancellationToken, callerId);
        }

        public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd,
            CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            var collection = new List<IBoard> { _board };

            return GetEvents(collection, timeIntervalStart, timeIntervalEnd, eventTypeSelection, cancellationToken, callerId);
        }
    }
}
