/*
 * Reads a unit's state, error and warning flags and its incident list through six device object
 * items looked up by function group. It also exposes the first three as monitorable value items. A
 * subclass must implement InitObjectItems, and the protected InitObjectItems(functionsGroup)
 * either fills all six items or, if a lookup fails, clears them all. Incidents are read like a
 * cursor: GetFirstIncident starts the walk and each GetNextIncident moves it on. After each
 * non-zero id the shared time stamp item is read, which pairs the id with its time. Every read and
 * value item request passes the caller id on to the DataMonitoring helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixmeto.Common.DeviceControl.Incidents;
using Ixmeto.Common;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.ObjectDirectory;
using System.Threading;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl.Incidents;
using Ixmeto.G5.DeviceControl;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Abstract because InitObjectItems() has no body here, so each subclass has to provide it.
    /// </summary>
    public abstract class State : DataMonitoring, IState, IStateMonitoring
    {
        #region Field Declaration

        /// <summary>
        /// This item and the five below stay null until InitObjectItems(functionsGroup) succeeds,
        /// and go back to null on ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _stateObjectItem;
        private IDeviceObjectItem _hasErrorsObjectItem;
        private IDeviceObjectItem _hasWarningsObjectItem;
        /// <summary>
        /// Protected, unlike the other items, so derived classes can reach it; GetTimeStamp reads
        /// it only when it is not null.
        /// </summary>
        protected IDeviceObjectItem TimeStampObjectItem;
        private IDeviceObjectItem _firstIncidentObjectItem;
        private IDeviceObjectItem _nextIncidentObjectItem;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="State"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="boardId">The board id.</param>
        private State(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId, 
            ushort boardId
            ) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="State"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="board">The board.</param>
        public State(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IBoard board
            ) : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="State"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="device">The device.</param>
        public State(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device
            ) : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="State"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="system">The system.</param>
        public State(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            ISystem system
            ) : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        #endregion

        #region Method Implementation

        #region IState

        /// <summary>
        /// Raw values that match no G5State member come back as G5State.Undefined instead of
        /// throwing.
        /// </summary>
        public virtual G5State GetState(byte callerId)
        {
            ushort value = 0;
            ReadValue(_stateObjectItem, ref value, callerId);
            return EnumParser.ParseEnum(value, G5State.Undefined);
        }

        public virtual bool HasErrors(byte callerId)
        {
            ushort value = 0;
            ReadValue(_hasErrorsObjectItem, ref value, callerId);
            // Tests only the first byte of the value's in-memory layout, which is the low byte on
            // little-endian machines: 0x0001 gives true, while 0x0100 gives false.
            return (BitConverter.GetBytes(value)[0] != 0);
        }

        public virtual bool HasWarnings(byte callerId)
        {
            ushort value = 0;
            ReadValue(_hasWarningsObjectItem, ref value, callerId);
            // Uses the same first-byte test as HasErrors.
            return (BitConverter.GetBytes(value)[0] != 0);
        }

        public virtual IList<IIncident> GetIncidents(CancellationToken cancellationToken, byte callerId)
        {
            // Null means no limit, so the walk runs to the end of the chain or until cancellation
            // is requested.
            return GetIncidents(null, cancellationToken, callerId);
        }

        public IList<IIncident> GetIncidents(uint numberOfIncidents, CancellationToken cancellationToken, byte callerId)
        {
            // The cast to uint? selects the protected overload; without it this call would resolve
            // to this same method and recurse.
            return GetIncidents((uint?)numberOfIncidents, cancellationToken, callerId);
        }

        public IList<IIncident> GetIncidents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId)
        {
            var incidents = new List<IIncident>();
            // do not consider incidents that have a time stamp that is "before" startInterval and "after" endInterval
            var endInterval = timeIntervalStart < timeIntervalEnd ? TimeStampConverter.ConvertToRealTimeClock(timeIntervalEnd) : TimeStampConverter.ConvertToRealTimeClock(timeIntervalStart);
            // Start and end are swapped when given in reverse order, so start 10:00 with end 09:00
            // becomes the range 09:00 to 10:00; equal values give a range of a single instant.
            var startInterval = timeIntervalStart < timeIntervalEnd ? TimeStampConverter.ConvertToRealTimeClock(timeIntervalStart) : TimeStampConverter.ConvertToRealTimeClock(timeIntervalEnd);

            var incident = GetFirstIncident(callerId);
            // An empty chain, or a first entry of type NoIncident, returns an empty list without
            // any further device reads.
            if (incident == null || incident.Type == IncidentType.NoIncident) return incidents;

            while (incident != null && !cancellationToken.IsCancellationRequested)
            {
                // The first incident older than startInterval ends the walk through the else
                // branch, so later entries in the chain are never read even if they would fall
                // inside the range; an incident newer than endInterval is skipped but the walk
                // goes on.
                if (incident.TimeStamp >= startInterval) //Get incidents only when timeStamp is newer or equal to startInterval
                {
                    if (incident.TimeStamp <= endInterval) //Get incidents only when timeStamp is older or equal to endInterval
                    {
                        //incident timeStamp is in range of timeIntervalStart and timeIntervalEnd
                        incidents.Add(incident);
                    }
                    // A null result here marks the end of the chain and stops the loop.
                    incident = GetNextIncident(callerId);
                }
                else //Break loop, otherwise it's an endless loop
                    break;
            }
            return incidents;
        }

        #endregion

        #region IStateMonitoring

        public virtual ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }

        public virtual ValueItem GetHasErrorsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_hasErrorsObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Only this getter gives callerId a default, the application logic caller id; the other
        /// two require it.
        /// </summary>
        public virtual ValueItem GetHasWarningsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = TopCon5IoConstants.ApplicationLogicTopCon5IoCallerId)
        {
            return GetValueItem(_hasWarningsObjectItem, updateFrequency, callerId);
        }

        #endregion

        /// <summary>
        /// Redeclared abstract so every subclass must supply its own setup; the protected overload
        /// taking a function group is there to perform the lookups.
        /// </summary>
        public abstract override bool InitObjectItems();

        /// <summary>
        /// Clears all six items, including the protected TimeStampObjectItem;
        /// InitObjectItems(functionsGroup) calls this after a failed lookup so that no partly
        /// filled set remains.
        /// </summary>
        public override void ResetObjectItems()
        {
            _stateObjectItem = null;
            _hasErrorsObjectItem = null;
            _hasWarningsObjectItem = null;
            TimeStampObjectItem = null;
            _firstIncidentObjectItem = null;
            _nextIncidentObjectItem = null;
        }

        #endregion

        #region Not-inherited methods

        protected IIncident GetFirstIncident(byte callerId)
        {
            uint incidentId = 0;
            // An id of 0 means the chain is empty: no time stamp is read and the method returns
            // null.
            ReadValue(_firstIncidentObjectItem, ref incidentId, callerId);

            ulong timeStamp = 0;
            if (incidentId != 0)
            {
                // The time stamp is read right after the id because the time stamp item reports
                // the last incident read; another incident read in between would attach the wrong
                // time.
                timeStamp = GetTimeStamp(callerId);
            }

            return incidentId == 0 ? null : new Incident(incidentId, timeStamp);
        }

        protected IIncident GetNextIncident(byte callerId)
        {
            uint incidentId = 0;
            // Works like GetFirstIncident but moves on through the next-incident item; an id of 0
            // marks the end of the chain.
            ReadValue(_nextIncidentObjectItem, ref incidentId, callerId);

            ulong timeStamp = 0;
            if (incidentId != 0)
            {
                timeStamp = GetTimeStamp(callerId);
            }

            return incidentId == 0 ? null : new Incident(incidentId, timeStamp);
        }

        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception objectItemException = null;
            try
            {
                // All six lookups use this instance's DeviceType with the given group; if one
                // throws, the items after it stay unassigned and the reset below clears the ones
                // already set.
                _stateObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SubUnitState);
                _hasErrorsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HasErrors);
                _hasWarningsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.HasWarnings);
                TimeStampObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IncidentTimeStamp);
                _firstIncidentObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirstIncident);
                _nextIncidentObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.NextIncident);
            }
            catch (ArgumentException te)
            {
                // Only ArgumentException and ValueItemException are caught; any other exception
                // propagates and leaves the items already assigned in place.
                objectItemException = te;
            }
            catch (ValueItemException ve)
            {
                objectItemException = ve;
            }
            if (objectItemException != null)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }

        protected virtual ulong GetTimeStamp(byte callerId)
        {
            // Returns 0 when TimeStampObjectItem is null or the read fails with ConnectionLost; a
            // ValueItemException with any other result propagates to the caller.
            ulong timeStamp = 0;
            try
            {
                if (TimeStampObjectItem != null)
                {
                    // This function returns the timestamp from the last incident read.
                    ReadValue(TimeStampObjectItem, ref timeStamp, callerId);
                }
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ConnectionLost) { } //swallow exception; cannot handle it here
            return timeStamp;
        }

        protected virtual IList<IIncident> GetIncidents(uint? numberOfIncidents, CancellationToken cancellationToken, byte callerId)
        {
            var incidents = new List<IIncident>();
            // A limit of zero returns at once with no device read; a null limit does not compare
            // equal to 0 and falls through.
            if (numberOfIncidents == 0) return incidents;

            var incident = GetFirstIncident(callerId);
            if (incident == null || incident.Type == IncidentType.NoIncident) return incidents;

            // With a limit of 3 and five incidents on the device, the first is added and
            // GetNextIncident runs three times; the third of those results is read but not added,
            // because the count has already reached 3.
            while (incident != null && (!numberOfIncidents.HasValue || incidents.Count < numberOfIncidents) && !cancellationToken.IsCancellationRequested)
            {
                incidents.Add(incident);
                incident = GetNextIncident(callerId);
            }
            return incidents;
        }

        #endregion
    }
}
