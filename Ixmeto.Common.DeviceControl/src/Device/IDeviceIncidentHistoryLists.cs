/*
 * Declares the per-device counterpart of the system-level incident history queries, reached
 * through ICommonDevice.IncidentHistoryLists. It takes only a board list, because the device is
 * the instance itself. Results come back as a dictionary from each ICommonBoard to its list of
 * IIncident. Each incident kind has a count-bounded overload with a uint limit and a
 * DateTime-interval overload. All of them accept a CancellationToken and an optional callerId that
 * defaults to 0.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.Incidents;

namespace Ixmeto.Common.DeviceControl.Device
{
    public interface IDeviceIncidentHistoryLists : IIncidentHistoryLists
    {
        Dictionary<ICommonBoard, IList<IIncident>> GetErrors(IList<ICommonBoard> boards, uint numberOfErrors,
            CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(IList<ICommonBoard> boards, uint numberOfWarnings,
            CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetEvents(IList<ICommonBoard> boards, uint numberOfEvents,
            CancellationToken cancellationToken, byte callerId = 0);
        /// <summary>
        /// GetIncidents selects a mix of kinds through IncidentTypeSelection instead of fixing one
        /// kind per method.
        /// </summary>
        Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonBoard> boards, uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection,
            CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetErrors(IList<ICommonBoard> boards,
            DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(IList<ICommonBoard> boards,
            DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetEvents(IList<ICommonBoard> boards,
            DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);
        Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonBoard> boards,
            DateTime timeIntervalStart, DateTime timeIntervalEnd, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId = 0);
    }
}
