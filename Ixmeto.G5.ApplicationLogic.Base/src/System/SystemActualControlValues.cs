/*
 * Reads and writes the system-level control values of a device, such as sense power, voltage and
 * power drops, output voltage, current and power limits, internal resistance and the measurement
 * time window, through device object items. The constructor calls InitObjectItems, which first
 * lets the base class initialize the SYSTEM_CONTROL group and then looks up each item of that
 * group from the shared DeviceObjectItemRepository for the current DeviceType. Each plain getter
 * reads the current value through the base ReadValue. Each ...ValueItem getter instead hands out a
 * ValueItem at the requested update frequency for continuous monitoring. ResetObjectItems clears
 * every looked-up item.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Provides monitoring functionality for actual control values of the system.
    /// </summary>
    public sealed class SystemActualControlValues : ActualControlValues, IActualSystemControlValues
    {
        #region Fields
        
        /// <summary>
        /// All eleven object items stay null until InitObjectItems completes, are assigned only
        /// there, and are set back to null by ResetObjectItems, including after a failed
        /// initialization.
        /// </summary>
        private IDeviceObjectItem _sensePowerObjectItem;
        private IDeviceObjectItem _senseVoltageDropObjectItem;
        private IDeviceObjectItem _sensePowerDropObjectItem;
        private IDeviceObjectItem _measurementTimeWindowObjectItem;
        private IDeviceObjectItem _minimumOutputVoltageObjectItem;
        private IDeviceObjectItem _maximumOutputVoltageObjectItem;
        private IDeviceObjectItem _minimumOutputCurrentObjectItem;
        private IDeviceObjectItem _maximumOutputCurrentObjectItem;
        private IDeviceObjectItem _minimumOutputPowerObjectItem;
        private IDeviceObjectItem _maximumOutputPowerObjectItem;
        private IDeviceObjectItem _internalResistanceObjectItem;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="SystemActualControlValues"/> for the specified TopCon object.
        /// </summary>
        /// <param name="valueItemFactory">Factory used to create value items for monitoring of the actual control values.</param>
        /// <param name="valueItemHelper">Interface to systems value item helper and cache.</param>
        /// <param name="topConIo">Provides TopCon device IO functionality.</param>
        /// <param name="system">System instance. Must not be <see langword="null"/>!</param>
        public SystemActualControlValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) :
            base(valueItemFactory, valueItemHelper, topConIo, system)
        {
            // The bool result is not checked, so construction does not fail when the lookups fail;
            // the object is created with its object item fields left null.
            InitObjectItems();
        }
        #endregion

        #region IActualSystemControlValues

        /// <inheritdoc cref="IActualSystemControlValues.GetSensePower"/>
        public float GetSensePower(byte callerId)
        {
            // The local starts at 0.0f and is passed by ref, so 0.0f is what comes back whenever
            // ReadValue returns without assigning it.
            float value = 0.0f;
            ReadValue(_sensePowerObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetSenseVoltageDrop"/>
        public float GetSenseVoltageDrop(byte callerId)
        {
            // Follows the same zero-initialized ref pattern as GetSensePower, against the
            // voltage-drop item.
            float value = 0.0f;
            ReadValue(_senseVoltageDropObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetSensePowerDrop"/>
        public float GetSensePowerDrop(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_sensePowerDropObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetMeasurementTimeWindow"/>
        public uint GetMeasurementTimeWindow(byte callerId)
        {
            // The local is a uint rather than a float, so this read is typed as unsigned through
            // the ref argument; 0 is returned if ReadValue leaves it unchanged.
            uint value = 0;
            ReadValue(_measurementTimeWindowObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.SetMeasurementTimeWindow"/>
        public bool SetMeasurementTimeWindow(uint time, byte callerId)
        {
            // True is returned whenever WriteValue returns normally; any result of WriteValue
            // itself is not consulted. This is the only setter among these values.
            WriteValue(_measurementTimeWindowObjectItem, time, callerId);
            return true;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetMinimumOutputVoltage"/>
        public float GetMinimumOutputVoltage(byte callerId)
        {
            // Each minimum/maximum getter from here on repeats the zero-initialized read against
            // its own object item.
            float value = 0.0f;
            ReadValue(_minimumOutputVoltageObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetMaximumOutputVoltage"/>
        public float GetMaximumOutputVoltage(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_maximumOutputVoltageObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetMinimumOutputCurrent"/>
        public float GetMinimumOutputCurrent(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_minimumOutputCurrentObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetMaximumOutputCurrent"/>
        public float GetMaximumOutputCurrent(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_maximumOutputCurrentObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetMinimumOutputPower"/>
        public float GetMinimumOutputPower(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_minimumOutputPowerObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetMaximumOutputPower"/>
        public float GetMaximumOutputPower(byte callerId)
        {
            float value = 0.0f;
            ReadValue(_maximumOutputPowerObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValues.GetInternalResistance"/>
        public float GetInternalResistance(byte callerId)
        {
            // Reads the internal resistance as a float in the same way; no unit conversion happens
            // in this class.
            float value = 0.0f;
            ReadValue(_internalResistanceObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetSensePowerValueItem"/>
        public ValueItem GetSensePowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Unlike GetSensePower, this passes the update frequency and caller id on to
            // GetValueItem and returns the resulting ValueItem instead of a single reading.
            return GetValueItem(_sensePowerObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetSenseVoltageDropValueItem"/>
        public ValueItem GetSenseVoltageDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_senseVoltageDropObjectItem, updateFrequency, callerId);
        }
        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetSensePowerDropValueItem"/>
        public ValueItem GetSensePowerDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sensePowerDropObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetMeasurementTimeWindowValueItem"/>
        public ValueItem GetMeasurementTimeWindowValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The time window is exposed for monitoring as well as for reading and writing, all
            // through the same object item.
            return GetValueItem(_measurementTimeWindowObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetMinimumOutputVoltageValueItem"/>
        public ValueItem GetMinimumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumOutputVoltageObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetMaximumOutputVoltageValueItem"/>
        public ValueItem GetMaximumOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumOutputVoltageObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetMinimumOutputCurrentValueItem"/>
        public ValueItem GetMinimumOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumOutputCurrentObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetMaximumOutputCurrentValueItem"/>
        public ValueItem GetMaximumOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumOutputCurrentObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetMinimumOutputPowerValueItem"/>
        public ValueItem GetMinimumOutputPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumOutputPowerObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetMaximumOutputPowerValueItem"/>
        public ValueItem GetMaximumOutputPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumOutputPowerObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc cref="IActualSystemControlValuesMonitoring.GetInternalResistanceValueItem"/>
        public ValueItem GetInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Each ValueItem accessor uses the same field as its matching plain getter, so both
            // report the same device object.
            return GetValueItem(_internalResistanceObjectItem, updateFrequency, callerId);
        }

        #endregion

        #region Object Items

        /// <inheritdoc cref="ActualControlValues.InitObjectItems()"/>
        public override bool InitObjectItems()
        {
            // Get the object item repository instance. 
            DeviceObjectItemRepository objItemRepository = DeviceObjectItemRepository.Instance;
            // Only initialize the SystemControl object items now.
            var objectGroup = EFunctionsGroups.SYSTEM_CONTROL;

            // The base class initializes its own items for the same SYSTEM_CONTROL group first; if
            // that fails, the method returns false before any lookup here, without calling
            // ResetObjectItems, so this class's fields keep their previous values.
            if (!(InitObjectItems(objectGroup)))
            {
                return false;
            }

            // The exception is stored rather than handled inside each catch, so both caught
            // exception types share the single cleanup path below.
            Exception error = null;
            try
            {
                // Every lookup uses the same DeviceType and group and differs only in the function
                // object id. The first exception stops the sequence, so later fields in this block
                // are not assigned.
                _sensePowerObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_SENSE_POWER);
                _senseVoltageDropObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_SENSE_VOLTAGE_DROP);
                _sensePowerDropObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_SENSE_POWER_DROP);
                _measurementTimeWindowObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_MEASUREMENT_TIME_WINDOW);
                _minimumOutputVoltageObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_MINIMUM_OUTPUT_VOLTAGE);
                _maximumOutputVoltageObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_MAXIMUM_OUTPUT_VOLTAGE);
                _minimumOutputCurrentObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_MINIMUM_OUTPUT_CURRENT);
                _maximumOutputCurrentObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_MAXIMUM_OUTPUT_CURRENT);
                _minimumOutputPowerObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_MINIMUM_OUTPUT_POWER);
                _maximumOutputPowerObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_MAXIMUM_OUTPUT_POWER);
                _internalResistanceObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_CONTROL_INTERNAL_RESISTANCE);
            }
            catch (ArgumentException argEx)
            {
                error = argEx;
            }
            catch (ValueItemException vieEx)
            {
                error = vieEx;
            }
            if (error != null)
            {
                // Resetting discards any partial progress. For example, if the sixth lookup
                // throws, the five items already assigned and the base items are all cleared, so
                // no mix of valid and null items remains.
                ResetObjectItems();
                return false;
            }

            // Reached only when the base group initialization and all eleven lookups have
            // completed without one of the caught exceptions.
            return true;
        }
        
        /// <inheritdoc cref="ActualControlValues.ResetObjectItems()"/>
        public override void ResetObjectItems()
        {
            // The base class clears its own items first, then every field of this class is nulled;
            // the order among these assignments has no effect.
            base.ResetObjectItems();
            _sensePowerObjectItem = null;
            _sensePowerDropObjectItem = null;
            _senseVoltageDropObjectItem = null;
            _measurementTimeWindowObjectItem = null;
            _minimumOutputVoltageObjectItem = null;
            _maximumOutputVoltageObjectItem = null;
            _minimumOutputCurrentObjectItem = null;
            _maximumOutputCurrentObjectItem = null;
            _minimumOutputPowerObjectItem = null;
            _maximumOutputPowerObjectItem = null;
            _internalResistanceObjectItem = null;
        }
        #endregion
    }
}
