using Ixmeto.Common;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Gathers crash recorder events from several boards. The results are keyed by board, and each
    /// board's list is in the order its events were taken.
    /// </summary>
    public abstract class CrashRecordEventLists : ICrashRecordEventLists
    {
        #region member functions

        /// <summary>
        /// This function returns the number of available events
        /// </summary>
        /// <param name="callerId">id of the caller</param>
        /// <returns>the number of available events</returns>
        public abstract uint GetNumberOfEvents(byte callerId);

        /// <summary>
        /// This function returns a list of given event type.
        /// The given cancellation token can be used to cancel the update.
        /// </summary>
        /// <param name="eventTypeSelection">selection of event types</param>
        /// <param name="cancellationToken">cancellation token to cancel the update</param>
        /// <param name="callerId">id of the caller</param>
        /// <returns>list of events with given type. The list might be empty or NULL in case of an error</returns>
        public abstract Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId);

        /// <summary>
        /// This function returns a list of given event type.
        /// The given cancellation token can be used to cancel the update.
        /// </summary>
        /// <param name="numberOfEvents">Number of events which will be returned</param>
        /// <param name="eventTypeSelection">selection of event types</param>
        /// <param name="cancellationToken">cancellation token to cancel the update</param>
        /// <param name="callerId">id of the caller</param>
        /// <returns>list of events with given type. The list might be empty or NULL in case of an error</returns>
        public abstract Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(uint numberOfEvents, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId);

        /// <summary>
        /// This function returns a list of events in given time interval.
        /// Events in given time interval are received by the internally set CrashEventFilterStart and CrashEventFilterEnd in TopCon (9.7.384-385).
        /// The given cancellation token can be used to cancel the update.
        /// </summary>
        /// <param name="timeIntervalStart">start of time interval</param>
        /// <param name="timeIntervalEnd">end of time interval</param>
        /// <param name="eventTypeSelection">selection of event types</param>
        /// <param name="cancellationToken">cancellation token to cancel the update</param>
        /// <param name="callerId">id of the caller</param>
        /// <returns>list of events in given time interval. The list might be empty or NULL in case of an error</returns>
        public abstract Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId);

        /// <summary>
        /// This function returns the sum of the available events of the given boards
        /// </summary>
        /// <param name="boards">boards to be read out</param>
        /// <param name="callerId">id of the caller</param>
        /// <returns>the number of available events</returns>
        protected uint GetNumberOfEvents(IList<IBoard> boards, byte callerId)
        {
            uint numberOfEvents = 0;

            // Boards without a crash recorder add nothing to the sum. An empty list gives 0.
            foreach (IBoard board in boards)
            {
                ICrashRecorder crashRecorder = board.CrashRecorder;
                if (crashRecorder != null)
                {
                    numberOfEvents += crashRecorder.GetNumberOfEvents(callerId);
                }
            }

            return numberOfEvents;
        }

        /// <summary>
        /// This function returns a list of given event type.
        /// The given cancellation token can be used to cancel the update.
        /// </summary>
        /// <param name="boards">selected boards to be read out</param>
        /// <param name="eventTypeSelection">selection of event types</param>
        /// <param name="cancellationToken">cancellation token to cancel the update</param>
        /// <param name="callerId">id of the caller</param>
        /// <returns>list of events with given type. The list might be empty or NULL in case of an error</returns>
        protected virtual Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(IList<IBoard> boards, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            // The limit comes from the instance-level count, not from the given boards, so it can
            // differ from the sum over these boards.
            UInt32 numberOfCrashRecoEvents = GetNumberOfEvents(callerId);
            return GetEvents(boards, numberOfCrashRecoEvents, eventTypeSelection, cancellationToken, callerId);
        }

        /// <summary>
        /// This function returns a list of given event type.
        /// The given cancellation token can be used to cancel the update.
        /// </summary>
        /// <param name="numberOfEvents">Number of events which will be returned</param>
        /// <param name="eventTypeSelection">selection of event types</param>
        /// <param name="boards">selected boards to be read out</param>
        /// <param name="cancellationToken">cancellation token to cancel the update</param>
        /// <param name="callerId">id of the caller</param>
        /// <returns>list of events with given type. The list might be empty or NULL in case of an error</returns>
        protected virtual Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(IList<IBoard> boards, uint numberOfEvents, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            Dictionary<IBoard, IList<ICrashRecorderEvent>> crashEventListsToReturn = new Dictionary<IBoard, IList<ICrashRecorderEvent>>();

            // A requested count of 0 returns an empty dictionary without reading any board.
            if (0 == numberOfEvents)
            {
                return crashEventListsToReturn;
            }

            // To get the events sorted by date, first the events at the last position are read out of each board (ascending index order)
            Dictionary<IBoard, ICrashRecorderEvent> lastEvents = new Dictionary<IBoard, ICrashRecorderEvent>();

            foreach (IBoard board in boards)
            {
                // The same board may appear more than once in the list; only its first occurrence
                // is read, because each board has a single read position.
                if (!lastEvents.ContainsKey(board))
                {
                    ICrashRecorder crashRecorder = board.CrashRecorder;
                    if (crashRecorder != null)
                    {
                        try
                        {
                            // Set the index to 0
                            CrashRecorderEventType eventType = crashRecorder.GetFirstEventType(callerId);

                            // Skips entries whose type is not selected, so the event held for each
                            // board is always one that passes the filter.
                            while (eventType != CrashRecorderEventType.None &&
                                ((!eventTypeSelection.HasFlag(CrashRecorderEventTypeSelection.Configuration) &&
                                          eventType == CrashRecorderEventType.Configuration) ||
                                 (!eventTypeSelection.HasFlag(CrashRecorderEventTypeSelection.Crash) &&
                                          eventType == CrashRecorderEventType.Crash)))
                            {
                                eventType = crashRecorder.GetNextEventType(callerId);
                            }

                            if (eventType != CrashRecorderEventType.None)
                            {
                                ICrashRecorderEvent crashEvent = crashRecorder.GetEvent(0);

                                lastEvents.Add(board, crashEvent);
                            }
                        }
                        // Catch if no events are available.
                        catch (ValueItemException)
                        { }
                    }
                }
            }

            // This is a k-way merge. Each round takes the greatest head among the boards, then
            // moves that board's head forward. It stops once enough events are taken, when every
            // board is used up, or when cancelled.
            while (crashEventListsToReturn.Values.Select((incidents) => incidents.Count).Sum() < numberOfEvents &&
                    lastEvents.Any())
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Sort the ending events by date. Break if there are no events available anymore.
                List<KeyValuePair<IBoard, ICrashRecorderEvent>> sortedEventList = lastEvents.OrderByDescending(item => item.Value).ToList();

                if (sortedEventList.Any())
                {
                    IBoard board = sortedEventList.First().Key;
                    ICrashRecorderEvent crashEvent = sortedEventList.First().Value;

                    if (crashEventListsToReturn.ContainsKey(board))
                    {
                        crashEventListsToReturn[board].Add(crashEvent);
                    }
                    else
                    {
                        List<ICrashRecorderEvent> incidentsOfOneBoard = new List<ICrashRecorderEvent>
                        {
                            crashEvent
                        };
                        crashEventListsToReturn.Add(board, incidentsOfOneBoard);
                    }

                    // Moves only the board whose event was just taken. The other boards keep their
                    // heads for the next round.
                    CrashRecorderEventType eventType = board.CrashRecorder.GetNextEventType(callerId);

                    while (eventType != CrashRecorderEventType.None &&
                        ((!eventTypeSelection.HasFlag(CrashRecorderEventTypeSelection.Configuration) &&
                                  eventType == CrashRecorderEventType.Configuration) ||
                         (!eventTypeSelection.HasFlag(CrashRecorderEventTypeSelection.Crash) &&
                                  eventType == CrashRecorderEventType.Crash)))
                    {
                        eventType = board.CrashRecorder.GetNextEventType(callerId);
                    }

                    if (eventType != CrashRecorderEventType.None)
                    {
                        crashEvent = board.CrashRecorder.GetEvent(0);
                        lastEvents[board] = crashEvent;
                    }
                    else
                    {
                        // A board with no matching events left drops out, which ends the loop once
                        // every board is used up.
                        lastEvents.Remove(board);
                    }
                }
            }

            return crashEventListsToReturn;
        }

        /// <summary>
        /// This function returns a list of events in given time interval.
        /// The given cancellation token can be used to cancel the update.
        /// </summary>
        /// <param name="timeIntervalStart">start of time interval</param>
        /// <param name="timeIntervalEnd">end of time interval</param>
        /// <param name="boards">selected boards to be read out</param>
        /// <param name="eventTypeSelection">selection of event types</param>
        /// <param name="cancellationToken">cancellation token to cancel the update</param>
        /// <param name="callerId">id of the caller</param>
        /// <returns>list of events in given time interval. The list might be empty or NULL in case of an error</returns>
        protected virtual Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(IList<IBoard> boards, DateTime timeIntervalStart, DateTime timeIntervalEnd, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId)
        {
            Dictionary<IBoard, IList<ICrashRecorderEvent>> eventLists = new Dictionary<IBoard, IList<ICrashRecorderEvent>>();

            // Time interval can be selected with both boundaries in wrong order (start => end; end => start)
            UInt64 overallEndInRTC = timeIntervalStart < timeIntervalEnd ? TimeStampConverter.ConvertToRealTimeClock(timeIntervalEnd) : TimeStampConverter.ConvertToRealTimeClock(timeIntervalStart);
            UInt64 overallStartInRTC = timeIntervalStart < timeIntervalEnd ? TimeStampConverter.ConvertToRealTimeClock(timeIntervalStart) : TimeStampConverter.ConvertToRealTimeClock(timeIntervalEnd);

            foreach (IBoard board in boards)
            {
                // Cancellation is checked between boards and between entries. Events already
                // gathered are still returned.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                ICrashRecorder crashRecorder = board.CrashRecorder;
                if (crashRecorder != null)
                {
                    // Set the index to 0
                    CrashRecorderEventType eventType = crashRecorder.GetFirstEventType(callerId);

                    while (eventType != CrashRecorderEventType.None)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        if ((eventTypeSelection.HasFlag(CrashRecorderEventTypeSelection.Configuration) &&
                            eventType == CrashRecorderEventType.Configuration) ||
                            (eventTypeSelection.HasFlag(CrashRecorderEventTypeSelection.Crash) &&
                            eventType == CrashRecorderEventType.Crash))
                        {
                            ICrashRecorderEvent crashEvent = crashRecorder.GetEvent(0);

                            // Stops this board at the first selected event older than the window,
                            // which assumes entries come newest first. Older entries are never
                            // read.
                            if (crashEvent.TimeStamp < overallStartInRTC)
                                break;

                            // Events newer than the window are skipped but iteration goes on, so
                            // the window bounds are inclusive on both ends.
                            if (crashEvent.TimeStamp <= overallEndInRTC)
                            {
                                // A board only gets an entry when at least one event falls in the
                                // window. Boards with no match are absent, not mapped to an empty
                                // list.
                                if (!eventLists.ContainsKey(board))
                                {
                                    List<ICrashRecorderEvent> eventList = new List<ICrashRecorderEvent>();
                                    eventLists.Add(board, eventList);
                                }

                                eventLists[board].Add(crashEvent);
                            }
                        }

                        eventType = crashRecorder.GetNextEventType(callerId);
                    }
                }
            }

            return eventLists;
        }

        /// <summary>
        /// Get a list of crash recorders which can be accessed by selected devices onsite
        /// </summary>
        /// <param name="devices">list of all available devices</param>
        /// <param name="boards">list of all available boards</param>
        /// <returns>list of the boards of the selected devices followed by the selected boards</returns>
        protected virtual List<IBoard> GetSelectedBoards(IList<IDevice> devices, IList<IBoard> boards)
        {
            // Device boards come first, then the explicit boards. Duplicates are kept, and the
            // merge reads each board only once.
            List<IBoard> selectedBoards = new List<IBoard>();

            // First Add Boards of selected Devices
            if (devices != null)
            {
                foreach (IDevice device in devices)
                {
                    foreach (Ixmeto.Common.DeviceControl.Board.ICommonBoard board in device.GetBoards())
                    {
                        // A board that is not an IBoard is added as null.
                        selectedBoards.Add(board as IBoard);
                    }
                }
            }

            // Then Add selected Boards
            if (boards != null)
            {
                selectedBoards.AddRange(boards);
            }

            return selectedBoards;
        }
        #endregion member functions
    }
}
