/*
 * Gives access to the simulated inputs of the PFC module in test control and reads its test state.
 * The simulated inputs are voltage and current per phase, frequency and DC bus voltage. Nine
 * device object items are looked up in the DeviceObjectItemRepository for the TestControlPfc
 * function group once the base lookup succeeds. Per-phase accessors choose an item through
 * GetVoltageSimulationObjectItem or GetCurrentSimulationObjectItem and pass it to the inherited
 * ReadValue, WriteValue or GetValueItem. A failed lookup clears all items, base ones included,
 * through ResetObjectItems.
 */
using System;

using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;

using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

using ValueItems = Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard {

    /// <summary>
    /// <see cref="PfcTestControl"/> is the interface for test control of the PFC module of G5.
    /// In addition, G5 status and error information can be obtained.
    /// </summary>
    public sealed class PfcTestControl : ModuleTestControl, IPfcTestControl {

        #region members

        /// <summary>
        /// Phase1VsimulationValue to Phase3VsimulationValue items, chosen per phase by
        /// GetVoltageSimulationObjectItem.
        /// </summary>
        private IDeviceObjectItem _phase1VoltageSimulationObjectItem;
        private IDeviceObjectItem _phase2VoltageSimulationObjectItem;
        private IDeviceObjectItem _phase3VoltageSimulationObjectItem;
        /// <summary>
        /// Phase1IsimulationValue to Phase3IsimulationValue items, chosen per phase by
        /// GetCurrentSimulationObjectItem.
        /// </summary>
        private IDeviceObjectItem _phase1CurrentSimulationObjectItem;
        private IDeviceObjectItem _phase2CurrentSimulationObjectItem;
        private IDeviceObjectItem _phase3CurrentSimulationObjectItem;
        /// <summary>
        /// Items not tied to a phase; their accessors use them directly.
        /// </summary>
        private IDeviceObjectItem _frequencySimulationObjectItem;
        private IDeviceObjectItem _dcBusVoltageSimulationObjectItem;
        /// <summary>
        /// GetState reads this item as a ushort and turns it into a PfcTestState. This class has no
        /// setter for it.
        /// </summary>
        private IDeviceObjectItem _stateObjectItem;
        #endregion //members

        #region constructors
        /// <summary>
        /// The virtual call runs the override below, which does the base lookup first. Its bool
        /// result is ignored, so a failed lookup leaves the object with null items.
        /// </summary>
        public PfcTestControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board) {
            //Doing like this through calling virtual method from constructor is done intentionally,
            //but only here because all members are private able which is save
            InitObjectItems();
        }
        #endregion //constructors

        #region IPfcTestControlMonitoring
        /// <summary>
        /// Reads into a float that starts at 0.0f and returns whatever ReadValue left in it.
        /// </summary>
        public float GetDcBusVoltageSimulationValue(byte callerId) {
            float dcBusVoltageSimulation = 0.0f;
            ReadValue(_dcBusVoltageSimulationObjectItem, ref dcBusVoltageSimulation, callerId);
            return dcBusVoltageSimulation;
        }
        /// <summary>
        /// Passes the value on without a range check. Returns true unconditionally once WriteValue
        /// returns.
        /// </summary>
        public bool SetDcBusVoltageSimulationValue(float value, byte callerId) {
            WriteValue(_dcBusVoltageSimulationObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Chooses the voltage simulation item for the phase. A phase other than L1 to L3 gives a
        /// null item, which is handed to ReadValue.
        /// </summary>
        public float GetVoltageSimulationValue(TriplePhase phase, byte callerId) {
            IDeviceObjectItem voltageSimulationObjectItem = GetVoltageSimulationObjectItem(phase);

            float voltageSimulation = 0.0f;
            ReadValue(voltageSimulationObjectItem, ref voltageSimulation, callerId);
            return voltageSimulation;
        }
        /// <summary>
        /// The same phase mapping as the getter applies. The method returns true unconditionally
        /// once WriteValue returns.
        /// </summary>
        public bool SetVoltageSimulationValue(TriplePhase phase, float value, byte callerId) {
            IDeviceObjectItem voltageSimulationObjectItem = GetVoltageSimulationObjectItem(phase);

            WriteValue(voltageSimulationObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Chooses the current simulation item for the phase. A phase other than L1 to L3 gives a
        /// null item, which is passed on.
        /// </summary>
        public float GetCurrentSimulationValue(TriplePhase phase, byte callerId) {
            IDeviceObjectItem currentSimulationObjectItem = GetCurrentSimulationObjectItem(phase);

            float currentSimulation = 0.0f;
            ReadValue(currentSimulationObjectItem, ref currentSimulation, callerId);
            return currentSimulation;
        }
        /// <summary>
        /// Returns true unconditionally once WriteValue returns, whatever the phase.
        /// </summary>
        public bool SetCurrentSimulationValue(TriplePhase phase, float value, byte callerId) {
            IDeviceObjectItem currentSimulationObjectItem = GetCurrentSimulationObjectItem(phase);

            WriteValue(currentSimulationObjectItem, value, callerId);
            return true;
        }
        public float GetFrequencySimulationValue(byte callerId) {
            float frequencySimulation = 0.0f;
            ReadValue(_frequencySimulationObjectItem, ref frequencySimulation, callerId);
            return frequencySimulation;
        }
        public bool SetFrequencySimulationValue(float value, byte callerId) {
            WriteValue(_frequencySimulationObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Reads the raw state into a ushort that starts at 0 and converts it with
        /// EnumParser.ParseEnum, passing PfcTestState.Off as the default argument.
        /// </summary>
        public PfcTestState GetState(byte callerId) {
            ushort testState = 0;
            ReadValue(_stateObjectItem, ref testState, callerId);

            return EnumParser.ParseEnum<PfcTestState>(testState, PfcTestState.Off);
        }
        #endregion //IPfcTestControlMonitoring

        #region IPfcTestControlMonitoringValueItems
        /// <summary>
        /// The value item accessors use the same fields as the read and write methods, so they also
        /// get null items after a reset or a failed lookup.
        /// </summary>
        public ValueItems.ValueItem GetDcBusVoltageSimulationValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_dcBusVoltageSimulationObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetVoltageSimulationValueItem(TriplePhase phase, ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            IDeviceObjectItem voltageSimulationObjectItem = GetVoltageSimulationObjectItem(phase);

            return GetValueItem(voltageSimulationObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetCurrentSimulationValueItem(TriplePhase phase, ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            IDeviceObjectItem currentSimulationObjectItem = GetCurrentSimulationObjectItem(phase);

            return GetValueItem(currentSimulationObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetFrequencySimulationValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_frequencySimulationObjectItem, updateFrequency, callerId);
        }
        public ValueItems.ValueItem GetStateValueItem(ValueItems.IoItemUpdateFrequencyT updateFrequency, byte callerId = 0) {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }
        #endregion //IPfcTestControlMonitoringValueItems

        #region object item handling

        /// <summary>
        /// Fixes the function group to TestControlPfc for both the constructor call and any later
        /// re-initialization.
        /// </summary>
        public override bool InitObjectItems() {
            return InitObjectItems(EFunctionsGroups.TestControlPfc);
        }
        /// <summary>
        /// Clears the base items first, then all nine of this class's items. The failed-lookup path
        /// depends on this to leave no partial set behind.
        /// </summary>
        public override void ResetObjectItems() {
            base.ResetObjectItems();

            _phase1CurrentSimulationObjectItem = null;
            _phase2CurrentSimulationObjectItem = null;
            _phase3CurrentSimulationObjectItem = null;
            _frequencySimulationObjectItem = null;
            _dcBusVoltageSimulationObjectItem = null;
            _stateObjectItem = null;
            _phase1VoltageSimulationObjectItem = null;
            _phase2VoltageSimulationObjectItem = null;
            _phase3VoltageSimulationObjectItem = null;
        }

        #endregion //object item handling

        #region private methods

        /// <summary>
        /// Returns false without assigning these fields if the base lookup fails. Only
        /// ArgumentException and ValueItemException are caught; any other exception propagates with
        /// the items assigned so far kept.
        /// </summary>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup) {
            if (!base.InitObjectItems(functionsGroup))
                return false;

            DeviceObjectItemRepository doRepository = DeviceObjectItemRepository.Instance;

            Exception exceptionFromInitialization = null;
            try {
                // Initialize object items
                _phase1CurrentSimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase1IsimulationValue);
                _phase2CurrentSimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase2IsimulationValue);
                _phase3CurrentSimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase3IsimulationValue);
                _frequencySimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FrequencySimulationValue);
                _dcBusVoltageSimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DcBusVoltageSimulationValue);
                _stateObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.State);
                _phase1VoltageSimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase1VsimulationValue);
                _phase2VoltageSimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase2VsimulationValue);
                _phase3VoltageSimulationObjectItem = doRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Phase3VsimulationValue);
            }
            catch (ArgumentException ex) {
                exceptionFromInitialization = ex;
            }
            catch (ValueItems.ValueItemException ex) {
                exceptionFromInitialization = ex;
            }
            // Example: if the State lookup throws, the five current, frequency and DC bus items
            // are already set, and ResetObjectItems clears them and the base items before false is
            // returned.
            if (exceptionFromInitialization != null) {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps L1, L2 and L3 to the voltage simulation items. Any other value falls through the
        /// switch and yields null.
        /// </summary>
        private IDeviceObjectItem GetVoltageSimulationObjectItem(TriplePhase phase) {
            IDeviceObjectItem voltageSimulationObjectItem = null;

            switch (phase) {
                case TriplePhase.L1: voltageSimulationObjectItem = _phase1VoltageSimulationObjectItem; break;
                case TriplePhase.L2: voltageSimulationObjectItem = _phase2VoltageSimulationObjectItem; break;
                case TriplePhase.L3: voltageSimulationObjectItem = _phase3VoltageSimulationObjectItem; break;
            }
            return voltageSimulationObjectItem;
        }
        /// <summary>
        /// Same mapping for the current simulation items; unmatched phases yield null.
        /// </summary>
        private IDeviceObjectItem GetCurrentSimulationObjectItem(TriplePhase phase) {
            IDeviceObjectItem currentSimulationObjectItem = null;

            switch (phase) {
                case TriplePhase.L1: currentSimulationObjectItem = _phase1CurrentSimulationObjectItem; break;
                case TriplePhase.L2: currentSimulationObjectItem = _phase2CurrentSimulationObjectItem; break;
                case TriplePhase.L3: currentSimulationObjectItem = _phase3CurrentSimulationObjectItem; break;
            }
            return currentSimulationObjectItem;
        }
        #endregion //private methods
    }
}
