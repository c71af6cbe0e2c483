/*
 * Reads a board's incident history through device object items. It reads the id of the first or
 * next incident, and for a nonzero id also reads its time stamp and packed details, then builds an
 * Incident from them. Subclasses supply the parameterless InitObjectItems, the time stamp read
 * (which can use the protected TimeStampObjectItem) and the raw details read.
 * InitObjectItems(EFunctionsGroups) must fill the items first; a failed lookup leaves them all
 * null.
 */
using Ixmeto.Common.DeviceControl.Incidents;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.Incidents;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Runtime.InteropServices;
using Ixmeto.Common.Logging;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public abstract class IncidentHistory : DataExchange, IIncidentHistory
    {
        private IDeviceObjectItem _firstIncidentObjectItem = null;
        private IDeviceObjectItem _nextIncidentObjectItem = null;
        /// <summary>
        /// Protected, unlike the other items, so a subclass's GetTimeStamp can read it.
        /// </summary>
        protected IDeviceObjectItem TimeStampObjectItem = null;
        private IDeviceObjectItem _incidentDetailsObjectItem = null;
        private IDeviceObjectItem _numberOfIncidentsObjectItem = null;
        private IDeviceObjectItem _clearHistoryObjectItem = null;

        public abstract override bool InitObjectItems();
        protected abstract ulong GetTimeStamp(byte callerId);
        protected abstract byte[] GetIncidentDetailsData(IDeviceObjectItem deviceObjectItem, byte callerId);

        /// <summary>
        /// Private, so the only way to construct the class is the public IBoard constructor below.
        /// </summary>
        private IncidentHistory(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        public IncidentHistory(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        public uint GetNumberOfIncidents(byte callerId)
        {
            uint incidents = 0;
            ReadValue(_numberOfIncidentsObjectItem, ref incidents, callerId);
            return incidents;
        }

        public IIncident GetFirstIncident(byte callerId)
        {
            uint incidentId = 0;
            ReadValue(_firstIncidentObjectItem, ref incidentId, callerId);

            ulong incidentTimeStamp = 0;
            IIncidentDetails incidentDetails = null;

            // An id of 0 means no incident: neither the time stamp nor the details are read, and
            // the result is null.
            if (incidentId != 0)
            {
                incidentTimeStamp = GetTimeStamp(callerId);
                incidentDetails = GetIncidentDetails(callerId);
            }
            return (incidentId == 0) ? null : new Incident(incidentId, incidentTimeStamp, incidentDetails);
        }

        public IIncident GetNextIncident(byte callerId)
        {
            uint incidentId = 0;
            // Differs from GetFirstIncident only in reading the id from the subsequent-incident
            // item.
            ReadValue(_nextIncidentObjectItem, ref incidentId, callerId);

            ulong incidentTimeStamp = 0;
            IIncidentDetails incidentDetails = null;

            if (incidentId != 0)
            {
                incidentTimeStamp = GetTimeStamp(callerId);
                incidentDetails = GetIncidentDetails(callerId);
            }
            return (incidentId == 0) ? null : new Incident(incidentId, incidentTimeStamp, incidentDetails);
        }

        public bool ClearIncidentHistory(byte callerId)
        {
            // Writes 1 to the clear-history item. The result is true whatever the write does.
            WriteValue(_clearHistoryObjectItem, (ushort)1, callerId);
            return true;
        }

        public override void ResetObjectItems()
        {
            _firstIncidentObjectItem = null;
            _nextIncidentObjectItem = null;
            TimeStampObjectItem = null;
            _incidentDetailsObjectItem = null;
            _numberOfIncidentsObjectItem = null;
            _clearHistoryObjectItem = null;
        }

        /// <summary>
        /// Uses the same all-or-nothing lookup as FlashAccess, over six items. An ArgumentException
        /// or ValueItemException clears them all and returns false.
        /// </summary>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            try
            {
                _firstIncidentObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirstIncident);
                _nextIncidentObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SubsequentIncident);
                TimeStampObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IncidentTimeOfIncident);
                _incidentDetailsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IncidentDetails);
                _numberOfIncidentsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IncidentNumberOfIncidents);
                _clearHistoryObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.IncidentClearHistory);
            }
            catch (ArgumentException ae)
            {
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when any of these holds: there is no details item, the subclass returns no
        /// data, the location is 0, or a handled exception occurs.
        /// </summary>
        private IIncidentDetails GetIncidentDetails(byte callerId)
        {
            try
            {
                if (_incidentDetailsObjectItem != null)
                {
                    byte[] incidentDetailsData = GetIncidentDetailsData(_incidentDetailsObjectItem, callerId);
                    if (incidentDetailsData != null)
                    {
                        // The array is pinned so its address stays fixed while Marshal copies it
                        // into an IncidentData. The finally block frees the handle on every path,
                        // including the early return.
                        var handle = GCHandle.Alloc(incidentDetailsData, GCHandleType.Pinned);
                        try
                        {
                            var incidentDetails = (IncidentData)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(IncidentData));
                            // The low five bits of Id give the location, from 0 to 31. For
                            // example, Id 0x0123 gives 0x03, which is location 3, while 0x0120
                            // gives 0 and so no details.
                            byte location = (byte)(incidentDetails.Id & 0x001F);
                            if (location > 0)
                            {
                                return new IncidentDetails(location, incidentDetails.Data1, incidentDetails.Data2);
                            }
                        }
                        finally
                        {
                            handle.Free();
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException aore)
            {
                Logger.LogError(aore);
            }
            catch (ArgumentException ae)
            {
                Logger.LogError(ae);
            }
            catch (ValueItemException ve) when (ve.Result == CommResultT.EAcsUnsupportedAccess)
            {
            }
            return null;
        }
    }
}
