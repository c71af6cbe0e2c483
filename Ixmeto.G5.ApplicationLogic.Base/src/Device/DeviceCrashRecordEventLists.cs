using Ixmeto.G5.ApplicationLogic.Base.Board;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
  /// <summary>
  /// Represents all crash record event lists of a device.
  /// </summary>
  public sealed class DeviceCrashRecordEventLists : CrashRecordEventLists
  {
    /// <summary>
    /// Fixed at construction; every query of this instance is limited to the boards of this one
    /// device.
    /// </summary>
    private readonly IDevice _device;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceCrashRecordEventLists"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <exception cref="ArgumentNullException"></exception>
    public DeviceCrashRecordEventLists(IDevice device)
    {
      _device = device ?? throw new ArgumentNullException(nameof(device));
    }

    /// <summary>
    /// Gets the number of events for all crash record event lists of the device.
    /// </summary>
    /// <param name="callerId">The unique caller ID.</param>
    /// <returns>The number of events.</returns>
    public override uint GetNumberOfEvents(byte callerId)
    {
      // The board list is rebuilt on every call, so boards added to or removed from the device
      // since the last call are taken into account.
      List<IBoard> boards = GetAllBoards();
      return GetNumberOfEvents(boards, callerId);
    }

    /// <summary>
    /// Tries to get all events for all crash record event lists of the device and a certain event type.
    /// </summary>
    /// <param name="eventTypeSelection">The event type selection.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="callerId">The unique caller ID.</param>
    /// <returns>The dictionary of board and a list of events.</returns>
    public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(CrashRecorderEventTypeSelection eventTypeSelection, global::System.Threading.CancellationToken cancellationToken, byte callerId)
    {
      List<IBoard> boards = GetAllBoards();
      return GetEvents(boards, eventTypeSelection, cancellationToken, callerId);
    }

    /// <summary>
    /// Tries to get a number of events for all crash record event lists of the device and a certain event type.
    /// </summary>
    /// <param name="numberOfEvents">The number of events.</param>
    /// <param name="eventTypeSelection">The event type selection.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="callerId">The unique caller ID.</param>
    /// <returns>The dictionary of board and a list of events.</returns>
    public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(uint numberOfEvents, CrashRecorderEventTypeSelection eventTypeSelection, global::System.Threading.CancellationToken cancellationToken, byte callerId)
    {
      List<IBoard> boards = GetAllBoards();
      return GetEvents(boards, numberOfEvents, eventTypeSelection, cancellationToken, callerId);
    }

    /// <summary>
    /// Tries to get the events specified by a start and end time for all crash record event lists of the system and a certain event type.
    /// </summary>
    /// <param name="timeIntervalStart">The start local time in UTC of the time interval in which the events occurred.</param>
    /// <param name="timeIntervalEnd">The end local time in UTC of the time interval in which the events occurred.</param>
    /// <param name="eventTypeSelection">The event type selection.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="callerId">The unique caller ID.</param>
    /// <returns>The dictionary of board and a list of events.</returns>
    public override Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CrashRecorderEventTypeSelection eventTypeSelection, global::System.Threading.CancellationToken cancellationToken, byte callerId)
    {
      List<IBoard> boards = GetAllBoards();
      return GetEvents(boards, timeIntervalStart, timeIntervalEnd, eventTypeSelection, cancellationToken, callerId);
    }

    /// <inheritdoc/>
    protected override List<IBoard> GetSelectedBoards(IList<IDevice> devices, IList<IBoard> boards)
    {
      // The base selection is checked again afterwards, so a selection that would reach another
      // device fails instead of mixing in foreign events.
      List<IBoard> result = base.GetSelectedBoards(devices, boards);

      // An empty selection passes the check unchanged and is returned as an empty list.
      foreach(IBoard board in result)
      {
        // Boards are matched by DeviceId only; the BoardId is used in the message but not in the
        // check.
        if(board.DeviceId != _device.DeviceId)
        {
          // One foreign board is enough to throw, so no partial result is ever returned from this
          // override.
          throw new ArgumentOutOfRangeException("board", $"The board with DeviceId: {board.DeviceId}|BoardId: {board.BoardId} is not part of the device ${_device.DeviceId}.");
        }
      }

      return result;
    }

    /// <summary>
    /// Selects every board of the wrapped device by passing it as the only device and giving no
    /// board filter.
    /// </summary>
    private List<IBoard> GetAllBoards()
    {
      List<IDevice> devices = new List<IDevice>()
      {
        _device
      };

      // Passing null for the boards leaves the choice of boards to the device list; because this
      // call is virtual it also runs the device check in this class.
      return GetSelectedBoards(devices, null);
    }
  }
}
