/*
 * Gives manual read and write access to the PFC module's manual control mode and to the duty cycle
 * and switch values of each phase. Seven device object items are looked up in the
 * DeviceObjectItemRepository for the ManualControlPfc function group, but only after the base
 * lookup succeeds. Each accessor maps a TriplePhase to its item and hands that item to the
 * inherited ReadValue, WriteValue or GetValueItem. If any lookup fails, ResetObjectItems clears
 * every item, the base ones included, until InitObjectItems succeeds again.
 */
using System;

using Ixmeto.Common.ObjectDirectory;

using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

using ValueItems = Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard {

    /// <summary>
    /// <see cref="PfcManualControl"/> issues manual commands and inspection to the PFC module of G5.
    /// In addition, G5 status and error information can be obtained.
    /// </summary>
    public sealed class PfcManualControl : ModuleManualControl, IPfcManualControl {

        #region members

        /// <summary>
        /// Filled by InitObjectItems(EFunctionsGroups) and set back to null by ResetObjectItems.
        /// GetDutyCycleObjectItem chooses among the three duty cycle items and GetPhaseObjectItem
        /// among the three switch items.
        /// </summary>
        private IDeviceObjectItem _manualControlModeObjectItem;
        private IDeviceObjectItem _phase1DutyCycleModeObjectItem;
        private IDeviceObjectItem _phase2DutyCycleModeObjectItem;
        private IDeviceObjectItem _phase3DutyCycleModeObjectItem;
        private IDeviceObjectItem _phase1ObjectItem;
        private IDeviceObjectItem _phase2ObjectItem;
        private IDeviceObjectItem _phase3ObjectItem;
        #endregion //members

        #region constructors
        /// <summary>
        /// The virtual call resolves to the override below, which runs the base lookup before this
        /// class's lookup. Its bool result is ignored, so a failed lookup still yields a built
        /// object whose items are null.
        /// </summary>
        public PfcManualControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, 
            ITopConIo topConIo, IBoard board) 
            : base(valueItemFactory, valueItemHelper, topConIo, board) {
            //Doing like this through calling virtual method from constructor is done intentionally,
            //but only here because all members are private able which is save
            InitObjectItems();
        }
        #endregion //constructors

        #region IPfcManualControlMonitoring

        /// <summary>
        /// Reads the raw mode into a ushort that starts at 0 and casts it only when it fits in the
        /// low four bits. Example: raw 5 gives 5 &amp; 0xF = 5, so mode 5 is returned; raw 0x12
        /// gives 0x2, which differs, so AllOff is returned.
        /// </summary>
        public PfcManualControlMode GetManualControlMode(byte callerId) {
            ushort manualControlModeRaw = 0;
            ReadValue(_manualControlModeObjectItem, ref manualControlModeRaw, callerId);
            // To be on the safe side, since this object is defined as USHORT,
            // and the value should only have a defined range of 0-15 (because only 4 bits are used for this).
            if ((manualControlModeRaw & 0xF) != manualControlModeRaw)
                return PfcManualControlMode.AllOff; // shouldn't happen but who knows...
            return (PfcManualControlMode)manualControlModeRaw;
        }
        /// <summary>
        /// Writes the enum's numeric value as a ushort with no range check. Returns true
        /// unconditionally once WriteValue returns.
        /// </summary>
        public bool SetManualControlMode(PfcManualControlMode manualControlMode, byte callerId) {
            WriteValue(_manualControlModeObjectItem, (ushort)manualControlMode, callerId);
            return true;
        }
        /// <summary>
        /// The phase selects one of three duty cycle items. A phase outside L1 to L3 yields
        /// a null item, which is passed on to ReadValue.
        /// </summary>
        public ushort GetDutyCycle(TriplePhase phase, byte callerId) {
            IDeviceObjectItem dutyCycleObjectItem = GetDutyCycleObjectItem(phase);

            ushort dutyCycle = 0;
            ReadValue(dutyCycleObjectItem, ref dutyCycle, callerId);
            return dutyCycle;
        }
        /// <summary>
        /// As in GetDutyCycle, a phase other than L1 to L3 hands a null item to WriteValue. The
        /// method returns true unconditionally.
        /// </summary>
        public bool SetDutyCycle(TriplePhase phase, ushort value, byte callerId) {
            IDeviceObjectItem dutyCycleObjectItem = GetDutyCycleObjectItem(phase);

            WriteValue(dutyCycleObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Reads the Phase1Switches to Phase3Switches item of the given phase into a ushort that
        /// starts at 0. A phase other than L1 to L3 passes a null item on to ReadValue.
        /// </summary>
        public ushort GetPhase(TriplePhase phase, byte callerId) {
            IDeviceObjectItem phaseObjectItem = GetPhaseObjectItem(phase);

            ushort phaseValue = 0;
            ReadValue(phaseObjectItem, ref phaseValue, callerId);
            return phaseValue;
        }
        public bool SetPhase(TriplePhase phase, ushort value, byte callerId) {
            IDeviceObjectItem phaseObjectItem = GetPhaseObjectItem(phase);

            WriteValue(phaseObjectItem, value, callerId);
            return true;
        }
        #endregion //IPfcManualControlMonitoring

        #region IPfcManualControlMonitoringValueItems
        /// <summary>
        /// The returned value item tracks the raw mode item at the given frequency, without the
        /// four-bit check that GetManualControlMode applies.
        /// </summary>
        public ValueItems.ValueItem GetManualControlModeValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_manualControlModeObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetDutyCycleValueItem(TriplePhase phase, ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            IDeviceObjectItem dutyCycleObjectItem = GetDutyCycleObjectItem(phase);

            return GetValueItem(dutyCycleObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetPhaseValueItem(TriplePhase phase, ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            IDeviceObjectItem phaseObjectItem = GetPhaseObjectItem(phase);

            return GetValueItem(phaseObjectItem, updateFrequency, callerId);
        }
        #endregion //IPfcManualControlMonitoringValueItems

        #region object item handling

        /// <summary>
        /// Fixes the function group to ManualControlPfc. It is called from the constructor and can
        /// look the items up again after ResetObjectItems.
        /// </summary>
        public override bool InitObjectItems() {
            return InitObjectItems(EFunctionsGroups.ManualControlPfc);
        }
        /// <summary>
        /// Clears the base items first and then all seven of this class's items. The failed-lookup
        /// path also calls it, so a partial set of items never remains.
        /// </summary>
        public override void ResetObjectItems() {
            base.ResetObjectItems();

            _manualControlModeObjectItem = null;
            _phase1DutyCycleModeObjectItem = null;
            _phase2DutyCycleModeObjectItem = null;
            _phase3DutyCycleModeObjectItem = null;
            _phase1ObjectItem = null;
            _phase2ObjectItem = null;
            _phase3ObjectItem = null;
        }

        #endregion //object item handling

        #region private methods

        /// <summary>
        /// Returns false without touching these fields if the base lookup fails. Only
        /// ArgumentException and ValueItemException are caught; any other exception propagates and
        /// keeps the items assigned up to that point.
        /// </summary>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup) {
            if (!base.InitObjectItems(functionsGroup))
                return false;

            DeviceObjectItemRepository doRepository = DeviceObjectItemRepository.Instance;

            Exception exceptionFromInitialization = null;
            try {
                // Initialize object items
                _manualControlModeObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlMode);
                _phase1DutyCycleModeObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase1DutyCycle);
                _phase2DutyCycleModeObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase2DutyCycle);
                _phase3DutyCycleModeObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase3DutyCycle);
                _phase1ObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase1Switches);
                _phase2ObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase2Switches);
                _phase3ObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase3Switches);
            }
            catch (ArgumentException ex) {
                exceptionFromInitialization = ex;
            }
            catch (ValueItems.ValueItemException ex) {
                exceptionFromInitialization = ex;
            }
            // Example: if the Phase2Switches lookup throws, the five items before it are already
            // set, and ResetObjectItems clears them together with the base items before false is
            // returned.
            if (exceptionFromInitialization != null) {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps L1, L2 and L3 to the matching duty cycle item. Any other TriplePhase value falls
        /// through the switch and yields null.
        /// </summary>
        private IDeviceObjectItem GetDutyCycleObjectItem(TriplePhase phase) {
            IDeviceObjectItem dutyCycleObjectItem = null;

            switch (phase) {
                case TriplePhase.L1: dutyCycleObjectItem = _phase1DutyCycleModeObjectItem; break;
                case TriplePhase.L2: dutyCycleObjectItem = _phase2DutyCycleModeObjectItem; break;
                case TriplePhase.L3: dutyCycleObjectItem = _phase3DutyCycleModeObjectItem; break;
            }
            return dutyCycleObjectItem;
        }
        /// <summary>
        /// Same mapping as GetDutyCycleObjectItem, but it returns the switch items. Unmatched
        /// phases yield null.
        /// </summary>
        private IDeviceObjectItem GetPhaseObjectItem(TriplePhase phase) {
            IDeviceObjectItem phaseObjectItem = null;

            switch (phase) {
                case TriplePhase.L1: phaseObjectItem = _phase1ObjectItem; break;
                case TriplePhase.L2: phaseObjectItem = _phase2ObjectItem; break;
                case TriplePhase.L3: phaseObjectItem = _phase3ObjectItem; break;
            }
            return phaseObjectItem;
        }
        #endregion //private methods
    }
}
