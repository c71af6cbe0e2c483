/*
 * Reads the table of interfaces known to the local TopCon, either one entry by id or every entry
 * in turn, and exposes the table's change counter. The device shows one current entry through
 * shared object items for id, group, name, description and connection state. That entry is chosen
 * either by writing an id or by reading the first/next items, and the fields are read right after.
 * Selecting and reading are separate device calls, so both public readers hold one write guard
 * over the whole sequence. InitObjectItems looks up the object items and ResetObjectItems clears
 * them.
 */
using Ixmeto.Common.DeviceAccess.Communication;
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading;

    using Ch.Ixmeto.Common.Syncronisation;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.Common.Utilities.Generics;
    using Ixmeto.G5.Common;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    /// Active interface information implementation
    /// </summary>
    public sealed class ActiveInterfaceInformation : DataMonitoring, IActiveInterfaceInformation, IActiveInterfaceInformationMonitoring
    {
        #region Constant fields

        /// <summary>
        /// Wait passed to every WriteGuard, in milliseconds; 5000 ms is five seconds.
        /// </summary>
        private const int TimeOutTimeInMs = 5000;

        #endregion Constant fields


        #region Private fields

        /// <summary>
        /// Reading this item or the next one steps through the table; a read value of -1 means
        /// there is no further entry.
        /// </summary>
        private IDeviceObjectItem _firstInterfaceObjectItem;
        private IDeviceObjectItem _nextInterfaceObjectItem;
        /// <summary>
        /// SetId writes this item to pick an entry and GetId reads it back; the items below then
        /// describe the picked entry.
        /// </summary>
        private IDeviceObjectItem _idObjectItem;
        private IDeviceObjectItem _groupIdObjectItem;
        private IDeviceObjectItem _nameObjectItem;
        private IDeviceObjectItem _descriptionObjectItem;
        private IDeviceObjectItem _isConnectedObjectItem;
        /// <summary>
        /// Read without the lock, so GetChangeCounter does not wait for a running walk.
        /// </summary>
        private IDeviceObjectItem _changeCounterObjectItem;

        #endregion Private fields


        #region Private properties

        /// <summary>
        /// Serializes the select-then-read sequences; recursion is allowed, so a thread that
        /// already holds it may enter it again.
        /// </summary>
        private ReaderWriterLockSlim ReaderWriterLockSlim { get; }

        #endregion  Private properties


        #region Constructors and destructor

        /// <summary>
        /// Internal local constructor. External usage not permitted.
        /// </summary>
        private ActiveInterfaceInformation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            ReaderWriterLockSlim = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            // If a lookup fails, InitObjectItems leaves all eight items null.
            InitObjectItems();
        }

        /// <summary>
        /// Local constructor.
        /// </summary>
        public ActiveInterfaceInformation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo) :
            this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        #endregion Constructors and destructor


        #region IActiveInterfaceInformation implementation

        /// <summary>
        /// Returns an IActiveInterfaceInformationData object of the specified ActiveInterfaceId.
        /// </summary>
        public IActiveInterfaceInformationData GetActiveInterfaceInformationData(ActiveInterfaceId id, byte callerId)
        {
            // Held until the method returns, so no other reader can move the current entry between
            // SetId and the field reads.
            using var writeGuard = new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs);

            try
            {
                SetId(id, callerId);
            }
            catch (ValueItemException valueItemException) when (valueItemException.Result == CommResultT.ETalkResultValueTooHigh)
            {
                // A write the device rejects with ETalkResultValueTooHigh is reported as
                // ArgumentOutOfRangeException, with the device error as inner exception; any other
                // ValueItemException passes through unchanged.
                throw new ArgumentOutOfRangeException("Invalid active interface id.", valueItemException);
            }

            // Reads the fields of the entry just selected by SetId.
            return GetActiveInterfaceInformationData(callerId);
        }

        /// <summary>
        /// Returns a list for all interfaces IActiveInterfaceInformationData.
        /// </summary>
        public IList<IActiveInterfaceInformationData> GetAllActiveInterfaceInformationData(CancellationToken cancellationToken, byte callerId)
        {
            // One guard covers the whole walk, because each first/next read moves the shared
            // current entry.
            using var writeGuard = new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs);
            var activeInterfaces = new List<IActiveInterfaceInformationData>();

            // Stops at the first -1 or once cancellation is requested; cancellation returns the
            // entries read so far instead of throwing. If the first read already gives -1, the
            // list stays empty.
            for (var activeInterface = GetFirstActiveInterfaceInformation(callerId); (activeInterface != null) && !cancellationToken.IsCancellationRequested;
                 activeInterface = GetNextActiveInterfaceInformation(callerId))
            {
                activeInterfaces.Add(activeInterface);
            }

            return activeInterfaces;
        }

        /// <summary>
        /// Returns the change counter of the interface list.
        /// </summary>
        public uint GetChangeCounter(byte callerId)
        {
            uint counter = 0;
            ReadValue(_changeCounterObjectItem, ref counter, callerId);
            return counter;
        }

        /// <summary>
        /// Get ValueItem from change counter object item.
        /// </summary>
        public ValueItem GetChangeCounterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_changeCounterObjectItem, updateFrequency, callerId);
        }

        #endregion IActiveInterfaceInformation implementation


        #region DataMonitoring implementation

        /// <summary>
        /// Retrieve object items.
        /// </summary>
        public override bool InitObjectItems()
        {
            var functionsGroupName = EFunctionsGroups.ActiveInterfaceInformation;
            var objectItemRepository = DeviceObjectItemRepository.Instance;
            Exception? lastException = null;

            try
            {
                // Cleared first, so a repeated call starts with no items.
                ResetObjectItems();

                // The eight lookups run in order; if one throws, the items fetched before it are
                // dropped again below.
                _firstInterfaceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_FirstInterfaceObject);
                _nextInterfaceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_NextInterfaceObject);
                _idObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_IdObject);
                _groupIdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_GroupIdObject);
                _nameObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_NameObject);
                _descriptionObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_DescriptionObject);
                _isConnectedObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_IsConnectedObject);
                _changeCounterObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.ActiveInterfaceInformation_ChangeCounter);
            }
            catch (ArgumentException argumentException)
            {
                lastException = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                lastException = valueItemException;
            }

            // Both caught exception types lead to the same result: every item reset and false
            // returned. Other exception types are not caught here.
            if (lastException != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reset object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            _firstInterfaceObjectItem = null;
            _nextInterfaceObjectItem = null;
            _idObjectItem = null;
            _groupIdObjectItem = null;
            _nameObjectItem = null;
            _descriptionObjectItem = null;
            _isConnectedObjectItem = null;
            _changeCounterObjectItem = null;
        }

        #endregion DataMonitoring implementation


        #region Private methods

        private ActiveInterfaceId GetId(byte callerId)
        {
            short id = (short)ActiveInterfaceId.Invalid;
            ReadValue(_idObjectItem, ref id, callerId);
            return EnumParser.ParseEnum(id, ActiveInterfaceId.Invalid);
        }

        private void SetId(ActiveInterfaceId id, byte callerId)
        {
            // The cast writes the enum's numeric value; this is called only while the write guard
            // is held.
            WriteValue(_idObjectItem, (short)id, callerId);
        }

        private ActiveInterfaceGroupId GetGroupId(byte callerId)
        {
            short id = (short)ActiveInterfaceGroupId.Invalid;
            ReadValue(_groupIdObjectItem, ref id, callerId);
            return EnumParser.ParseEnum(id, ActiveInterfaceGroupId.Invalid);
        }

        private string GetName(byte callerId)
        {
            string name = string.Empty;
            ReadValue(_nameObjectItem, ref name, callerId);
            return name;
        }

        private string GetDescription(byte callerId)
        {
            string description = string.Empty;
            ReadValue(_descriptionObjectItem, ref description, callerId);
            return description;
        }

        private bool GetIsConnected(byte callerId)
        {
            ushort isConnected = 0;
            ReadValue(_isConnectedObjectItem, ref isConnected, callerId);
            // Any nonzero value counts as connected, e.g. 2 gives true and 0 gives false.
            return isConnected > 0;
        }

        private IActiveInterfaceInformationData? GetFirstActiveInterfaceInformation(byte callerId)
        {
            var id = (short)ActiveInterfaceId.Invalid;
            ReadValue(_firstInterfaceObjectItem, ref id, callerId);

            // The value read is used only for the -1 check; the record is built from the shared
            // field items, which describe the entry this read moved to.
            return id == -1 ? null : GetActiveInterfaceInformationData(callerId);
        }

        private IActiveInterfaceInformationData? GetNextActiveInterfaceInformation(byte callerId)
        {
            var id = (short)ActiveInterfaceId.Invalid;
            ReadValue(_nextInterfaceObjectItem, ref id, callerId);

            // Same as the first read but steps to the following entry; -1 ends the loop in
            // GetAllActiveInterfaceInformationData.
            return id == -1 ? null : GetActiveInterfaceInformationData(callerId);
        }

        /// <summary>
        /// Takes no lock itself; every path into it runs under the write guard while it reads the
        /// five fields of the current entry.
        /// </summary>
        private IActiveInterfaceInformationData GetActiveInterfaceInformationData(byte callerId)
        {
            ActiveInterfaceId interfaceId = GetId(callerId);
            ActiveInterfaceGroupId groupId = GetGroupId(callerId);
            string name = GetName(callerId);
            string description = GetDescription(callerId);
            bool isConnected = GetIsConnected(callerId);
            return new ActiveInterfaceInformationData(interfaceId, groupId, name, description, isConnected);
        }

        #endregion Private methods
    }
}
