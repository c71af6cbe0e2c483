using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.Device;
using Ixmeto.Common.DeviceControl.Incidents;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// A class providing access to a dictionary of device incident lists.
/// </summary>
public sealed class DeviceIncidentHistoryLists : IncidentHistoryLists, IDeviceIncidentHistoryLists
{
    /// <summary>
    /// The device whose boards this instance serves. Every board passed in or returned must carry
    /// its DeviceId.
    /// </summary>
    private readonly IDevice _device;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceIncidentHistoryLists"/> class based on the specified device.
    /// </summary>
    /// <param name="device">An incident capable device.</param>
    public DeviceIncidentHistoryLists(IDevice device)
    {
        // Rejects null at construction, so later calls can read _device.DeviceId without a null
        // check.
        _device = device ?? throw new ArgumentNullException(nameof(device));
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetErrors(uint numberOfErrors, CancellationToken cancellationToken, byte callerId)
    {
        // Without an explicit board list, the query covers every board of this one device. The
        // result has one dictionary entry per board, and the count applies to each board, not to
        // the total.
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, numberOfErrors, IncidentTypeSelection.Error, cancellationToken, callerId);
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(uint numberOfWarnings, CancellationToken cancellationToken, byte callerId)
    {
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, numberOfWarnings, IncidentTypeSelection.Warning, cancellationToken, callerId);
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetEvents(uint numberOfEvents, CancellationToken cancellationToken, byte callerId)
    {
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, numberOfEvents, IncidentTypeSelection.Event, cancellationToken, callerId);
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
    {
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, numberOfIncidents, incidentTypeSelection, cancellationToken, callerId);
    }

