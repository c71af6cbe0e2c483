using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Represents the basic set and get functions to read out status information regarding the
    /// multi unit operation and contains the base functions to initialize these object items for the
    /// derived classes.
    /// </summary>
    public abstract class MultiUnitDeviceConfigurationBase : DataMonitoring, IMultiUnitDeviceConfigurationBase
    {
        #region Interface

        /// <summary>
        /// Determines whether the manual assignment of the device's role (Master/Slave) is enabled or not.
        /// </summary>
        /// <returns>true if manual role detection is enabled, otherwise false.</returns>
        public bool IsManualRoleDetectionEnabled(byte callerId)
        {
            ushort enableValue = 0;
            // The local starts at 0, so if the read leaves it untouched the method reports
            // disabled.
            ReadValue(RoleDetectionObjectItem, ref enableValue, callerId);
            // Any non-zero value counts as enabled, not only 1.
            return enableValue > 0;
        }

        /// <summary>
        /// Gets the current role of the device as part of a group of devices in multi unit operation mode.
        /// </summary>
        /// <returns>The preset role.</returns>
        public Role GetRolePreset(byte callerId)
        {
            ushort presetValue = 0;
            // The local starts at 0 before the read, so an untouched value is parsed as 0.
            ReadValue(RolePresetObjectItem, ref presetValue, callerId);
            // Values outside the Role enum fall back to Role.AutoDetection instead of throwing.
            return EnumParser.ParseEnum(presetValue, Role.AutoDetection);
        }

        /// <summary>
        /// Gets the object item for the multi unit operation matrix parallel position (Row#).
        /// </summary>
        /// <returns>The position value.</returns>
        public ushort GetMatrixParallelPosition(byte callerId)
        {
            ushort position = 0;
            // Returns 0 if the read does not change the local, so 0 cannot be told apart from a
            // failed read here.
            ReadValue(MatrixParallelPositionObjectItem, ref position, callerId);
            return position;
        }

        /// <summary>
        /// Gets the object item for the multi unit operation matrix serial position (Column#).
        /// </summary>
        /// <returns>The position value.</returns>
        public ushort GetMatrixSerialPosition(byte callerId)
        {
            ushort position = 0;
            ReadValue(MatrixSerialPositionObjectItem, ref position, callerId);
            return position;
        }

        /// <summary>
        /// Gets the timeout in seconds to detect the slave devices.
        /// If the timeout is set to 0 a timeout is never given (eternal retry).
        /// </summary>
        /// <returns>The duration in seconds. When 0, the timeout is never given (eternal retry).</returns>
        public ushort GetSlaveDiscoveryTimeout(byte callerId)
        {
            ushort timeout = 0;
            // 0 is both the initial local and the endless-retry meaning, so a read that leaves the
            // local unchanged reads as endless retry.
            ReadValue(SlaveDiscoveryTimeoutObjectItem, ref timeout, callerId);
            return timeout;
        }

        /// <summary>
        /// Gets a value item for the the manual role assignment for multi unit operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency for the value item.</param>
        /// <returns>The requested value item.</returns>
        public ValueItem? GetRoleDetectionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The object item may be null after a failed initialization; the result is nullable
            // for that case.
            return GetValueItem(RoleDetectionObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets a value item for preset value for the device role to use as part of a group of devices
        /// for multi unit operation mode.
        /// </summary>
        /// <param name="updateFrequency">The update frequency for the value item.</param>
        /// <returns>The requested value item or null, if an error occured.</returns>
        public ValueItem? GetRolePresetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(RolePresetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets a value item for the object item for the multi unit operation matrix parallel position (Row#).
        /// </summary>
        /// <param name="updateFrequency">The update frequency for the value item.</param>
        /// <returns>The requested value item.</returns>
        public ValueItem? GetMatrixParallelPositionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(MatrixParallelPositionObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets a value item for the object item for the multi unit operation matrix serial position (Column#).
        /// </summary>
        /// <param name="updateFrequency">The update frequency for the value item.</param>
        /// <returns>The requested value item.</returns>
        public ValueItem? GetMatrixSerialPositionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(MatrixSerialPositionObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets a value item for the timeout in seconds to detect the slave devices.
        /// If the timeout is set to 0 a timeout is never given (eternal retry).
        /// </summary>
        /// <param name="updateFrequency">The update frequency for the value item.</param>
        /// <returns>The requested value item.</returns>
        public ValueItem? GetSlaveDiscoveryTimeoutValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(SlaveDiscoveryTimeoutObjectItem, updateFrequency, callerId);
        }

        #endregion

        /// <summary>
        /// Creates and initializes a base set and get class for the MultiUnitDevice class
        /// for the device configuration related to multi unit operation
        /// </summary>
        /// <param name="valueItemFactory">The ValueItem factory to use.</param>
        /// <param name="valueItemHelper">The ValueItem helper to use.</param>
        /// <param name="topConIo">The topconIo interface component to use.</param>
        /// <param name="deviceType">The device type (e.g. G5DeviceType.FlexCube)</param>
        /// <param name="deviceId">The device id of the device</param>
        /// <param name="boardId">The board id of the control board.</param>
        private MultiUnitDeviceConfigurationBase(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId,
            ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Creates and initializes a base set and get class for the MultiUnitDevice class
        /// for device configuration related to multi unit operation for the given device.
        /// </summary>
        protected MultiUnitDeviceConfigurationBase(
            ValueItemFactoryBase valueItemFactory, 
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, 
                device.G5DeviceType, device.DeviceId,
                device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Initializes the object items.
        /// </summary>
        /// <returns>true if the initialization succeeded, otherwise false.</returns>
        public abstract override bool InitObjectItems();

        #region ObjectItems

        /// <summary>
        /// The Auto Role detection
        /// </summary>
        protected IDeviceObjectItem? RoleDetectionObjectItem;

        /// <summary>
        /// The Preset Role.
        /// </summary>
        protected IDeviceObjectItem? RolePresetObjectItem;

        /// <summary>
        /// The Matrix Parallel Position.
        /// </summary>
        protected IDeviceObjectItem? MatrixParallelPositionObjectItem;

        /// <summary>
        /// The Matrix Serial Position.
        /// </summary>
        protected IDeviceObjectItem? MatrixSerialPositionObjectItem;

        /// <summary>
        /// The Slave Discovery Timeout
        /// </summary>
        protected IDeviceObjectItem? SlaveDiscoveryTimeoutObjectItem;

        #endregion

        #region protected

        /// <summary>
        /// Resets all cached device object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clearing all items together keeps them from holding a mix of old and new lookups
            // after a failed initialization.
            RoleDetectionObjectItem = null;
            RolePresetObjectItem = null;
            MatrixParallelPositionObjectItem = null;
            MatrixSerialPositionObjectItem = null;
            SlaveDiscoveryTimeoutObjectItem = null;
        }

        /// <summary>
        /// Initializes the used device object items.
        /// </summary>
        /// <param name="functionsGroup">The functions group to use to request the object items.</param>
        /// <returns>true if the initialization succeeded, otherwise false.</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // Lookup is keyed by device type and functions group, so the same item names resolve
            // to different object items per group.
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception? exception = null;

            try
            {
                // Items are filled one after another; if a later lookup throws, earlier ones are
                // already set and must be cleared below.
                RoleDetectionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.RoleDetection);
                RolePresetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.RolePreset);
                MatrixParallelPositionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.MatrixParallelPosition);
                MatrixSerialPositionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.MatrixSerialPosition);
                SlaveDiscoveryTimeoutObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.SlaveDiscoveryTimeout);
            }
            catch (ArgumentException ae)
            {
                // Only these two exception types are caught and turned into a false return; any
                // other exception propagates to the caller.
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }

            if (exception != null)
            {
                // Resets through the virtual method, so a derived override also clears its own
                // items.
                ResetObjectItems();
                return false;
            }
            return true;
        }

        #endregion
    }
}
