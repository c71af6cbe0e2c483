using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    /// <c>IDeviceActualControlValues</c> implements a command interface for device actual control values, that is to
    /// be able to access all actual I/O values like measurement values, e.g. actual input current or voltage.
    /// You can only get an instance of a type implementing <c>IDeviceActualControlValues</c> from the
    /// <c>IDeviceCommandFactory</c> of a device supporting <c>IDeviceControl</c>. Members are always getters, hence
    /// its I/O data objects are read-only. A few members may not be supported e.g. for a specific device ID.
    /// </summary>
    public sealed class DeviceActualControlValues : ActualControlValues,
        IActualDeviceControlValues, IActualDeviceControlValuesMonitoring
    {
        /// <summary>
        /// Both items are null until InitObjectItems succeeds, and after any failed lookup.
        /// </summary>
        private IDeviceObjectItem _serialCircuitOutputVoltage;
        private IDeviceObjectItem _parallelCircuitOutputVoltage;


        /// <summary>
        /// Initializes a new instance of the DeviceActualControlValues class.
        /// </summary>
        /// <param name="valueItemFactory">The factory to create instances of value items.</param>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="device">Reference to the device/interface controlled by this instance.</param>
        public DeviceActualControlValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IDevice device)
            : base(valueItemFactory, valueItemHelper, topConIo, device)
        {
            // Runs the override below, which first resolves the base class items and then these
            // two.
            InitObjectItems();
        }

        #region IActualDeviceControlValuesCommand

        /// <inheritdoc />
        public float GetSerialCircuitOutputVoltage(byte callerId = default)
        {
            var value = 0.0f;
            ReadValue(_serialCircuitOutputVoltage, ref value, callerId);
            return value;
        }

        /// <inheritdoc />
        public float GetParallelCircuitOutputCurrent(byte callerId = default)
        {
            var value = 0.0f;
            ReadValue(_parallelCircuitOutputVoltage, ref value, callerId);
            return value;
        }

        #endregion

        #region IActualDeviceControlValuesMonitoringCommand

        /// <inheritdoc />
        public ValueItem GetSerialCircuitOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = default)
        {
            return GetValueItem(_serialCircuitOutputVoltage, updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetParallelCircuitOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = default)
        {
            return GetValueItem(_parallelCircuitOutputVoltage, updateFrequency, callerId);
        }

        #endregion

        /// <inheritdoc />
        public sealed override bool InitObjectItems()
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            const EFunctionsGroups functionsGroup = EFunctionsGroups.ActualValues;

            // Base items are resolved first. If that fails, nothing here is looked up and false is
            // returned at once.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            var exception = (Exception)null;
            try
            {
                _serialCircuitOutputVoltage =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.SerialCircuitOutputVoltage);
                // This field holds the ParallelCircuitOutputCurrent item, used by both parallel
                // current members.
                _parallelCircuitOutputVoltage =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.ParallelCircuitOutputCurrent);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            if (exception != null)
            {
                // ResetObjectItems also clears the base items, so one failed lookup leaves the
                // whole object unresolved.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public sealed override void ResetObjectItems()
        {
            // Base items are cleared as well, so this object is never left half resolved.
            base.ResetObjectItems();
            _serialCircuitOutputVoltage = null;
            _parallelCircuitOutputVoltage = null;
        }
    }
}
