#region NuGet Packages

using System;

using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

#endregion NuGet Packages

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// Represents the base implementation of the scope trigger settings data bus object.
    /// </summary>
    public abstract class ScopeTriggerSettings : DataMonitoring, IScopeTriggerSettings, IScopeTriggerSettingsMonitoring
    {
        #region Data members
        private IDeviceObjectItem _triggerAddressObjectItem;
        private IDeviceObjectItem _triggerLevelObjectItem;
        private IDeviceObjectItem _triggerDelayObjectItem;
        private IDeviceObjectItem _triggerDataTypeObjectItem;
        private IDeviceObjectItem _triggerModeObjectItem;

        private IDeviceObjectItem _enableSystemTriggerObjectItem;
        #endregion Data members

        #region Construction/Destruction

        /// <summary>
        /// Initializes this instance of the scope trigger settings class library with value item
        /// factory, value item helper, TopCon interface, device type, device id, and board id.
        /// </summary>
        /// <param name="valueItemFactory">Value item factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">Reference to communication TopCon.</param>
        /// <param name="deviceType">Device type.</param>
        /// <param name="deviceId">Device id.</param>
        /// <param name="boardId">Board id.</param>
        protected ScopeTriggerSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Initializes this instance of the scope trigger settings class library with value item
        /// factory, value item helper, TopCon interface, and device board.
        /// </summary>
        /// <param name="valueItemFactory">Value item factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">Reference to communication TopCon.</param>
        /// <param name="board">Device board.</param>
        protected ScopeTriggerSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion Construction/Destruction

        #region IScopeTriggerSettings members

        #region Blocking

        /// <summary>
        /// Returns the scope trigger address.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope trigger address.</returns>
        public uint GetTriggerAddress(byte callerId)
        {
            uint triggerAddress = 0;

            // The address is read as an unsigned 32-bit value. Its meaning depends on the device's
            // memory map, not on anything in this class.
            ReadValue(_triggerAddressObjectItem, ref triggerAddress, callerId);

            return triggerAddress;
        }

        /// <summary>
        /// Sets the scope trigger address.
        /// </summary>
        /// <param name="address">Trigger address.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool SetTriggerAddress(uint address, byte callerId)
        {
            // Always reports true. Write failures are not reflected in the return value.
            WriteValue(_triggerAddressObjectItem, address, callerId);

            return true;
        }

        /// <summary>
        /// Returns the scope trigger delay.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope trigger delay.</returns>
        public int GetTriggerDelay(byte callerId)
        {
            int triggerDelay = 0;

            // The delay is signed, so negative values are read as they stand and not clamped.
            ReadValue(_triggerDelayObjectItem, ref triggerDelay, callerId);

            return triggerDelay;
        }

        /// <summary>
        /// Sets the scope trigger delay.
        /// </summary>
        /// <param name="delay">Trigger delay.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool SetTriggerDelay(int delay, byte callerId)
        {
            WriteValue(_triggerDelayObjectItem, delay, callerId);

            return true;
        }

        /// <summary>
        /// Returns the scope trigger data type.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope trigger data type.</returns>
        public ScopeDataType GetTriggerDataType(byte callerId)
        {
            // The local starts at 1, not 0, so a read that leaves it unchanged yields raw value 1
            // and not 0.
            ushort triggerDataType = 1;

            ReadValue(_triggerDataTypeObjectItem, ref triggerDataType, callerId);

            // An unknown raw value falls back to ScopeDataType.UInt16 instead of throwing.
            return EnumParser.ParseEnum<ScopeDataType>(triggerDataType, ScopeDataType.UInt16);
        }

        /// <summary>
        /// Sets the scope trigger data type.
        /// </summary>
        /// <param name="dataType">Trigger data type.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool SetTriggerDataType(ScopeDataType dataType, byte callerId)
        {
            // The enum is cast to ushort to match the 16-bit item read in GetTriggerDataType.
            // Values outside the ushort range would be truncated by the cast.
            WriteValue(_triggerDataTypeObjectItem, (ushort)dataType, callerId);

            return true;
        }

        /// <summary>
        /// Returns the scope trigger mode (always, level-exceeded, level-subceeded).
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope trigger mode.</returns>
        public ScopeTriggerMode GetTriggerMode(byte callerId)
        {
            ushort triggerMode = 0;

            // An unknown raw mode falls back to ScopeTriggerMode.Immediately.
            ReadValue(_triggerModeObjectItem, ref triggerMode, callerId);

            return EnumParser.ParseEnum<ScopeTriggerMode>(triggerMode, ScopeTriggerMode.Immediately);
        }

        /// <summary>
        /// Sets the scope trigger mode (always, level-exceeded, level-subceeded).
        /// </summary>
        /// <param name="triggerMode">Trigger mode.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool SetTriggerMode(ScopeTriggerMode triggerMode, byte callerId)
        {
            // Written with the same 16-bit width used when reading the mode.
            WriteValue(_triggerModeObjectItem, (ushort)triggerMode, callerId);

            return true;
        }

        #endregion Blocking

        #region Retrieve/Set variable values

        /// <summary>
        /// Returns the scope trigger level.
        /// </summary>
        /// <param name="level">Output parameter: Scope trigger level.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool GetTriggerLevel(out uint level, byte callerId)
        {
            // All level overloads share one object item. The T chosen here should match the
            // trigger data type set on the device so that the bytes are interpreted consistently.
            return GetTriggerLevel<uint>(out level, callerId);
        }

        /// <summary>
        /// Returns the scope trigger level.
        /// </summary>
        /// <param name="level">Output parameter: Scope trigger level.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool GetTriggerLevel(out int level, byte callerId)
        {
            return GetTriggerLevel<int>(out level, callerId);
        }

        /// <summary>
        /// Returns the scope trigger level.
        /// </summary>
        /// <param name="level">Output parameter: Scope trigger level.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool GetTriggerLevel(out float level, byte callerId)
        {
            return GetTriggerLevel<float>(out level, callerId);
        }

        /// <summary>
        /// Sets the scope trigger level.
        /// </summary>
        /// <param name="level">Scope trigger level.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool SetTriggerLevel(uint level, byte callerId)
        {
            // The level written must use the same T that later reads will use. Writing as float
            // and reading as uint, for example, reinterprets the same bytes differently.
            return SetTriggerLevel<uint>(level, callerId);
        }

        /// <summary>
        /// Sets the scope trigger level.
        /// </summary>
        /// <param name="level">Scope trigger level.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool SetTriggerLevel(int level, byte callerId)
        {
            return SetTriggerLevel<int>(level, callerId);
        }

        /// <summary>
        /// Sets the scope trigger level.
        /// </summary>
        /// <param name="level">Scope trigger level.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool SetTriggerLevel(float level, byte callerId)
        {
            return SetTriggerLevel<float>(level, callerId);
        }

        /// <summary>
        /// Enables the system trigger.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool EnableSystemTrigger(byte callerId)
        {
            // Delegates to the bool overload, which writes 1.
            return EnableSystemTrigger(true, callerId);
        }

        /// <summary>
        /// Disables the system trigger.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool DisableSystemTrigger(byte callerId)
        {
            // Delegates to the bool overload, which writes 0.
            return EnableSystemTrigger(false, callerId);
        }

        /// <summary>
        /// Gets the system trigger state.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True if enabled, false otherwise.</returns>
        public bool IsSystemTriggerEnabled(byte callerId)
        {
            ushort enableSystemTrigger = 0;
            // The local starts at 0, so a read that leaves it unchanged reports the trigger as
            // disabled.
            ReadValue(_enableSystemTriggerObjectItem, ref enableSystemTrigger, callerId);
            // Any nonzero raw value counts as enabled, not only the 1 that EnableSystemTrigger
            // writes.
            return enableSystemTrigger != 0;
        }

        #endregion Retrieve/Set variable values

        #region Value item access

        /// <summary>
        /// Returns the value item of the scope trigger address.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope trigger address.</returns>
        public ValueItem GetTriggerAddressValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerAddressObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope trigger delay.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope trigger delay.</returns>
        public ValueItem GetTriggerDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerDelayObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope trigger data type.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope trigger data type.</returns>
        public ValueItem GetTriggerDataTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerDataTypeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope trigger mode.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope trigger mode.</returns>
        public ValueItem GetTriggerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope trigger level.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope trigger level.</returns>
        public ValueItem GetTriggerLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerLevelObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the system trigger enable flag.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the system trigger enable flag.</returns>
        public ValueItem GetEnableSystemTriggerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableSystemTriggerObjectItem, updateFrequency, callerId);
        }

        #endregion Value item access

        #endregion IScopeTriggerSettings members

        #region Device object item list handling

        /// <summary>
        /// Initializes all required device object items.
        /// </summary>
        /// <returns>True if the device object items are initialized, false otherwise.</returns>
        public abstract override bool InitObjectItems();

        /// <summary>
        /// Resets all initialized device object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clears all six handles. The enable flag item is reset together with the trigger
            // items.
            _triggerAddressObjectItem = null;
            _triggerLevelObjectItem = null;
            _triggerDelayObjectItem = null;
            _triggerDataTypeObjectItem = null;
            _triggerModeObjectItem = null;

            _enableSystemTriggerObjectItem = null;
        }

        /// <summary>
        /// Initializes all required device object items.
        /// </summary>
        /// <param name="functionsGroup">Function group (operating or factory).</param>
        /// <returns>True if the device object items are initialized, false otherwise.</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception exception = null;

            try
            {
                // Lookup order matters only for which fields are already set when a lookup throws.
                // The reset below clears them either way.
                _triggerAddressObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerAddress);
                _triggerLevelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerLevel);
                _triggerDelayObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerDelay);
                _triggerDataTypeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerDataType);
                _triggerModeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerMode);
                _enableSystemTriggerObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeEnableSystemTrigger);
            }
            catch (global::System.ArgumentException argumentException)
            {
                exception = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                exception = valueItemException;
            }

            if (exception != null)
            {
                // Ensures a false result never leaves a partial set of handles.
                ResetObjectItems();

                return false;
            }

            return true;
        }

        #endregion Device object item list handling

        #region Protected members

        /// <summary>
        /// Always returns true. The out value is default(T) unless the read overwrites it.
        /// </summary>
        private bool GetTriggerLevel<T>(out T triggerLevel, byte callerId)
        {

            // initialization
            triggerLevel = default(T);


            ReadValue(_triggerLevelObjectItem, ref triggerLevel, callerId);

            return true;
        }

        /// <summary>
        /// Always returns true, whatever the outcome of the write.
        /// </summary>
        private bool SetTriggerLevel<T>(T triggerLevel, byte callerId)
        {
            WriteValue(_triggerLevelObjectItem, triggerLevel, callerId);

            return true;
        }

        /// <summary>
        /// Enables or disables the system trigger. If disabled, the scope may use an external trigger. This will have
        /// a notable impact on the device scope state.
        /// </summary>
        /// <param name="enable">True if the system trigger should be enabled, false otherwise.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool EnableSystemTrigger(bool enable, byte callerId)
        {
            // The flag is written as a 16-bit 0 or 1. Only these two values are ever sent, even
            // though any nonzero value reads back as enabled.
            ushort enableSystemTrigger = 0;
            if (enable == true)
            {
                enableSystemTrigger = 1;
            }

            WriteValue(_enableSystemTriggerObjectItem, enableSystemTrigger, callerId);

            return true;
        }

        #endregion Protected members
    }
}
