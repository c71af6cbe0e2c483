namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using global::System;

    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    /// Connection watchdog implementation
    /// </summary>
    public sealed class ConnectionWatchdog : DataMonitoring, IConnectionWatchdog, IConnectionWatchdogMonitoring
    {
        /// <summary>
        /// Internal local constructor. External usage not permitted.
        /// </summary>
        private ConnectionWatchdog(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Object items are resolved here; the system argument of the public constructor is not
            // used.
            InitObjectItems();
        }

        /// <summary>
        /// Local constructor.
        /// </summary>
        public ConnectionWatchdog(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }
        #region Private fields

        /// <summary>
        /// Declared after the constructors, but field initialisation still precedes the constructor
        /// body, so InitObjectItems sees them null.
        /// </summary>
        private IDeviceObjectItem _enableObjectItem;
        private IDeviceObjectItem _timeoutObjectItem;
        private IDeviceObjectItem _resetTimeoutObjectItem;
        private IDeviceObjectItem _isActiveObjectItem;

        #endregion Private fields


        #region IConnectionWatchdog implementation

        /// <summary>
        /// Enable watchdog on the local TopCon.
        /// </summary>
        public bool EnableWatchdog(byte callerId)
        {
            return EnableWatchdog(true, callerId);
        }

        /// <summary>
        /// Disable watchdog on the local TopCon.
        /// </summary>
        public bool DisableWatchdog(byte callerId)
        {
            return EnableWatchdog(false, callerId);
        }

        /// <summary>
        /// Returns if the watchdog on the local TopCon is enabled.
        /// </summary>
        public bool IsWatchdogEnabled(byte callerId)
        {
            ushort state = 0;
            ReadValue(_enableObjectItem, ref state, callerId);

            // Any nonzero state means enabled.
            return state != 0;
        }

        /// <summary>
        /// Returns the timeout on the local TopCon in seconds.
        /// </summary>
        public uint GetTimeout(byte callerId)
        {
            // Units are seconds per the summary; a read that leaves the value untouched returns 0.
            uint timeout = 0;
            ReadValue(_timeoutObjectItem, ref timeout, callerId);
            return timeout;
        }

        /// <summary>
        /// Set the timeout on the local TopCon in seconds.
        /// </summary>
        public bool SetTimeout(uint timeout, byte callerId)
        {
            // No range check; any uint is passed to the device as is.
            WriteValue(_timeoutObjectItem, timeout, callerId);
            return true;
        }

        /// <summary>
        /// Resets the watchdog on the local TopCon.
        /// </summary>
        public bool Reset(byte callerId)
        {
            // The device receives this exact constant on the reset object; changing it changes
            // what is sent.
            const uint resetTimeoutValue = 1234567890;

            WriteValue(_resetTimeoutObjectItem, resetTimeoutValue, callerId);
            return true;
        }

        /// <summary>
        /// Returns if the watchdog on the local TopCon is active.
        /// </summary>
        public bool IsWatchdogActive(byte callerId)
        {
            ushort state = 0;
            ReadValue(_isActiveObjectItem, ref state, callerId);

            // Any nonzero state counts as active, the same rule as for enabled.
            return state != 0;
        }

        /// <summary>
        /// Get ValueItem from Enable object item.
        /// </summary>
        public ValueItem GetEnableWatchdogValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Get ValueItem from Timeout object item.
        /// </summary>
        public ValueItem GetTimeoutValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_timeoutObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Get ValueItem from IsActive object item.
        /// </summary>
        public ValueItem GetIsWatchdogActiveValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_isActiveObjectItem, updateFrequency, callerId);
        }
        #endregion IConnectionWatchdog implementation


        #region DataMonitoring implementation

        /// <summary>
        /// Retrieve object items.
        /// </summary>
        public override bool InitObjectItems()
        {
            var functionsGroupName = EFunctionsGroups.ConnectionWatchdog;
            var objectItemRepository = DeviceObjectItemRepository.Instance;
            // A failed lookup of any of the four items leaves all of them null and returns false.
            Exception lastException = null;

            try
            {
                ResetObjectItems();

                _enableObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Connection_EnableObject);
                _timeoutObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Connection_TimeoutObject);
                _resetTimeoutObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Connection_ResetTimeoutObject);
                _isActiveObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupName, EFunctionObject.Connection_IsActiveObject);
            }
            catch (ArgumentException argumentException)
            {
                lastException = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                lastException = valueItemException;
            }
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
            _enableObjectItem = null;
            _timeoutObjectItem = null;
            _resetTimeoutObjectItem = null;
            _isActiveObjectItem = null;
        }

        #endregion DataMonitoring implementation


        #region Private methods

        private bool EnableWatchdog(bool enable, byte callerId)
        {
            // The flag is sent as 1 or 0 in a ushort, matching the ushort read in
            // IsWatchdogEnabled.
            ushort state = (ushort)(enable ? 1 : 0);
            WriteValue(_enableObjectItem, state, callerId);
            return true;
        }

        #endregion Private methods
    }
}
