namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using global::System;

    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.Common.Utilities.Generics;
    using Ixmeto.G5.Common;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    /// Active interface control implementation
    /// </summary>
    public sealed class ActiveInterfaceControl : DataMonitoring, IActiveInterfaceControl, IActiveInterfaceControlMonitoring
    {
        #region Private fields

        private IDeviceObjectItem _activeIdObjectItem;
        private IDeviceObjectItem _accessModeObjectItem;
        private IDeviceObjectItem _requestObjectItem;
        private IDeviceObjectItem _transferObjectItem;
        private IDeviceObjectItem _selfIdObjectItem;
        private IDeviceObjectItem _selfGroupIdObjectItem;
        private IDeviceObjectItem _selfNameObjectItem;
        private IDeviceObjectItem _selfDescriptionObjectItem;

        #endregion Private fields


        #region Constructors and destructor

        /// <summary>
        /// Internal local constructor. External usage not permitted.
        /// </summary>
        private ActiveInterfaceControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Called from the constructor so every field is either resolved or null before any
            // public method runs; a false result is not checked here.
            InitObjectItems();
        }

        /// <summary>
        /// Local constructor
        /// </summary>
        public ActiveInterfaceControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo) :
            this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        #endregion Constructors and destructor


        #region Public methods

        /// <summary>
        /// Returns the id of the interface that currently has physical access to the local TopCon.
        /// </summary>
        public ActiveInterfaceId GetActiveId(byte callerId)
        {
            // The Invalid default stays in place if the read leaves the value untouched, and
            // ParseEnum falls back to Invalid for any number outside the enum.
            short activeId = (short)ActiveInterfaceId.Invalid;
            ReadValue(_activeIdObjectItem, ref activeId, callerId);
            return EnumParser.ParseEnum(activeId, ActiveInterfaceId.Invalid);
        }

        /// <summary>
        /// Returns the access mode on the local TopCon.
        /// </summary>
        public ActiveInterfaceAccessMode GetAccessMode(byte callerId)
        {
            short accessMode = (short)ActiveInterfaceAccessMode.NotDefined;
            ReadValue(_accessModeObjectItem, ref accessMode, callerId);
            return EnumParser.ParseEnum(accessMode, ActiveInterfaceAccessMode.NotDefined);
        }

        /// <summary>
        /// Set the access mode on the local TopCon (i.e. when attaching the first time or when the interface goes into/out of RemoteOnly mode).
        /// </summary>
        public bool SetAccessMode(ActiveInterfaceAccessMode accessMode, byte callerId)
        {
            // Always returns true; any failure surfaces as an exception from WriteValue rather
            // than through the return value.
            WriteValue(_accessModeObjectItem, (short)accessMode, callerId);
            return true;
        }

        /// <summary>
        /// Request active interface on the local TopCon for the calling interface.
        /// </summary>
        public bool RequestInterface(byte callerId)
        {
            // Writing 1 is the request itself; the value carries no other meaning here, and the
            // caller is identified only by callerId.
            WriteValue(_requestObjectItem, (ushort)1, callerId);
            return true;
        }

        /// <summary>
        /// Transfer active interface on the local TopCon from the calling interface to the specified target.
        /// </summary>
        public bool TransferInterface(ActiveInterfaceId targetId, byte callerId)
        {
            // The enum is cast straight to ushort, so a negative id such as Invalid wraps to a
            // large unsigned value before being written.
            WriteValue(_transferObjectItem, (ushort)targetId, callerId);
            return true;
        }

        /// <summary>
        /// Returns the interface id of the calling interface.
        /// </summary>
        public ActiveInterfaceId GetSelfInterfaceId(byte callerId)
        {
            short id = (short)ActiveInterfaceId.Invalid;
            ReadValue(_selfIdObjectItem, ref id, callerId);
            return EnumParser.ParseEnum(id, ActiveInterfaceId.Invalid);
        }

        /// <summary>
        /// Returns the group id of the calling interface.
        /// </summary>
        public ActiveInterfaceGroupId GetSelfGroupId(byte callerId)
        {
            short id = (short)ActiveInterfaceGroupId.Invalid;
            ReadValue(_selfGroupIdObjectItem, ref id, callerId);
            return EnumParser.ParseEnum(id, ActiveInterfaceGroupId.Invalid);
        }

        /// <summary>
        /// Set the group id of the calling interface (meaningful only for the BaseGroup)
        /// </summary>
        public bool SetSelfGroupId(ActiveInterfaceGroupId groupId, byte callerId)
        {
            // Written as short, matching the short read in GetSelfGroupId, so the round trip keeps
            // negative values like Invalid.
            WriteValue(_selfGroupIdObjectItem, (short)groupId, callerId);
            return true;
        }

        /// <summary>
        /// Returns the name of the calling interface
        /// </summary>
        public string GetSelfName(byte callerId)
        {
            // Starts empty so a read that assigns nothing returns an empty string instead of null.
            string name = string.Empty;
            ReadValue(_selfNameObjectItem, ref name, callerId);
            return name;
        }

        /// <summary>
        /// Set the name of the calling interface.
        /// Max. lenth: 32 characters
        /// </summary>
        public bool SetSelfName(string name, byte callerId)
        {
            // The 32-character limit is not checked here; whatever length passes is left to
            // WriteValue and the device.
            WriteValue(_selfNameObjectItem, name, callerId);
            return true;
        }

        /// <summary>
        /// Returns the description of the calling interface
        /// </summary>
        public string GetSelfDescription(byte callerId)
        {
            string description = string.Empty;
            ReadValue(_selfDescriptionObjectItem, ref description, callerId);
            return description;
        }

        /// <summary>
        /// Set a description of the calling interface.
        /// Max. lenth: 64 characters
        /// </summary>
        public bool SetSelfDescription(string description, byte callerId)
        {
            // The 64-character limit is not checked here either.
            WriteValue(_selfDescriptionObjectItem, description, callerId);
            return true;
        }

        /// <summary>
        /// Get ValueItem from ActiveId object item.
        /// </summary>
        public ValueItem GetActiveIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_activeIdObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Get ValueItem from AccessMode object item.
        /// </summary>
        public ValueItem GetAccessModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_accessModeObjectItem, updateFrequency, callerId);
        }

        #endregion Public methods


        #region DataMonitoring implementation

        /// <summary>
        /// Retrieve object items.
        /// </summary>
        public override bool InitObjectItems()
        {
            var functionsGroupName = EFunctionsGroups.ActiveInterface;
            var objectItemRepository = DeviceObjectItemRepository.Instance;
            Exception? lastException = null;

            try
            {
                // Clearing first means a failure partway through never leaves a mix of old and new
                // items.
                ResetObjectItems();

                _activeIdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_ActiveIdObject);
                _accessModeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_AccessModeObject);
                _requestObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_RequestObject);
                _transferObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_TransferObject);
                _selfIdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_SelfIdObject);
                _selfGroupIdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_SelfGroupIdObject);
                _selfNameObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_SelfNameObject);
                _selfDescriptionObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Interface_SelfDescriptionObject);
            }
            catch (ArgumentException argumentException)
            {
                lastException = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                lastException = valueItemException;
            }

            // Only ArgumentException and ValueItemException are caught; any other exception
            // propagates with the fields partly assigned.
            if (lastException != null)
            {
                // On failure every item is null again, so later reads and writes act on a null
                // object item.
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
            _activeIdObjectItem = null;
            _accessModeObjectItem = null;
            _requestObjectItem = null;
            _transferObjectItem = null;
            _selfIdObjectItem = null;
            _selfGroupIdObjectItem = null;
            _selfNameObjectItem = null;
            _selfDescriptionObjectItem = null;
        }

        #endregion DataMonitoring implementation
    }
}
