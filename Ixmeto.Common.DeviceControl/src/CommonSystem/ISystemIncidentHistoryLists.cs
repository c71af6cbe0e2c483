/*
 * Declares system-level incident history queries that take a list of devices and a list of boards
 * and return incidents grouped per board, as a dictionary from ICommonBoard to its list of
 * IIncident. Each kind has two overloads: errors, warnings, events, or a mix chosen by
 * IncidentTypeSelection. One overload is bounded by a count and the other by a start and end
 * DateTime. Every call takes a CancellationToken and an optional callerId that defaults to 0.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.Device;
using Ixmeto.Common.DeviceControl.Incidents;

namespace Ixmeto.Common.DeviceControl.CommonSystem
{
    public interface ISystemIncidentHistoryLists:IIncidentHistoryLists
    {
        /// <summary>
        /// The limit is a uint, so a negative count cannot be passed.
        /// </summary>
        Dictionary<ICommonBoard, IList<IIncident>> GetErrors(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, uint numberOfErrors, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, uint numberOfWarnings, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetEvents(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, uint numberOfEvents, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId = 0);
        /// <summary>
        /// The interval overloads replace the uint limit with two DateTime bounds and keep
        /// everything else. callerId stays last because C# requires optional parameters after the
        /// required ones.
        /// </summary>
        Dictionary<ICommonBoard, IList<IIncident>> GetErrors(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetEvents(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonDevice> devices,
            IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId = 0);
    }
}
