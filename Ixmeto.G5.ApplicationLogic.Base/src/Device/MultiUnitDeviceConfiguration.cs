using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Represents the set and get functions to configure G5 device as part of a group of multiple devices
    /// to work together.
    /// </summary>
    public sealed class MultiUnitDeviceConfiguration : MultiUnitDeviceConfigurationBase, IMultiUnitDeviceConfiguration
    {
        /// <summary>
        /// Creates and initializes a configuration for the given device.
        /// </summary>
        public MultiUnitDeviceConfiguration(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device)
            : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
            // The setting functions group is resolved here, so every setter and getter below works
            // on the items looked up at construction.
            InitObjectItems();
        }


        /// <summary>
        /// Enables the manual role assignment for multi unit operation on the device.
        /// </summary>
        public bool EnableManualRoleDetection(byte callerId)
        {
            // Both public toggles share one private writer so the written value stays limited to 0
            // or 1.
            return EnableManualRoleDetection(true, callerId);
        }

        /// <summary>
        /// Disables the manual role assignment for multi unit operation on the device.
        /// </summary>
        public bool DisableManualRoleDetection(byte callerId)
        {
            return EnableManualRoleDetection(false, callerId);
        }

        /// <summary>
        /// Sets the preset value for the device role to use as part of a group of devices
        /// for multi unit operation mode.
        /// </summary>
        /// <param name="role">The role value to use.</param>
        public bool SetRolePreset(Role role, byte callerId)
        {
            // The enum is written as its ushort value, so the Role values must match the device's
            // encoding.
            WriteValue(RolePresetObjectItem, (ushort)role, callerId);
            // Always returns true; the written result is not checked here, so callers cannot learn
            // of a failed write from this value.
            return true;
        }

        /// <summary>
        /// Sets the object item for the multi unit operation matrix parallel position (Row#).
        /// </summary>
        /// <param name="position">The new effective value of the operation matrix parallel position.</param>
        public bool SetMatrixParallelPosition(ushort position, byte callerId)
        {
            WriteValue(MatrixParallelPositionObjectItem, position, callerId);
            return true;
        }

        /// <summary>
        /// Sets the object item for the multi unit operation matrix serial position (Column#).
        /// </summary>
        /// <param name="position">The new effective value of the operation matrix serial position.</param>
        public bool SetMatrixSerialPosition(ushort position, byte callerId)
        {
            WriteValue(MatrixSerialPositionObjectItem, position, callerId);
            return true;
        }

        /// <summary>
        /// Sets the object item for the multi unit slave discovery timeout.
        /// </summary>
        /// <param name="timeout">The duration in seconds. If set to 0 a timeout is never
        ///                       given (eternal retry).</param>
        public bool SetSlaveDiscoveryTimeout(ushort timeout, byte callerId)
        {
            // A timeout of 0 is written as is and means discovery retries without end.
            WriteValue(SlaveDiscoveryTimeoutObjectItem, timeout, callerId);
            return true;
        }

        /// <summary>
        /// Initializes the used device object items.
        /// </summary>
        /// <returns>Always true.</returns>
        public override bool InitObjectItems()
        {
            // Uses the setting group, while the query class uses the monitoring group for the same
            // item names; the result of the lookup is dropped and true is returned regardless.
            InitObjectItems(EFunctionsGroups.MasterSlaveConfigSetting);
            return true;
        }

        private bool EnableManualRoleDetection(bool enable, byte callerId)
        {
            // Encodes the flag as 1 or 0; readers treat any value above 0 as enabled.
            ushort enableValue = enable ? (ushort)1 : (ushort)0;
            WriteValue(RoleDetectionObjectItem, enableValue, callerId);
            return true;
        }
    }
}
