using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.Incidents;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// Per-board incident queries; each result maps a board to its incidents.
    /// </summary>
    public interface IIncidentHistoryLists
    {
        /// <summary>
        /// Gets the device errors.
        /// </summary>
        /// <returns>the device errors</returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetErrors(uint numberOfErrors, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>
        /// Gets the device warnings.
        /// </summary>
        /// <returns>the device warnings</returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(uint numberOfWarnings, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>
        /// Gets the device events.
        /// </summary>
        /// <returns>the device events</returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetEvents(uint numberOfEvents, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>
        /// Gets the device incidents incidents according to the selected type and limits the amount of incidents.
        /// </summary>
        /// <param name="incidentTypeSelection">the incident type which is selected</param>
        /// <returns></returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>
        /// Gets the total number of all device incidents (errors, warnings, events, ...)
        /// </summary>
        /// <returns>the total number of all device incidents</returns>
        uint GetNumberOfIncidents(byte callerId = 0);

        #region with dates
        /// <summary>
        /// Gets the device errors within a specific date range
        /// </summary>
        /// <returns>the device errors</returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetErrors(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>
        /// Gets the device warnings within a specific date range
        /// </summary>
        /// <returns>the device warnings</returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>
        /// Gets the device events within a specific date range
        /// </summary>
        /// <returns>the device events</returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>
        /// Gets the device incidents according to the selected type within a specific date range
        /// </summary>
        /// <param name="incidentTypeSelection">the incident type which is selected</param>
        /// <returns></returns>
        Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(DateTime timeIntervalStart, DateTime timeIntervalEnd, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId = 0);
        #endregion
    }
}
