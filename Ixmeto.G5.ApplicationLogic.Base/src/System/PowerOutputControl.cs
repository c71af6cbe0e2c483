/*
 * Exposes a board's power-output settings (voltage and current filter parameters and cut-off
 * frequencies, power overshoot level and time, and the power enable flag) as typed reads and
 * writes on device object items. Construction resolves the seven items from the repository by
 * device type and the PowerOutputControl functions group. Every getter, setter and value-item
 * accessor then hands the matching stored item and the caller id to the base class's ReadValue,
 * WriteValue or GetValueItem. When any lookup fails, ResetObjectItems clears all seven fields
 * together.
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
    /// Works as both the control and the monitoring interface. Each pair of Get/Set methods and
    /// each ValueItem accessor is bound to exactly one of the item fields below.
    /// </summary>
    public sealed class PowerOutputControl : DataMonitoring, IPowerOutputControl, IPowerOutputControlMonitoring
    {
        /// <summary>
        /// Assigned only by InitObjectItems and cleared by ResetObjectItems, so all seven are
        /// either resolved together or all null.
        /// </summary>
        private IDeviceObjectItem _voltageFilterParameterObjectItem;
        private IDeviceObjectItem _voltageFilterCutOffFrequencyObjectItem;
        private IDeviceObjectItem _currentFilterParameterObjectItem;
        private IDeviceObjectItem _currentFilterCutOffFrequencyObjectItem;
        private IDeviceObjectItem _powerOvershootMaximumLevelObjectItem;
        private IDeviceObjectItem _powerOvershootMaximumTimeObjectItem;
        /// <summary>
        /// Carries a ushort flag rather than a float. EnablePower writes 1 or 0, and IsPowerEnabled
        /// treats any value above zero as enabled.
        /// </summary>
        private IDeviceObjectItem _powerEnableObjectItem;

        /// <summary>
        /// Takes the device type and the device and board ids explicitly so the base is set up
        /// before the items are resolved. InitObjectItems reads DeviceType, so it has to run after
        /// the base constructor.
        /// </summary>
        private PowerOutputControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The bool result is not checked. After a failed lookup the instance is still built,
            // with every item field null.
            InitObjectItems();
        }

        /// <summary>
        /// Targets the local device and board from TopCon5Io and takes the device type from
        /// topConIo.
        /// </summary>
        public PowerOutputControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        public float GetVoltageFilterControlParameter(byte callerId)
        {
            // Starts at 0.0f, so 0 is returned if ReadValue leaves the value unassigned.
            var value = 0.0f;
            ReadValue(_voltageFilterParameterObjectItem, ref value, callerId);
            return value;
        }

        public bool SetVoltageFilterControlParameter(float value, byte callerId)
        {
            // The write's outcome is not inspected, and the method returns true unconditionally.
            // The other float setters below follow the same pattern.
            WriteValue(_voltageFilterParameterObjectItem, value, callerId);

            return true;
        }

        public float GetVoltageFilterCutOffFrequency(byte callerId)
        {
            var value = 0.0f;
            ReadValue(_voltageFilterCutOffFrequencyObjectItem, ref value, callerId);
            return value;
        }

        public bool SetVoltageFilterCutOffFrequency(float value, byte callerId)
        {
            WriteValue(_voltageFilterCutOffFrequencyObjectItem, value, callerId);

            return true;
        }

        public float GetCurrentFilterControlParameter(byte callerId)
        {
            var value = 0.0f;
            ReadValue(_currentFilterParameterObjectItem, ref value, callerId);
            return value;
        }

        public bool SetCurrentFilterControlParameter(float value, byte callerId)
        {
            WriteValue(_currentFilterParameterObjectItem, value, callerId);

            return true;
        }

        public float GetCurrentFilterCutOffFrequency(byte callerId)
        {
            var value = 0.0f;
            ReadValue(_currentFilterCutOffFrequencyObjectItem, ref value, callerId);
            return value;
        }

        public bool SetCurrentFilterCutOffFrequency(float value, byte callerId)
        {
            WriteValue(_currentFilterCutOffFrequencyObjectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Reads the power overshoot level limit in the same way as the filter getters above: a
        /// float defaulting to 0.0f, read through the matching item.
        /// </summary>
        public float GetPowerOvershootMaximumLevel(byte callerId)
        { 
            var value = 0.0f;
            ReadValue(_powerOvershootMaximumLevelObjectItem, ref value, callerId);
            return value;
        }

        public bool SetPowerOvershootMaximumLevel(float value, byte callerId)
        {
            WriteValue(_powerOvershootMaximumLevelObjectItem, value, callerId);

            return true;
        }

        public float GetPowerOvershootMaximumTime(byte callerId)
        {
            var value = 0.0f;
            ReadValue(_powerOvershootMaximumTimeObjectItem, ref value, callerId);
            return value;
        }

        public bool SetPowerOvershootMaximumTime(float value, byte callerId)
        {
            WriteValue(_powerOvershootMaximumTimeObjectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Delegates to the private overload, which writes 1 to the power enable item.
        /// </summary>
        public bool EnablePower(byte callerId)
        {
            return EnablePower(true, callerId);
        }

        /// <summary>
        /// Delegates to the private overload, which writes 0 to the power enable item.
        /// </summary>
        public bool DisablePower(byte callerId)
        {
            return EnablePower(false, callerId);
        }

        public bool IsPowerEnabled(byte callerId)
        {
            // Read as ushort to match the type EnablePower writes. For example, a stored 1 yields
            // true and 0 yields false.
            ushort value = 0;
            ReadValue(_powerEnableObjectItem, ref value, callerId);
            return value > 0;
        }

        /// <summary>
        /// Instead of a one-off read, this returns a ValueItem bound to the item at the requested
        /// update frequency. The other ValueItem accessors below differ only in which field they
        /// pass.
        /// </summary>
        public ValueItem GetVoltageFilterControlParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageFilterParameterObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetVoltageFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageFilterCutOffFrequencyObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetCurrentFilterControlParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentFilterParameterObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetCurrentFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentFilterCutOffFrequencyObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetPowerOvershootMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_powerOvershootMaximumLevelObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetPowerOvershootMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_powerOvershootMaximumTimeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Exposes the raw ushort enable flag rather than the bool that IsPowerEnabled derives from
        /// it.
        /// </summary>
        public ValueItem GetPowerEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_powerEnableObjectItem, updateFrequency, callerId);
        }
        
        /// <summary>
        /// All seven items share the PowerOutputControl group and the device type; only
        /// ArgumentException and ValueItemException are caught, any other exception propagates out
        /// of the constructor.
        /// </summary>
        public override bool InitObjectItems()
        {
            // Every lookup uses this same group together with the base class's DeviceType. Only
            // the function object differs between the seven calls.
            var functionsGroup = EFunctionsGroups.PowerOutputControl;
            // Uses the shared repository singleton, so resolved items come from a single
            // process-wide mapping.
            var repository = DeviceObjectItemRepository.Instance;

            Exception exception = null;

            try
            {
                // The assignments run in sequence. If one throws, the earlier fields already hold
                // items until ResetObjectItems clears them below.
                _voltageFilterParameterObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.VOLTAGE_FILTER_PARAMETER);
                _voltageFilterCutOffFrequencyObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.VOLTAGE_FILTER_CUT_OFF_FREQUENCY);
                _currentFilterParameterObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CURRENT_FILTER_PARAMETER);
                _currentFilterCutOffFrequencyObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CURRENT_FILTER_CUT_OFF_FREQUENCY);
                _powerOvershootMaximumLevelObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,EFunctionObject.POWER_OVERSHOOT_MAXIMUM_LEVEL);
                _powerOvershootMaximumTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.POWER_OVERSHOOT_MAXIMUM_TIME);
                _powerEnableObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.POWER_ENABLE);
            }
            catch (ArgumentException argumentException)
            {
                exception = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                exception = valueItemException;
            }
            
            // A caught exception is only recorded here, never rethrown or logged. Failure shows up
            // solely through the false result and the cleared fields.
            if (exception != null)
            {
                // Clearing every field avoids a partial set in which some accessors would work and
                // others would not.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Nulls all seven item handles. After this, the accessors pass null items to the base read
        /// and write helpers until InitObjectItems succeeds again.
        /// </summary>
        public override void ResetObjectItems()
        {
            _voltageFilterParameterObjectItem = null;
            _voltageFilterCutOffFrequencyObjectItem = null;
            _currentFilterParameterObjectItem = null;
            _currentFilterCutOffFrequencyObjectItem = null;
            _powerOvershootMaximumLevelObjectItem = null;
            _powerOvershootMaximumTimeObjectItem = null;
            _powerEnableObjectItem = null;
        }

        /// <summary>
        /// Shared by EnablePower(byte) and DisablePower. The callerId default of 0 is never used,
        /// because both public callers pass their own id.
        /// </summary>
        private bool EnablePower(bool enable, byte callerId = 0)
        {
            // Maps true to 1 and false to 0, the encoding IsPowerEnabled decodes with its
            // greater-than-zero test.
            ushort tmp = (ushort) (enable ? 1 : 0);
            WriteValue(_powerEnableObjectItem, tmp, callerId);
            // As with the float setters, true is returned whatever WriteValue does.
            return true;
        }
    }
}
