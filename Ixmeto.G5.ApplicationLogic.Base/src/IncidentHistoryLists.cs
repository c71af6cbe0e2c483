/*
 * Gathers incident history (errors, warnings and events) from a set of boards and returns it
 * grouped per board. Derived classes implement the public interface methods, while the helpers
 * here do the work. GetSelectedBoards flattens devices and explicit boards into one list, and
 * GetNumberOfIncidents sums per-board counts. The two GetIncidents overloads walk each board's
 * history with GetFirstIncident and GetNextIncident: one merges the boards to return a fixed
 * number of incidents, and the other filters by a time interval. ValueItemException from a read is
 * swallowed per board, so a failing board simply contributes nothing further.
 */
using Ixmeto.Common;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.Device;
using Ixmeto.Common.DeviceControl.Incidents;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base;

public abstract class IncidentHistoryLists : IIncidentHistoryLists
{
    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetErrors(uint numberOfErrors, CancellationToken cancellationToken, byte callerId);

    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(uint numberOfWarnings, CancellationToken cancellationToken, byte callerId);

    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetEvents(uint numberOfEvents, CancellationToken cancellationToken, byte callerId);

    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId);

    public abstract uint GetNumberOfIncidents(byte callerId);

    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetErrors(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId);

    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId);

    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId);

    public abstract Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(DateTime timeIntervalStart, DateTime timeIntervalEnd, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId);

    /// <summary>
    /// Counts are summed without deduplication, so a board listed twice is counted twice; boards
    /// without an incident history add nothing.
    /// </summary>
    protected uint GetNumberOfIncidents(IList<ICommonBoard> boards, byte callerId)
    {
        uint numberOfIncidents = 0;
        foreach (var board in boards)
        {
            var incidentHistory = board.IncidentHistory;
            if (incidentHistory == null)
            {
                continue;
            }
            try
            {
                // If this read throws ValueItemException, nothing is added for that board and
                // counting goes on with the next one.
                numberOfIncidents += incidentHistory.GetNumberOfIncidents(callerId);
            }
            catch (ValueItemException)
            {

            }
        }
        return numberOfIncidents;
    }

    /// <summary>
    /// Merges the boards' histories. Each board keeps one pending incident, and the highest-ordered
    /// pending incident across all boards is taken until numberOfIncidents have been collected or
    /// every history is exhausted.
    /// </summary>
    public virtual Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonBoard> boards,
                                                                           uint numberOfIncidents,
                                                                           IncidentTypeSelection selection,
                                                                           CancellationToken cancellationToken,
                                                                           byte callerId)
    {
        var incidents = new Dictionary<ICommonBoard, IList<IIncident>>();
        // numberOfIncidents is unsigned, so this only catches 0, which returns an empty dictionary
        // without reading any history.
        if(numberOfIncidents <= 0)
        {
            return incidents;
        }
        var nextIncidents = new Dictionary<ICommonBoard, IIncident>();
        foreach (var board in boards)
        {
            // This skips a repeated board only when it already holds a pending incident; a repeat
            // of a board that had none is scanned again.
            if (nextIncidents.ContainsKey(board))
            {
                continue;
            }
            var incidentHistory = board.IncidentHistory;
            if(incidentHistory == null)
            {
                continue;
            }
            try
            {
                // Incidents of unselected types are skipped. An incident whose type is none of
                // Error, Warning or Event never meets the skip condition and is kept.
                IIncident? incident = incidentHistory.GetFirstIncident();
                while(incident != null && 
                      (!selection.HasFlag(IncidentTypeSelection.Error)   && incident.Type == IncidentType.Error ||
                       !selection.HasFlag(IncidentTypeSelection.Warning) && incident.Type == IncidentType.Warning ||
                       !selection.HasFlag(IncidentTypeSelection.Event)   && incident.Type == IncidentType.Event))
                {
                    incident = incidentHistory.GetNextIncident();
                }

                if (incident != null)
                {
                    nextIncidents.Add(board, incident);
                }
            }
            catch (ValueItemException ex)
            {

            }
        }

        // Example: numberOfIncidents is 3, board A has pending a1 and board B has pending b1,
        // ordered above a1. b1 is taken and B advances to b2, then the higher of a1 and b2 is
        // taken, and so on until three are collected or both boards run dry.
        while (incidents.Values.Sum(incidents => incidents.Count) < numberOfIncidents && nextIncidents.Any())
        {
            if(cancellationToken.IsCancellationRequested)
            {
                // Cancellation returns the incidents collected so far rather than throwing.
                return incidents;
            }
            // Ordering relies on the incidents' default comparison, descending, so the first entry
            // is the next incident to emit.
            var sortedIncidents = nextIncidents.OrderByDescending(item => item.Value).ToList();
            
            if(sortedIncidents.Any())
            {
                var nextBoard = sortedIncidents.First().Key;
                var nextIncident = sortedIncidents.First().Value;
                if (incidents.ContainsKey(nextBoard))
                {
                    incidents[nextBoard].Add(nextIncident);
                }
                else
                {
                    var list = new List<IIncident>() { nextIncident };
                    incidents.Add(nextBoard, list);
                }
                try
                {
                    // Continues the chosen board's history from where the first pass left its
                    // cursor, again skipping unselected types.
                    nextIncident = nextBoard.IncidentHistory.GetNextIncident();
                    while (nextIncident != null &&
                      (!selection.HasFlag(IncidentTypeSelection.Error) && nextIncident.Type == IncidentType.Error ||
                       !selection.HasFlag(IncidentTypeSelection.Warning) && nextIncident.Type == IncidentType.Warning ||
                       !selection.HasFlag(IncidentTypeSelection.Event) && nextIncident.Type == IncidentType.Event))
                    {
                        nextIncident = nextBoard.IncidentHistory.GetNextIncident();
                    }
                }
                catch (ValueItemException e)
                {
                    // A read failure ends that board's contribution, just as reaching the end of
                    // its history does.
                    nextIncident = null;
                }
                if (nextIncident != null)
                {
                    nextIncidents[nextBoard] = nextIncident;
                }
                else
                {
                    // Removing exhausted boards is what lets the nextIncidents.Any() condition end
                    // the loop.
                    nextIncidents.Remove(nextBoard);
                }
            }
        }
        return incidents;
    }

    /// <summary>
    /// Returns every selected incident whose time stamp lies within the interval, grouped per
    /// board, with no limit on the count.
    /// </summary>
    public virtual Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonBoard> boards,
                                                                           DateTime timeIntervalStart,
                                                                           DateTime timeIntervalEnd,
                                                                           IncidentTypeSelection selection,
                                                                           CancellationToken cancellationToken,
                                                                           byte callerId)
    {
        var incidents = new Dictionary<ICommonBoard, IList<IIncident>>();
        // The bounds are normalized so the argument order does not matter: timeStampIntervalStart
        // gets the later DateTime's converted value, and timeStampIntervalEnd gets the earlier
        // one. Example: 10:00 and 12:00, in either order, give timeStampIntervalStart from 12:00
        // and timeStampIntervalEnd from 10:00.
        ulong timeStampIntervalStart = timeIntervalStart < timeIntervalEnd ? TimeStampConverter.ConvertToRealTimeClock(timeIntervalEnd) : TimeStampConverter.ConvertToRealTimeClock(timeIntervalStart);
        ulong timeStampIntervalEnd = timeIntervalStart < timeIntervalEnd ? TimeStampConverter.ConvertToRealTimeClock(timeIntervalStart) : TimeStampConverter.ConvertToRealTimeClock(timeIntervalEnd);
        var scannedBoards = new HashSet<ICommonBoard>();
        foreach (var board in boards)
        {
            if(cancellationToken.IsCancellationRequested)
            {
                return incidents;
            }
            // Makes a board listed twice be read only once.
            if (!scannedBoards.Add(board))
            {
                continue;
            }
            var incidentHistory = board.IncidentHistory;
            if(incidentHistory == null)
            {
                continue;
            }
            // A ValueItemException from any read ends the scan of this board; incidents already
            // added for it are kept, and the next board is scanned.
            try
            {
                IIncident? incident = incidentHistory.GetFirstIncident();
                while (incident != null)
                {
                    // Stopping at the first incident older than the lower bound assumes each
                    // history yields incidents newest first. Cancellation only breaks this inner
                    // loop and is acted on at the next board's check.
                    if(cancellationToken.IsCancellationRequested || incident.TimeStamp < timeStampIntervalEnd)
                    {
                        break;
                    }
                    // Both bounds are inclusive, and the type must be selected explicitly. Unlike
                    // in the count-based overload, an incident of any other type is therefore left
                    // out.
                    if (incident.TimeStamp <= timeStampIntervalStart &&
                        (selection.HasFlag(IncidentTypeSelection.Error)   && incident.Type == IncidentType.Error ||
                         selection.HasFlag(IncidentTypeSelection.Warning) && incident.Type == IncidentType.Warning ||
                         selection.HasFlag(IncidentTypeSelection.Event)   && incident.Type == IncidentType.Event))
                    {
                        if (incidents.ContainsKey(board))
                        {
                            incidents[board].Add(incident);
                        }
                        else
                        {
                            var list = new List<IIncident>() { incident };
                            incidents.Add(board, list);
                        }
                    }
                    incident = incidentHistory.GetNextIncident();
                }
            }
            catch(ValueItemException e)
            {

            }
        }
        return incidents;
    }

    /// <summary>
    /// Boards of each device come first, then the explicit boards. Nothing is deduplicated, so a
    /// board given both ways appears twice and GetNumberOfIncidents counts it twice. A null
    /// argument is ignored, and two nulls yield an empty list.
    /// </summary>
    protected virtual List<ICommonBoard> GetSelectedBoards(IList<ICommonDevice>? devices, IList<ICommonBoard>? boards)
    {
        var selectedBoards = new List<ICommonBoard>();
        if (devices != null)
        {
            foreach (ICommonDevice device in devices)
            {
                selectedBoards.AddRange(device.GetBoards());
            }
        }
        if (boards != null)
        {
            selectedBoards.AddRange(boards);
        }
        return selectedBoards;
    }
}
