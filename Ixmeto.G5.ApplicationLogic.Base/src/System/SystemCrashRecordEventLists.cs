using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// System's crash event lists provides crash record events of controller and power board failures.
    /// Events of failed board will not be contained.
    /// </summary>
    public sealed class SystemCrashRecordEventLists : CrashRecordEventLists
    {
        #region Fields

        private readonly ISystem _system;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCrashRecordEventLists"/> class for the specified system.
        /// </summary>
        /// <param name="system">The system. Must not be <see langword="null"/>.</param>
        public SystemCrashRecordEventLists(ISystem system)
        {
            // The system is required because the board list is taken from it fresh on every query.
            _system = system ?? throw new ArgumentNullException(nameof(system));
        }
        #endregion

        /// <inheritdoc cref="CrashRecordEventLists.GetNumberOfEvents"/>
        public override uint GetNumberOfEvents(byte callerId)
        {
            // The boards are gathered again on each call, so devices added or removed since the
            // last query are reflected in the count and in the events.
            var boards = GetAllBoards();
            return GetNumberOfEvents(boards, callerId);
        }

        /// <inheritdoc cref="CrashRecordEventLists.GetEvents(CrashRecorderEventTypeSelection, CancellationToken, byte)"/>
        public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            // The event-type selection and the cancellation token are passed through unchanged.
            // Filtering and cancellation happen in the base implementation.
            var boards = GetAllBoards();
            return GetEvents(boards, eventTypeSelection, cancellationToken, callerId);
        }

        /// <inheritdoc cref="CrashRecordEventLists.GetEvents(uint, CrashRecorderEventTypeSelection, CancellationToken, byte)"/>
        public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(uint numberOfEvents, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            // The limit on the number of events is also applied by the base class, over the
            // current board list.
            var boards = GetAllBoards();
            return GetEvents(boards, numberOfEvents, eventTypeSelection, cancellationToken, callerId);
        }

        /// <inheritdoc cref="CrashRecordEventLists.GetEvents(DateTime, DateTime, CrashRecorderEventTypeSelection, CancellationToken, byte)"/>
        public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            // The time interval is passed through as given. It is not checked here that the start
            // comes before the end.
            var boards = GetAllBoards();
            return GetEvents(boards, timeIntervalStart, timeIntervalEnd, eventTypeSelection, cancellationToken, callerId);
        }

        /// <summary>
        /// Gets a list with all board of the system. Just controller and power boards of installed devices.
        /// </summary>
        /// <returns>List with boards.</returns>
        private List<IBoard> GetAllBoards()
        {
            // Passing null as the selection requests the default board selection. Per the summary
            // of this method, that is the controller and power boards of the installed devices.
            var devices = _system.GetDevices();
            return GetSelectedBoards(devices, null);
        }
    }
}
