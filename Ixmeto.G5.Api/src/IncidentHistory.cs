using System;
using System.Collections.Generic;
using Ixmeto.G5.Api.Internals;
using Ixmeto.Common.Logging;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.Board;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Class IncidentHistory
    /// Implements the <see cref="Ixmeto.G5.Api.Internals.ApiBase" />
    /// </summary>
    /// <seealso cref="Ixmeto.G5.Api.Internals.ApiBase" />
    public class IncidentHistory : ApiBase
    {
        /// <summary>
        /// The incident history lists
        /// </summary>
        private readonly IIncidentHistoryLists _incidentHistoryLists;

        /// <summary>
        /// The flattened incident histories, kept to refill the list on reconnect
        /// </summary>
        private readonly List<IIncidentHistory> _allIncidentHistories = new List<IIncidentHistory>();

        /// <summary>
        /// Gets the number of Incidents.
        /// </summary>
        public uint GetNumberOfIncidents()
        {
            // The count comes from the lists object, not from the flattened IncidentHistoryList
            // below.
            ThrowExceptionIfNotInitialized();

            try
            {
                // If no lists object was passed in, this returns 0 instead of throwing. The
                // argument 0 is passed on unchanged.
                return _incidentHistoryLists?.GetNumberOfIncidents(0) ?? 0;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Clears the incident history.
        /// </summary>
        /// <returns><CODE>true</CODE> on success, otherwise false.</returns>
        public bool ClearIncidentHistory()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Counts the histories that failed to clear, so one failure does not stop the
                // others from being cleared.
                uint noSuccess = 0;

                // After a disconnect the list is empty, but the connection check above throws
                // before this point is reached.
                foreach (IIncidentHistory incidentHistory in IncidentHistoryList)
                {
                    if (!incidentHistory.ClearIncidentHistory(0))
                        noSuccess++;
                }

                // True only if every history cleared. An empty list also returns true.
                return noSuccess == 0;

            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Gets the incident history.
        /// </summary>
        /// <value>The incident history.</value>
        private List<IIncidentHistory> IncidentHistoryList { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IncidentHistory"/> class.
        /// </summary>
        /// <param name="incidentHistoryLists">The incident history lists.</param>
        /// <param name="incidentHistories">The incident histories.</param>
        /// <param name="logger">The logger.</param>
        public IncidentHistory(IIncidentHistoryLists incidentHistoryLists, IList<IList<IIncidentHistory>> incidentHistories, 
            ILogging logger) : base(logger)
        {
            // The nested lists are flattened once, here. A null incidentHistories throws
            // NullReferenceException, not ArgumentNullException.
            IncidentHistoryList = new List<IIncidentHistory>();
            _incidentHistoryLists = incidentHistoryLists;

            // The order of the flattened list follows the outer list, then the inner list.
            foreach (IList<IIncidentHistory> list in incidentHistories)
            {
                foreach (IIncidentHistory item in list)
                {
                    IncidentHistoryList.Add(item);
                }
            }
            _allIncidentHistories.AddRange(IncidentHistoryList);
        }

        /// <summary>
        /// Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // CallerId is not stored here, so this class keeps the default of 0.
            Initialized = connected;

            // The list is cleared on disconnect; a later SetConnection(true, ...) refills it
            // from the histories passed to the constructor.
            if (Initialized==false)
                IncidentHistoryList.Clear();
            else if (IncidentHistoryList.Count == 0)
                IncidentHistoryList.AddRange(_allIncidentHistories);
        }
    }
}
