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
    /// Represents the get and monitoring functions to read out status information regarding the
    /// multi unit operation
    /// </summary>
    public sealed class MultiUnitDeviceConfigurationQuery : MultiUnitDeviceConfigurationBase, IMultiUnitDeviceConfigurationQuery
    {
        /// <summary>
        /// Creates and initializes a configuration query object for the given device.
        /// </summary>
        public MultiUnitDeviceConfigurationQuery(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device)
            : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
            // Runs the parameterless override, which picks the monitoring functions group for all
            // items.
            InitObjectItems();
        }

        /// <summary>
        /// Gets the current operational role of the device as part of a
        /// group of devices in multi unit operation mode.
        /// In case of an automatic role detection this is the current negotiation result on
        /// the device's role assignment.
        /// </summary>
        /// <returns>The current role.</returns>
        public Role GetActualRole(byte callerId)
        {
            ushort actualValue = 0;
            // Reads the negotiated role, unlike GetRolePreset which reads the configured preset.
            ReadValue(_actualRoleObjectItem, ref actualValue, callerId);
            // Unknown raw values map to Role.AutoDetection, so that value can also mean an
            // unrecognised reading.
            return EnumParser.ParseEnum(actualValue, Role.AutoDetection);
        }

        /// <summary>
        /// Gets a value item for the current role of the device as part of a group of devices in
        /// multi unit operation mode.
        /// In case of an automatic role detection this is the current negotiation result on
        /// the device's role assignment.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for the value item.</param>
        public ValueItem? GetActualDeviceRoleValueItemIoItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_actualRoleObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Initializes the used device object items.
        /// </summary>
        /// <returns>Always true.</returns>
        public override bool InitObjectItems()
        {
            // The return of the initialization is ignored; this method reports true even when the
            // lookup failed.
            InitObjectItems(EFunctionsGroups.MasterSlaveConfigMonitoring);
            return true;
        }

        /// <summary>
        /// Initializes the used device object items.
        /// </summary>
        /// <param name="functionsGroup">The functions group to use to request the object items.</param>
        /// <returns>true if the initialization succeeded, otherwise false.</returns>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // The base items are resolved first; if they fail, the actual role item is not looked
            // up at all.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception? exception = null;

            try
            {
                // Uses the same functions group as the base items, so the monitoring group must
                // provide ActualRole.
                _actualRoleObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.ActualRole);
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
                // Calls this class's override, which clears the base items as well as the actual
                // role item.
                ResetObjectItems();
                return false;
            }
            return true;
        }

        #region ObjectItems

        /// <summary>
        /// The Actual Role.
        /// </summary>
        private IDeviceObjectItem? _actualRoleObjectItem;

        #endregion

        #region protected

        /// <summary>
        /// Resets all cached device object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // The base items are cleared first, then this class's own item.
            base.ResetObjectItems();

            _actualRoleObjectItem = null;
        }

        #endregion
    }
}
