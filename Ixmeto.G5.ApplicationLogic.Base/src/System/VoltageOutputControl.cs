using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public sealed class VoltageOutputControl
        : DataMonitoring
        , IVoltageOutputControl
        , IVoltageOutputControlMonitoring
    {
        private IDeviceObjectItem _controlParameterKpHighCapDisabledObjectItem;
        private IDeviceObjectItem _controlParameterTnHighCapDisabledObjectItem;
        private IDeviceObjectItem _controlParameterKpHighCapEnabledObjectItem;
        private IDeviceObjectItem _controlParameterTnHighCapEnabledObjectItem;
        private IDeviceObjectItem _voltageAntiWindupSetObjectItem;
        private IDeviceObjectItem _voltageAntiWindupMinMaxObjectItem;
        private IDeviceObjectItem _voltageOvershootMaximumLevelObjectItem;
        private IDeviceObjectItem _voltageOvershootMaximumTimeObjectItem;
        private IDeviceObjectItem _dabVoltageCalculationFactorObjectItem;
        private IDeviceObjectItem _enableDabVoltageCalculationObjectItem;

        /// <summary>
        /// Every public path ends up here, and the object items are looked up once, at
        /// construction. If that lookup fails, the instance stays usable but all its item fields
        /// are null, and the constructor does not report the failure.
        /// </summary>
        private VoltageOutputControl(ValueItemFactoryBase valueItemFactory,
                                     IValueItemHelper valueItemHelper,
                                     ITopConIo topConIo,
                                     G5DeviceType deviceType,
                                     ushort deviceId,
                                     ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// The system argument is accepted but never used. The device and board are always the
        /// local ones, and the device type is taken from the given I/O interface.
        /// </summary>
        public VoltageOutputControl(ValueItemFactoryBase valueItemFactory,
                                    IValueItemHelper valueItemHelper,
                                    ITopConIo topConIo,
                                    ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo,
                topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Gets a control parameter.
        /// </summary>
        /// <param name="parameter">The control parameter.</param>
        /// <param name="highCap">if set to <c>true</c> high capacity.</param>
        public float GetControlParameter(ControllerParameter parameter, bool highCap, byte callerId)
        {
            // The highCap flag selects between two separately stored parameter sets, so reading
            // with the wrong flag returns the other mode's value rather than an error.
            var objectItem = GetControlParameterObjectItem(parameter, highCap);
            // The default of 0 is returned unchanged if the read does not fill the value.
            var value = default(float);
            ReadValue(objectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets a control parameter.
        /// </summary>
        /// <param name="parameter">The control parameter.</param>
        /// <param name="highCap">if set to <c>true</c> high capacity.</param>
        /// <param name="value">The value.</param>
        public bool SetControlParameter(ControllerParameter parameter, bool highCap, float value, byte callerId)
        {
            var objectItem = GetControlParameterObjectItem(parameter, highCap);
            WriteValue(objectItem, value, callerId);
            // Always returns true, whatever WriteValue did. The result does not confirm that the
            // device accepted the value.
            return true;
        }

        /// <summary>
        /// Gets the voltage controller anti windup value.
        /// </summary>
        public float GetVoltageAntiWindupSet(byte callerId)
        {
            var value = default(float);
            ReadValue(_voltageAntiWindupSetObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets the voltage controller anti windup value.
        /// </summary>
        /// <param name="value">The anti windup value.</param>
        public bool SetVoltageAntiWindupSet(float value, byte callerId)
        {
            WriteValue(_voltageAntiWindupSetObjectItem, value, callerId);
            // Always true, like the other setters in this class. It is not a write
            // acknowledgement.
            return true;
        }

        /// <summary>
        /// Gets the voltage controller anti windup minimum/maximum value.
        /// </summary>
        public float GetVoltageAntiWindupMinimumMaximum(byte callerId)
        {
            var value = default(float);
            ReadValue(_voltageAntiWindupMinMaxObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets the voltage controller anti windup minimum/maximum value.
        /// </summary>
        /// <param name="value">The anti windup minimum/maximum value.</param>
        public bool SetVoltageAntiWindupMinimumMaximum(float value, byte callerId)
        {
            WriteValue(_voltageAntiWindupMinMaxObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Gets the output voltage maximum overshot level.
        /// </summary>
        public float GetVoltageOvershootMaximumLevel(byte callerId)
        {
            var value = default(float);
            ReadValue(_voltageOvershootMaximumLevelObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets the output voltage maximum overshot level.
        /// </summary>
        /// <param name="value">The maximum overshot level [%].</param>
        public bool SetVoltageOvershootMaximumLevel(float value, byte callerId)
        {
            WriteValue(_voltageOvershootMaximumLevelObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Gets the output voltage maximum overshot time.
        /// </summary>
        public float GetVoltageOvershootMaximumTime(byte callerId)
        {
            var value = default(float);
            ReadValue(_voltageOvershootMaximumTimeObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets the output voltage maximum overshot time.
        /// </summary>
        /// <param name="value">The maximum overshot time [ms].</param>
        public bool SetVoltageOvershootMaximumTime(float value, byte callerId)
        {
            WriteValue(_voltageOvershootMaximumTimeObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Gets the dab voltage calculation factor to improve rampdown time.
        /// </summary>
        public float GetDabVoltageCalculationFactor(byte callerId)
        {
            var value = default(float);
            ReadValue(_dabVoltageCalculationFactorObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets the dab voltage calculation factor to improve rampdown time.
        /// </summary>
        /// <param name="value">The dab voltage calculation factor.</param>
        public bool SetDabVoltageCalculationFactor(float value, byte callerId)
        {
            WriteValue(_dabVoltageCalculationFactorObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Enables the dab voltage calculation.
        /// </summary>
        public bool EnableDabVoltageCalculation(byte callerId)
        {
            // Both public toggles go through the private overload, so the stored encoding is
            // defined in one place.
            return EnableDabVoltageCalculation(true, callerId);
        }

        /// <summary>
        /// Disables the dab voltage calculation.
        /// </summary>
        public bool DisableDabVoltageCalculation(float value, byte callerId)
        {
            // The value argument is ignored. Disabling always writes 0.
            return EnableDabVoltageCalculation(false, callerId);
        }

        /// <summary>
        /// Determines whether [is dab voltage calculation enabled].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is dab voltage calculation enabled]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDabVoltageCalculationEnabled(byte callerId)
        {
            // The enable flag is stored as an unsigned 16-bit word rather than a bool.
            var value = default(ushort);
            ReadValue(_enableDabVoltageCalculationObjectItem, ref value, callerId);
            // Any nonzero word counts as enabled, so values other than 1 written by another party
            // still read as enabled.
            return (value > 0);
        }

        /// <summary>
        /// Gets the control parameter value item.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetControlParameterValueItem(ControllerParameter parameter,
                                                      bool highCapacity,
                                                      IoItemUpdateFrequencyT updateFrequency,
                                                      byte callerId)
        {
            var objectItem = GetControlParameterObjectItem(parameter, highCapacity);
            // Returns a monitoring item for whichever of the four parameter items the switch
            // selects. The same null case applies for an unhandled parameter.
            return GetValueItem(objectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the voltage controller anti windup value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetVoltageAntiWindupSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageAntiWindupSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the voltage controller anti windup minimum/maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetVoltageAntiWindupMinimumMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageAntiWindupMinMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the output voltage maximum overshot level value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetVoltageOvershootMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageOvershootMaximumLevelObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the output voltage maximum overshot time value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetVoltageOvershootMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageOvershootMaximumTimeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the dab voltage calculation factor value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetDabVoltageCalculationFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dabVoltageCalculationFactorObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the enable dab voltage calculation value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetEnableDabVoltageCalculationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableDabVoltageCalculationObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the object items.
        /// </summary>
        public override bool InitObjectItems()
        {
            // All ten items come from the same functions group. The group and the object ids must
            // belong together, or the repository lookup fails.
            var functionsGroup = EFunctionsGroups._482_2_SystemVoltageOutputControl;
            var repository = DeviceObjectItemRepository.Instance;
            Exception initObjectException = null;

            // The lookups run in a fixed order. If one fails, the fields assigned before it
            // already hold items, which is why the failure path resets all of them.
            try
            {
                _controlParameterKpHighCapDisabledObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_ControlParameter_KpHighCapacityDisabled);
                _controlParameterTnHighCapDisabledObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_ControlParameter_TnHighCapacityDisabled);
                _controlParameterKpHighCapEnabledObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_ControlParameter_KpHighCapacityEnabled);
                _controlParameterTnHighCapEnabledObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_ControlParameter_TnHighCapacityEnabled);
                _voltageAntiWindupSetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_VoltageAntiWindup_Set);
                _voltageAntiWindupMinMaxObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_VoltageAntiWindup_MinimumMaximum);
                _voltageOvershootMaximumLevelObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_VoltageOvershootMaximum_Level);
                _voltageOvershootMaximumTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_VoltageOvershootMaximum_Time);
                _dabVoltageCalculationFactorObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_DabVoltageCalculation_Factor);
                _enableDabVoltageCalculationObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._482_2_SystemVoltageOutputController_DabVoltageCalculation_Enable);
            }
            catch (ArgumentException exception)
            {
                initObjectException = exception;
            }
            catch (ValueItemException exception)
            {
                initObjectException = exception;
            }

            // After a failure, every field is set back to null, so no partial mix of resolved and
            // unresolved items is left behind.
            if (initObjectException != null)
            {
                ResetObjectItems();
                return false;
            }

            // True means all ten items were assigned without one of the two caught exceptions.
            return true;
        }

        /// <summary>
        /// Resets the object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clears every item field. After this call, every accessor operates on a null item
            // until InitObjectItems succeeds again.
            _controlParameterKpHighCapDisabledObjectItem = null;
            _controlParameterTnHighCapDisabledObjectItem = null;
            _controlParameterKpHighCapEnabledObjectItem = null;
            _controlParameterTnHighCapEnabledObjectItem = null;
            _voltageAntiWindupSetObjectItem = null;
            _voltageAntiWindupMinMaxObjectItem = null;
            _voltageOvershootMaximumLevelObjectItem = null;
            _voltageOvershootMaximumTimeObjectItem = null;
            _dabVoltageCalculationFactorObjectItem = null;
            _enableDabVoltageCalculationObjectItem = null;
        }

        private bool EnableDabVoltageCalculation(bool enable, byte callerId)
        {
            // Enabled is written as 1 and disabled as 0. This matches the nonzero test in
            // IsDabVoltageCalculationEnabled.
            var value = (ushort)(enable ? 1 : 0);
            WriteValue(_enableDabVoltageCalculationObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Maps a parameter and capacity mode to one of four items. Tn and Kp each have a separate
        /// item for high capacity enabled and disabled. Any other parameter value leaves the result
        /// null, and that null is passed on to the read, write or value item call.
        /// </summary>
        private IDeviceObjectItem GetControlParameterObjectItem(ControllerParameter parameter, bool highCap)
        {
            IDeviceObjectItem objectItem = null;

            // There is no default branch, so adding a controller parameter requires a new case and
            // a new object item here. Otherwise that parameter silently resolves to null.
            switch (parameter)
            {
                case ControllerParameter.Tn:
                    objectItem = highCap
                        ? _controlParameterTnHighCapEnabledObjectItem
                        : _controlParameterTnHighCapDisabledObjectItem;
                    break;

                case ControllerParameter.Kp:
                    objectItem = highCap
                        ? _controlParameterKpHighCapEnabledObjectItem
                        : _controlParameterKpHighCapDisabledObjectItem;
                    break;
            }

            return objectItem;
        }
    }
}
