using Ixmeto.Common.DeviceControl.Incidents;

namespace Ixmeto.Common.DeviceControl.Board
{
    /// <summary>
    /// The incident history provides access to errors, warnings and events
    /// accumulated by the device.
    ///
    /// Upon recognition of an error, the device will save a certain amount of
    /// device data, for example, the values of error bits, which resulted in
    /// the recognition of the error. The same applies to warnings and events.
    /// An object of this type mirrors such data in the corresponding device.
    /// 
    /// Each position in the incident history refers to an incident of
    /// one of the three types. It depends on selection, which incident
    /// type a method actually retrieves the incident for.
    /// 
    /// Two different querying methods are available. One can retrieve all
    /// incidents at once in lists or one can visit each incident at a time.
    /// It demands less resources to visit all incidents individually.
    /// </summary>
    /// <see cref="IncidentTypeSelection"/>
    /// <see cref="IncidentTypeSelectionExtensions.GetUseStickyBits(IncidentTypeSelection)"/>
    /// <see cref="IIncidentHistoryLists"/>
    public interface IIncidentHistory
    {
        /// <summary>
        /// Retrieves the first incident according the sticky bits filter.
        /// If you desire a specific incident, regardless of the incident
        /// type selection, use <seealso cref="Board.ICommonBoard.IncidentHistoryLists"/> and retrieve
        /// its list.
        /// </summary>
        /// <returns>incident; null if there are no (further) incidents</returns>
        IIncident GetFirstIncident(byte callerId = 0);

        /// <summary>
        /// Retrieves the next incident according to the sticky bits filter.
        /// In addition to any preceding call, it will either return
        /// null when a preceding call returned null.
        /// Therefore, one can iterate over all incidents starting at the first incident.
        /// </summary>
        /// <returns>incident; null if there are no further incidents</returns>
        IIncident GetNextIncident(byte callerId = 0);

        /// <summary>
        /// Gets the number of incidents according to the sticky bits filter
        /// </summary>
        /// <returns>the number of incidents af seen with the sticky bits pov</returns>
        uint GetNumberOfIncidents(byte callerId = 0);

        /// <summary>
        /// Clears the incident history in the device and all instances of this
        /// type representing it.
        /// </summary>
        /// <returns>true, if cleared; false, otherwise</returns>
        /// <param name="callerId">For future use only</param>
        bool ClearIncidentHistory(byte callerId = 0);
    }
}
