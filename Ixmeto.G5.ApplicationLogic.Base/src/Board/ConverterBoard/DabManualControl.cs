using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Calss for control of system dab manual control module, used on electro statical board, converter master/slave board
    /// </summary>
    public sealed class DabManualControl : ModuleManualControl, IDabManualControl
    {
        #region Private Members
        private IDeviceObjectItem _manualControlModeObjectItem;
        private IDeviceObjectItem _primaryPhaseADutyCycleObjectItem;
        private IDeviceObjectItem _primaryPhaseBDutyCycleObjectItem;
        private IDeviceObjectItem _secondaryPhaseADutyCycleObjectItem;
        private IDeviceObjectItem _secondaryPhaseBDutyCycleObjectItem;
        private IDeviceObjectItem _primaryPhaseAObjectItem;
        private IDeviceObjectItem _primaryPhaseBObjectItem;
        private IDeviceObjectItem _secondaryPhaseAObjectItem;
        private IDeviceObjectItem _secondaryPhaseBObjectItem;
        private IDeviceObjectItem _phaseShiftObjectItem;
        #endregion

        #region CTor
        /// <summary>
        /// Dab manufak control constructior
        /// </summary>
        /// <param name="valueItemFactory">value item factory</param>
        /// <param name="valueItemHelper">value item helper</param>
        /// <param name="topConIo">top con io object</param>
        /// <param name="board">board of module</param>
        public DabManualControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            InitObjectItems();
        }
        #endregion

        #region IDabManualControl Members
        /// <summary>
        /// Gets the way how dab module is controled in manual mode
        /// </summary>
        /// <param name="callerId">caller identification</param>
        /// <returns>way how dab module is controled in manual mode</returns>
        public DabControlMode GetManualControlMode(byte callerId)
        {
            ushort value = 0;
            ReadValue(_manualControlModeObjectItem, ref value, callerId);
            // if unknown value is read, assume all off
            if ((value & 0x000F) != value)
            {
                return DabControlMode.AllOff;
            }
            // The cast does not check that the value is a defined DabControlMode member. Callers
            // may receive an undefined mode in the range 0 to 15.
            return (DabControlMode)value;
        }

        /// <summary>
        /// Sets the way how dab module is controled in manual mode
        /// </summary>
        /// <param name="manualControlMode">way how dab module is controled in manual mode</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public bool SetManualControlMode(DabControlMode manualControlMode, byte callerId)
        {
            // The enum is written as its raw ushort value. The result is always true and does not
            // report whether the write reached the device.
            WriteValue(_manualControlModeObjectItem, (ushort)manualControlMode, callerId);
            return true;
        }

        /// <summary>
        /// Gets the dab duty cycle
        /// </summary>
        /// <param name="controlLoop">control loop - primary/secondary</param>
        /// <param name="phase">phase to be controlled - A/B</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>dab duty cycle</returns>
        public ushort GetDutyCycle(ControlLoop controlLoop, DoublePhase phase, byte callerId)
        {
            // For a control loop and phase pair that the lookup does not map, this is null.
            // ReadValue is then called with a null object item.
            IDeviceObjectItem objectItem = GetDutyCycleObjectItem(controlLoop, phase);

            ushort value = 0;
            // value stays 0 if ReadValue leaves it untouched. A 0 result therefore cannot be told
            // apart from a read that did not fill it.
            ReadValue(objectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the dab duty cycle
        /// </summary>
        /// <param name="controlLoop">control loop - primary/secondary</param>
        /// <param name="phase">phase to be controlled - A/B</param>
        /// <param name="value">dab duty cycle</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public bool SetDutyCycle(ControlLoop controlLoop, DoublePhase phase, ushort value, byte callerId)
        {
            // Duty cycle items are selected by both control loop and phase. There are four
            // separate items: primary A, primary B, secondary A and secondary B.
            IDeviceObjectItem objectItem = GetDutyCycleObjectItem(controlLoop, phase);

            WriteValue(objectItem, value, callerId);
            
            // The result is always true, whatever happened during WriteValue.
            return true;
        }

        /// <summary>
        /// Gets the dab phase
        /// </summary>
        /// <param name="controlLoop">control loop - primary/secondary</param>
        /// <param name="phase">phase to be controlled - A/B</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>dab phase</returns>
        public ushort GetPhase(ControlLoop controlLoop, DoublePhase phase, byte callerId)
        {
            // Phase items use a separate lookup from the duty cycle items, with the same four-way
            // mapping by control loop and phase.
            IDeviceObjectItem objectItem = GetPhaseObjectItem(controlLoop, phase);

            ushort value = 0;
            ReadValue(objectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the dab phase
        /// </summary>
        /// <param name="controlLoop">control loop - primary/secondary</param>
        /// <param name="phase">phase to be controlled - A/B</param>
        /// <param name="value">dab phase</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public bool SetPhase(ControlLoop controlLoop, DoublePhase phase, ushort value, byte callerId)
        {
            IDeviceObjectItem objectItem = GetPhaseObjectItem(controlLoop, phase);

            WriteValue(objectItem, value, callerId);

            // The result is always true, whatever happened during WriteValue.
            return true;
        }

        /// <summary>
        /// Gets the dab phase shift
        /// </summary>
        /// <param name="callerId">caller identification</param>
        /// <returns>dab phase shift</returns>
        public ushort GetPhaseShift(byte callerId)
        {
            ushort value = 0;
            // There is only one phase shift item, shared by both control loops and both phases.
            ReadValue(_phaseShiftObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the dab phase shift
        /// </summary>
        /// <param name="value">dab phase shift</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public bool SetPhaseShift(ushort value, byte callerId)
        {
            WriteValue(_phaseShiftObjectItem, value, callerId);

            // The result is always true, whatever happened during WriteValue.
            return true;
        }
        #endregion

        #region IDabManualControlMonitoring Members
        /// <summary>
        /// Gets the way how dab module is controled in manual mode value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>way how dab module is controled in manual mode value item</returns>
        public ValueItem GetManualControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_manualControlModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the dab duty cycle value item
        /// </summary>
        /// <param name="controlLoop">control loop - primary/secondary</param>
        /// <param name="phase">phase to be controlled - A/B</param>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>dab duty cycle value item</returns>
        public ValueItem GetDutyCycleValueItem(ControlLoop controlLoop, DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            IDeviceObjectItem objectItem = GetDutyCycleObjectItem(controlLoop, phase);
            // The object item passed here may be null when the control loop and phase pair is not
            // mapped.
            return GetValueItem(objectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the dab phase value item
        /// </summary>
        /// <param name="controlLoop">control loop - primary/secondary</param>
        /// <param name="phase">phase to be controlled - A/B</param>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>dab phase value item</returns>
        public ValueItem GetPhaseValueItem(ControlLoop controlLoop, DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            IDeviceObjectItem objectItem = GetPhaseObjectItem(controlLoop, phase);
            return GetValueItem(objectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the dab phase shift value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>dab phase shift value item</returns>
        public ValueItem GetPhaseShiftValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_phaseShiftObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Initializes the list of device object items
        /// </summary>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public override bool InitObjectItems()
        {
            // The parameterless overload fixes the function group to DabManualControl. The
            // constructor calls this, so the items are resolved when the object is built.
            return InitObjectItems(EFunctionsGroups.DabManualControl);
        }

        /// <summary>
        /// Resets the list of device object items
        /// </summary>
        public override void ResetObjectItems()
        {
            // The base items are reset first, then this class's fields are cleared. After a reset
            // every accessor here works with null object items until the next successful init.
            base.ResetObjectItems();

            _manualControlModeObjectItem = null;
            _primaryPhaseADutyCycleObjectItem = null;
            _primaryPhaseBDutyCycleObjectItem = null;
            _secondaryPhaseADutyCycleObjectItem = null;
            _secondaryPhaseBDutyCycleObjectItem = null;
            _primaryPhaseAObjectItem = null;
            _primaryPhaseBObjectItem = null;
            _secondaryPhaseAObjectItem = null;
            _secondaryPhaseBObjectItem = null;
            _phaseShiftObjectItem = null;
        }

        /// <summary>
        /// Initializes the given list of device object items
        /// </summary>
        /// <param name="functionsGroup">object item function group</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // If base init fails, this class's fields are left exactly as they were and nothing is
            // looked up.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            // All ten items are resolved for the same DeviceType and function group. A lookup that
            // throws stops the remaining assignments.
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            global::System.Exception exception = null;
            try
            {
                _manualControlModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlMode);
                _primaryPhaseADutyCycleObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlPrimaryPhaseADutyCycle);
                _primaryPhaseBDutyCycleObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlPrimaryPhaseBDutyCycle);
                _secondaryPhaseADutyCycleObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlSecondaryPhaseADutyCycle);
                _secondaryPhaseBDutyCycleObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlSecondaryPhaseBDutyCycle);
                _primaryPhaseAObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlPrimaryPhaseA);
                _primaryPhaseBObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlPrimaryPhaseB);
                _secondaryPhaseAObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlSecondaryPhaseA);
                _secondaryPhaseBObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlSecondaryPhaseB);
                _phaseShiftObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabManualControlPhaseShift);
            }
            catch (global::System.ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            // Any lookup failure clears every item, including ones already assigned in this pass,
            // so no partial set survives.
            if (null != exception)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The result is null when either enum value matches none of the cases. The switch has no
        /// default branch.
        /// </summary>
        private IDeviceObjectItem GetDutyCycleObjectItem(ControlLoop controlLoop, DoublePhase phase)
        {
            IDeviceObjectItem objectItem = null;
            switch (controlLoop)
            {
                case ControlLoop.Primary:
                    {
                        switch (phase)
                        {
                            case DoublePhase.PhaseA:
                                objectItem = _primaryPhaseADutyCycleObjectItem;
                                break;
                            case DoublePhase.PhaseB:
                                objectItem = _primaryPhaseBDutyCycleObjectItem;
                                break;
                        }
                    }
                    break;
                case ControlLoop.Secondary:
                    {
                        switch (phase)
                        {
                            case DoublePhase.PhaseA:
                                objectItem = _secondaryPhaseADutyCycleObjectItem;
                                break;
                            case DoublePhase.PhaseB:
                                objectItem = _secondaryPhaseBDutyCycleObjectItem;
                                break;
                        }
                    }
                    break;
            }
            return objectItem;
        }

        /// <summary>
        /// Same shape as the duty cycle lookup, but it returns phase items. Unmatched enum values
        /// yield null.
        /// </summary>
        private IDeviceObjectItem GetPhaseObjectItem(ControlLoop controlLoop, DoublePhase phase)
        {
            IDeviceObjectItem objectItem = null;
            switch (controlLoop)
            {
                case ControlLoop.Primary:
                    {
                        switch (phase)
                        {
                            case DoublePhase.PhaseA:
                                objectItem = _primaryPhaseAObjectItem;
                                break;
                            case DoublePhase.PhaseB:
                                objectItem = _primaryPhaseBObjectItem;
                                break;
                        }
                    }
                    break;
                case ControlLoop.Secondary:
                    {
                        switch (phase)
                        {
                            case DoublePhase.PhaseA:
                                objectItem = _secondaryPhaseAObjectItem;
                                break;
                            case DoublePhase.PhaseB:
                                objectItem = _secondaryPhaseBObjectItem;
                                break;
                        }
                    }
                    break;
            }
            return objectItem;
        }
        #endregion
    }
}