    /// <inheritdoc />
    public override uint GetNumberOfIncidents(byte callerId)
    {
        // The count is taken over all boards of this device.
        var allBoards = GetAllBoards();
        return GetNumberOfIncidents(allBoards, callerId);
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetErrors(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
    {
        // The time-span overloads follow the same rule as the count overloads: all boards of this
        // device, one entry per board.
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Error, cancellationToken, callerId);
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
    {
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Warning, cancellationToken, callerId);
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
    {
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Event, cancellationToken, callerId);
    }

    /// <inheritdoc />
    public override Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(DateTime timeIntervalStart, DateTime timeIntervalEnd, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
    {
        var allBoards = GetAllBoards();
        return GetIncidents(allBoards, timeIntervalStart, timeIntervalEnd, incidentTypeSelection, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of Errors of the selected boards.
    /// </summary>
    /// <param name="boards">List of boards.</param>
    /// <param name="numberOfErrors">Number of Errors to be retrieved.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>An array list containing the latest Errors of a device. The array list is empty in case no Errors are available.</returns>
    public Dictionary<ICommonBoard, IList<IIncident>> GetErrors(IList<ICommonBoard> boards, uint numberOfErrors, CancellationToken cancellationToken, byte callerId)
    {
        // Passing no devices makes the selection come from the given boards alone. Any board
        // belonging to another device makes the whole call throw ArgumentOutOfRangeException
        // before anything is read.
        var selectedBoards = GetSelectedBoards(null, boards);
        // This calls the overridden GetIncidents, which validates the boards a second time. That
        // is harmless because validation does not change the list.
        return GetIncidents(selectedBoards, numberOfErrors, IncidentTypeSelection.Error, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of Warnings of the selected boards.
    /// </summary>
    /// <param name="boards">List of boards.</param>
    /// <param name="numberOfWarnings">Number of Warnings to be retrieved.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>An array list containing the latest Warnings of a device. The array list is empty in case no Warnings are available.</returns>
    public Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(IList<ICommonBoard> boards, uint numberOfWarnings, CancellationToken cancellationToken, byte callerId)
    {
        var selectedBoards = GetSelectedBoards(null, boards);
        return GetIncidents(selectedBoards, numberOfWarnings, IncidentTypeSelection.Warning, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of Events of the selected boards.
    /// </summary>
    /// <param name="boards">List of boards.</param>
    /// <param name="numberOfEvents">Number of Events to be retrieved.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>An array list containing the latest Events of a device. The array list is empty in case no Events are available.</returns>
    public Dictionary<ICommonBoard, IList<IIncident>> GetEvents(IList<ICommonBoard> boards, uint numberOfEvents, CancellationToken cancellationToken, byte callerId)
    {
        var selectedBoards = GetSelectedBoards(null, boards);
        return GetIncidents(selectedBoards, numberOfEvents, IncidentTypeSelection.Event, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of events of the specified types from each of the specified boards.<br />
    /// The method returns for each board a sorted array list containing the latest events of the provided types.
    /// If there are no events, the array list is empty.
    /// </summary>
    /// <param name="boards">The boards for which the latest events will be returned.</param>
    /// <param name="numberOfIncidents">Number of events that will be retrieved from each board.</param>
    /// <param name="incidentTypeSelection">Incidents eg. events of the device that should be returned, eg. errors, warnings or both.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>
    /// A dictionary where the keys are the requested boards and the values are the corresponding array lists with events.<br />
    /// The method returns an empty dictionary in case of an error.
    /// </returns>
    public override Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonBoard> boards, uint numberOfIncidents, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
    {
        // Validates again here because callers can reach this public overload directly with
        // arbitrary boards.
        var selectedBoards = GetSelectedBoards(null, boards);

        // Must call base rather than the overload itself. Calling this overload would recurse
        // forever.
        return base.GetIncidents(selectedBoards, numberOfIncidents, incidentTypeSelection, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of Errors of the selected boards in a specified data time range.
    /// </summary>
    /// <param name="boards">List of boards with which the function is used.</param>
    /// <param name="timeIntervalStart">The beginning date of the period to be retrieved.</param>
    /// <param name="timeIntervalEnd">The end date of the period to be retrieved.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>An array list containing the Errors of a device logged in the specified period. The array list is empty in case no Errors are available.</returns>
    public Dictionary<ICommonBoard, IList<IIncident>> GetErrors(IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
    {
        var selectedBoards = GetSelectedBoards(null, boards);
        return GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Error, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of Warnings of the selected boards in a specified data time range.
    /// </summary>
    /// <param name="boards">List of boards with which the function is used.</param>
    /// <param name="timeIntervalStart">The beginning date of the period to be retrieved.</param>
    /// <param name="timeIntervalEnd">The end date of the period to be retrieved.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>An array list containing the Warnings of a device logged in the specified period. The array list is empty in case no Warnings are available.</returns>
    public Dictionary<ICommonBoard, IList<IIncident>> GetWarnings(IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
    {
        var selectedBoards = GetSelectedBoards(null, boards);
        return GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Warning, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of Events of the selected boards in a specified data time range.
    /// </summary>
    /// <param name="boards">List of boards with which the function is used.</param>
    /// <param name="timeIntervalStart">The beginning date of the period to be retrieved.</param>
    /// <param name="timeIntervalEnd">The end date of the period to be retrieved.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>An array list containing the Events of a device logged in the specified period. The array list is empty in case no Events are available.</returns>
    public Dictionary<ICommonBoard, IList<IIncident>> GetEvents(IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
    {
        var selectedBoards = GetSelectedBoards(null, boards);
        return GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, IncidentTypeSelection.Event, cancellationToken, callerId);
    }

    /// <summary>
    /// Retrieves a list of Incidents of the specified boards in a specified data time interval.
    /// </summary>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <param name="boards">List of boards for which the Incidents will be returned.</param>
    /// <param name="timeIntervalStart">The beginning date of the period to be retrieved.</param>
    /// <param name="timeIntervalEnd">The end date of the period to be retrieved.</param>
    /// <param name="incidentTypeSelection">Incidents eg. events of the device that should be returned, eg. errors, warnings or both.</param>
    /// <param name="callerId">Identification number of the calling object.</param>
    /// <returns>An array list containing the array lists of incidents of a device logged in the specified period.</returns>
    public override Dictionary<ICommonBoard, IList<IIncident>> GetIncidents(IList<ICommonBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, IncidentTypeSelection incidentTypeSelection, CancellationToken cancellationToken, byte callerId)
    {
        // Same rule as the count-based overload: reject boards of other devices before querying.
        var selectedBoards = GetSelectedBoards(null, boards);

        // Calls base explicitly to avoid recursing into this override.
        return base.GetIncidents(selectedBoards, timeIntervalStart, timeIntervalEnd, incidentTypeSelection, cancellationToken, callerId);
    }

    /// <inheritdoc />
    protected override List<ICommonBoard> GetSelectedBoards(IList<ICommonDevice>? devices, IList<ICommonBoard>? boards)
    {
        // The base class builds the board list. This override only adds the device-membership
        // check on top of it.
        var selectedBoards = base.GetSelectedBoards(devices, boards);

        // Fails on the first foreign board, so a mixed list returns nothing rather than a partial
        // result.
        foreach (var board in selectedBoards)
        {
            if (board.DeviceId != _device.DeviceId)
            {
                throw new ArgumentOutOfRangeException("board", $"The board with DeviceId: {board.DeviceId}|BoardId: {board.BoardId} is not part of the device ${_device.DeviceId}.");
            }
        }

        return selectedBoards;
    }

    private List<ICommonBoard> GetAllBoards()
    {
        // A list holding only this device, with no explicit boards, so the base selection yields
        // all boards of this device. The membership check then passes for every board.
        List<ICommonDevice> devices = new() { _device };
        return GetSelectedBoards(devices, null);
    }
}
