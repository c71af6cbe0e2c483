/*
 * Serves incident history (errors, warnings, events or a chosen IncidentTypeSelection) either for
 * the whole system or for devices and boards picked by the caller, always returned as a dictionary
 * keyed by board. Each public method first builds a board list and then hands it to an inherited
 * board-list overload, together with the count or time window, the incident type, the cancellation
 * token and the caller id. The overrides without device arguments get their boards from
 * GetAllBoards, which asks the system wrapper for its devices on every call, so no device or board
 * list is kept between calls. The overloads that take devices and boards narrow the set through
 * the inherited GetSelectedBoards instead.
 */
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.CommonSystem;
using System;
using System.Collections.Generic;
using System.Threading;
using Device = Ixmeto.Common.DeviceControl.Device;
using Incidents = Ixmeto.Common.DeviceControl.Incidents;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public sealed class SystemIncidentHistoryLists: IncidentHistoryLists, ISystemIncidentHistoryLists
    {
        public SystemIncidentHistoryLists(ICommonSystemWrapper commonSystemWrapper): base()
        {
            // The wrapper is the only source of the device list for every system-wide query, so a
            // null one is rejected at construction rather than on the first query.
            _commonSystemWrapper = commonSystemWrapper ?? throw new ArgumentNullException(nameof(commonSystemWrapper));
        }
        /// <summary>
        /// Count-based overloads pass numberOfErrors through unchanged as the number of incidents
        /// requested; how it is applied across boards is decided by the inherited overload.
        /// </summary>
        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetErrors(uint numberOfErrors, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            return GetIncidents(boards, numberOfErrors, IncidentTypeSelection.Error, cancellationToken, callerId);
        }
        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetWarnings(uint numberOfWarnings, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            return GetIncidents(boards, numberOfWarnings, IncidentTypeSelection.Warning, cancellationToken, callerId);
        }

        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetEvents(uint numberOfEvents, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            return GetIncidents(boards, numberOfEvents, IncidentTypeSelection.Event, cancellationToken, callerId);
        }
        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetIncidents(uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            return GetIncidents(boards, numberOfIncidents, incidentTypeSelection, cancellationToken, callerId);
        }
        /// <summary>
        /// Counts over the same all-board set the other system-wide methods use; a count and a
        /// later fetch each see the devices the system reports at their own call time, so they can
        /// differ if devices change in between.
        /// </summary>
        public override uint GetNumberOfIncidents(byte callerId)
        {
            var boards = GetAllBoards();
            return GetNumberOfIncidents(boards, callerId);
        }
        /// <summary>
        /// Time-window overloads forward start and end exactly as given, with no ordering or range
        /// check at this level.
        /// </summary>
        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetErrors(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            return GetIncidents(boards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Error, cancellationToken, callerId);
        }
        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetWarnings(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            // The explicit base qualifier reaches the same inherited overload as the unqualified
            // calls nearby, since this class declares no six-argument GetIncidents that takes a
            // board list first.
            return base.GetIncidents(boards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Warning, cancellationToken, callerId);
        }
        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            return GetIncidents(boards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Event, cancellationToken, callerId);
        }
        public override Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetIncidents(DateTime timeIntervalStart, DateTime timeIntervalEnd, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            var boards = GetAllBoards();
            return GetIncidents(boards, timeIntervalStart, timeIntervalEnd, incidentTypeSelection, cancellationToken, callerId);
        }

        /// <summary>
        /// Caller-scoped overloads combine devices and boards through the inherited
        /// GetSelectedBoards, and only that resulting list is handed to the query.
        /// </summary>
        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetErrors(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices, IList<ICommonBoard> boards,
                                                                              uint numberOfErrors, CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return GetIncidents(selectedBoards, numberOfErrors, IncidentTypeSelection.Error, cancellationToken, callerId);
        }

        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetWarnings(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices, IList<ICommonBoard> boards,
                                                                                uint numberOfWarnings, CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return GetIncidents(selectedBoards, numberOfWarnings, IncidentTypeSelection.Warning, cancellationToken, callerId);
        }

        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetEvents(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices, IList<ICommonBoard> boards,
                                                                              uint numberOfEvents, CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return GetIncidents(selectedBoards, numberOfEvents, IncidentTypeSelection.Event, cancellationToken, callerId);
        }

        /// <summary>
        /// Same path as the fixed-type overloads above, but with the caller's
        /// IncidentTypeSelection; those overloads simply pin it to Error, Warning or Event.
        /// </summary>
        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetIncidents(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices, IList<ICommonBoard> boards,
                                                                                 uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return GetIncidents(selectedBoards, numberOfIncidents, incidentTypeSelection, cancellationToken, callerId);
        }

        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetErrors(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices,
                                                                              IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd,
                                                                              CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return base.GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Error, cancellationToken, callerId);
        }

        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetWarnings(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices,
                                                                                IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd,
                                                                                CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return base.GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Warning, cancellationToken, callerId);
        }

        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetEvents(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices,
                                                                              IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd,
                                                                              CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return base.GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Event, cancellationToken, callerId);
        }

        /// <summary>
        /// Most general caller-scoped form: board selection first, then the inherited time-window
        /// query with the given type, token and caller id.
        /// </summary>
        public Dictionary<ICommonBoard, IList<Incidents.IIncident>> GetIncidents(IList<Ixmeto.Common.DeviceControl.Device.ICommonDevice> devices,
                                                                                 IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd,
                                                                                 IncidentTypeSelection incidentTypeSelection,
                                                                                 CancellationToken cancellationToken, byte callerId)
        {
            var selectedBoards = GetSelectedBoards(devices, boards);
            return base.GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, incidentTypeSelection, cancellationToken, callerId);
        }
        #region private
        /// <summary>
        /// Gets a list with all boards of all devices in the system.
        /// </summary>
        private List<ICommonBoard> GetAllBoards()
        {
            // Devices are fetched anew from CommonSystem on each call and given to
            // GetSelectedBoards with a null board list, so devices added or removed between
            // queries are reflected in the next one.
            var devices = _commonSystemWrapper.CommonSystem.GetCommonDevices();
            return GetSelectedBoards(devices, null);
        }
        #endregion
        #region private variables
        /// <summary>
        /// Set once in the constructor, never null afterwards, and read only by GetAllBoards.
        /// </summary>
        private readonly ICommonSystemWrapper _commonSystemWrapper;
        #endregion
    }
}
