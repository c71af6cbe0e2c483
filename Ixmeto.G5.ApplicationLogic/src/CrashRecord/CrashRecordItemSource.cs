/*
 * Turns crash events read from the device system into display items, either for all boards at once
 * or for one board named by a DTO. Both public methods ask an event list for crash-type events
 * grouped per IBoard. They then lazily project each event through one of two MapEventToItem
 * overloads, and both of those funnel into a core overload. There the caller's factory builds the
 * item from IDs and device type, the event fields are copied, and the error code is decoded into
 * group, code and name via the incident resources. Caught lookup exceptions are logged and yield
 * an empty or partly built sequence.
 */
using Ixmeto.Common;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.Incidents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.CrashRecord
{
    public class CrashRecordItemSource : ICrashRecordItemSource
    {
        /// <summary>
        /// GetAllItems reads the crash event lists of this system core directly, while GetItems
        /// navigates from it to one device and one converter board.
        /// </summary>
        private readonly ISystem _system;
        private readonly ILogging _logger;
        /// <summary>
        /// Resolves decoded incident group and code numbers into the group, error code and name
        /// texts put on each item.
        /// </summary>
        private readonly IGlobalIncidentResources _globalIncidentResources;

        public CrashRecordItemSource(ICommonSystemWrapper systemWrapper, ILoggingWrapper loggingWrapper, IGlobalIncidentResources globalIncidentResources)
        {
            systemWrapper = (systemWrapper ?? throw new ArgumentNullException(nameof(systemWrapper)));
            // A null CommonSystem casts to null and is stored as is; a non-null value that does
            // not implement ISystem makes the cast throw InvalidCastException.
            _system = (ISystem)systemWrapper.CommonSystem;

            loggingWrapper = loggingWrapper ?? throw new ArgumentNullException(nameof(loggingWrapper));
            var logging = loggingWrapper?.Logger;
            // A wrapper whose Logger is null is rejected with ArgumentException rather than
            // ArgumentNullException, because the wrapper argument itself is present.
            _logger = logging ?? throw new ArgumentException($"Property {nameof(loggingWrapper.Logger)} may not be null.", nameof(loggingWrapper));

            _globalIncidentResources = globalIncidentResources ?? throw new ArgumentNullException(nameof(globalIncidentResources));
        }

        /// <inheritdoc />
        public IEnumerable<ICrashRecordItem> GetAllItems(CrashRecordItemFactory itemFactory, CancellationToken cancellationToken)
        {
            if (itemFactory == null)
            {
                throw new ArgumentNullException(nameof(itemFactory));
            }

            // Starts empty, so the method returns an empty sequence when no event list exists or
            // the read throws before any board is added.
            IEnumerable<ICrashRecordItem> crashRecordItems = Enumerable.Empty<ICrashRecordItem>();

            try
            {
                var events = this._system.CrashRecordEventLists;

                if (events != null)
                {
                    // Only crash-type events are requested, and they come back grouped per board;
                    // any exception other than ValueItemException passes to the caller.
                    foreach (KeyValuePair<IBoard, IList<ICrashRecorderEvent>> kvp in events.GetEvents(CrashRecorderEventTypeSelection.Crash, cancellationToken))
                    {
                        IBoard board = kvp.Key;
                        IList<ICrashRecorderEvent> list = kvp.Value;

                        // Concat and Select are lazy, so MapEventToItem runs for each event only
                        // when the caller enumerates the result, which is outside this try.
                        // Copying kvp.Key into a local gives each lambda its own board. Example: a
                        // board with 2 events and another with 3 yield 5 items, in the
                        // dictionary's order.
                        crashRecordItems = crashRecordItems.Concat(list.Select(ev => MapEventToItem(ev, itemFactory, board)));
                    }
                }
            }
            catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException vie)
            {
                // A ValueItemException ends the loop early, and boards already concatenated stay
                // in the returned sequence.
                _logger.LogError("Parameter not supported.", vie);
            }

            return crashRecordItems;
        }

        /// <inheritdoc />
        public IEnumerable<ICrashRecordItem> GetItems(IBoardDto boardDto, CrashRecordItemFactory itemFactory, CancellationToken cancellationToken)
        {
            if (boardDto == null)
            {
                throw new ArgumentNullException(nameof(boardDto));
            }

            if (itemFactory == null)
            {
                throw new ArgumentNullException(nameof(itemFactory));
            }

            var deviceDto = boardDto.ParentDevice ?? throw new ArgumentException($"Property {nameof(boardDto.ParentDevice)} may not be null.", nameof(boardDto));

            // A BoardId of 0 skips the lookup entirely and falls through to the empty result.
            if (boardDto.BoardId != 0)
            {
                try
                {
                    // The ?. chain yields a null board when the system, the device for DeviceId or
                    // its converter board is missing, which leads to the empty result instead of
                    // an exception.
                    var board = this._system?.GetDevice(deviceDto.DeviceId)?.GetConverterBoard(boardDto.BoardId);

                    var events = board?.CrashRecordEventLists;

                    if (events != null)
                    {
                        var eventsDict = events.GetEvents(CrashRecorderEventTypeSelection.Crash, cancellationToken);
                        // The dictionary may lack the requested board; ContainsKey keeps the
                        // indexer from throwing KeyNotFoundException.
                        if (eventsDict.ContainsKey(board))
                        {
                            // Mapping is deferred to enumeration and uses the DTO overload, so
                            // names come from the DTOs and not from the board object.
                            return eventsDict[board].Select(ev => MapEventToItem(ev, itemFactory, boardDto, deviceDto));
                        }
                    }
                }
                catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException vie)
                {
                    _logger.LogError("Parameter not supported.", vie);
                }
                catch (NullReferenceException nre)
                {
                    // A NullReferenceException inside the lookup, for instance from a null
                    // dictionary returned by GetEvents, is logged with the same message and ends
                    // in the empty result.
                    _logger.LogError("Parameter not supported.", nre);
                }
            }


            return Enumerable.Empty<ICrashRecordItem>();
        }

        /// <summary>
        /// Maps a <see cref="ICrashRecorderEvent"/> and an existing <see cref="IBoard"/> to an <see cref="ICrashRecordItem"/>.
        /// </summary>
        /// <param name="crashRecorderEvent">Crash recorder event</param>
        /// <param name="itemFactory">A delegate used to create the item</param>
        /// <param name="board">Existing <see cref="IBoard"/> system instance</param>
        /// <returns>Mapped <see cref="ICrashRecordItem"/></returns>
        private ICrashRecordItem MapEventToItem(ICrashRecorderEvent crashRecorderEvent, CrashRecordItemFactory itemFactory, IBoard board)
        {
            // Uses the board's own DeviceId and G5DeviceType; only BoardName is set afterwards, so
            // DeviceName keeps whatever the factory gave it.
            var item = this.MapEventToItem(crashRecorderEvent, itemFactory, board.BoardId, board.DeviceId, board.G5DeviceType);
            item.BoardName = board.GetBoardName();

            return item;
        }

        /// <summary>
        /// Maps a <see cref="ICrashRecorderEvent"/> and an existing <see cref="IBoard"/> to an <see cref="ICrashRecordItem"/>.
        /// </summary>
        /// <param name="crashRecorderEvent">Crash recorder event</param>
        /// <param name="itemFactory">A delegate used to create the item</param>
        /// <param name="boardDto">Board DTO</param>
        /// <param name="deviceDto">Parent device DTO</param>
        /// <returns>Mapped <see cref="ICrashRecordItem"/></returns>
        private ICrashRecordItem MapEventToItem(ICrashRecorderEvent crashRecorderEvent, CrashRecordItemFactory itemFactory, IBoardDto boardDto, IDeviceDto deviceDto)
        {
            // BoardId and DeviceType come from the board DTO, DeviceId from the parent device DTO;
            // both names are then set from the DTOs.
            var item = this.MapEventToItem(crashRecorderEvent, itemFactory, boardDto.BoardId, deviceDto.DeviceId, boardDto.DeviceType);
            item.DeviceName = deviceDto.DeviceName;
            item.BoardName = boardDto.BoardName;

            return item;
        }

        /// <summary>
        /// Maps a <see cref="ICrashRecorderEvent"/> and an existing <see cref="IBoard"/> to an <see cref="ICrashRecordItem"/>.
        /// </summary>
        /// <param name="crashRecorderEvent">Crash recorder event</param>
        /// <param name="itemFactory">A delegate used to create the item</param>
        /// <param name="boardId">ID of the board</param>
        /// <param name="deviceId">ID of the board's device</param>
        /// <param name="deviceType">Type of the board's device</param>
        /// <returns>Mapped <see cref="ICrashRecordItem"/></returns>
        private ICrashRecordItem MapEventToItem(ICrashRecorderEvent crashRecorderEvent, CrashRecordItemFactory itemFactory, ushort boardId, ushort deviceId, G5DeviceType? deviceType)
        {
            // The factory runs once per event, and its result is used at once, so it has to return
            // a non-null item.
            var item = itemFactory(boardId, deviceId, deviceType);

            item.EntryType = crashRecorderEvent.EventType;
            item.TimeStamp = crashRecorderEvent.TimeStamp;
            item.FirmwareVersion = crashRecorderEvent.FirmwareVersion;

            // Incident decodes the raw ErrorCode into a type, a group and a code.
            var incident = new Incident(crashRecorderEvent.ErrorCode);

            // For NoIncident, the three error properties keep the values the factory gave them.
            if (incident.Type != IncidentType.NoIncident)
            {
                item.ErrorGroup = _globalIncidentResources.GetIncidentGroup(incident.Group);
                item.ErrorCode = _globalIncidentResources.GetErrorCode(incident.Group, incident.Code);
                item.ErrorName = _globalIncidentResources.GetIncidentName(incident.Group, incident.Code);
            }

            return item;
        }
    }
}
