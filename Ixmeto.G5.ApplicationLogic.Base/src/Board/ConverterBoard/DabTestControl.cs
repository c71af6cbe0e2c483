using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.Utilities.Generics;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Class for control of system dav test control module, used on electro statical board, converter master/slave board
    /// </summary>
    public sealed class DabTestControl : ModuleTestControl, IDabTestControl
    {
        #region Private Members
        private IDeviceObjectItem _stateObjectItem;
        private IDeviceObjectItem _primaryControlLoopObjectItem;
        private IDeviceObjectItem _secondaryControlLoopObjectItem;
        private IDeviceObjectItem _dcLoadSimulationObjectItem;
        #endregion

        #region CTor
        /// <summary>
        /// Dav test constructior
        /// </summary>
        /// <param name="valueItemFactory">value item factory</param>
        /// <param name="valueItemHelper">value item helper</param>
        /// <param name="topConIo">top con io object</param>
        /// <param name="board">board of module</param>
        public DabTestControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            // The constructor resolves the DabTestControl group immediately. A failed lookup
            // leaves all four items null and does not throw.
            InitObjectItems();
        }
        #endregion

        #region IDabTestControl Members
        /// <summary>
        /// Gets the current simulation value
        /// </summary>
        /// <param name="controlLoop">calsed value of control object</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>current simulation value</returns>
        public float GetCurrentSimulationValue(ControlLoop controlLoop, byte callerId)
        {
            // The current simulation value uses the per-loop items _primaryControlLoopObjectItem
            // and _secondaryControlLoopObjectItem.
            IDeviceObjectItem objectItem = GetCurrentSimulationObjectItem(controlLoop);

            float value = 0;
            // Simulation values are read as float, unlike the ushort items of the manual control.
            ReadValue(objectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets the current simulation value
        /// </summary>
        /// <param name="controlLoop">calsed value of control object</param>
        /// <param name="value">current simulation value</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public bool SetCurrentSimulationValue(ControlLoop controlLoop, float value, byte callerId)
        {
            IDeviceObjectItem objectItem = GetCurrentSimulationObjectItem(controlLoop);
            // The result is always true, whatever happened during WriteValue.
            WriteValue(objectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Gets the load simulation value
        /// </summary>
        /// <param name="callerId">caller identification</param>
        /// <returns>load simulation value</returns>
        public float GetLoadSimulationValue(byte callerId)
        {
            float value = 0;
            ReadValue(_dcLoadSimulationObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        /// Sets the load simulation value
        /// </summary>
        /// <param name="value">load simulation value</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public bool SetLoadSimulationValue(float value, byte callerId)
        {
            // The result is always true, whatever happened during WriteValue.
            WriteValue(_dcLoadSimulationObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Gets dav module test state (on/off)
        /// </summary>
        /// <param name="callerId">caller identification</param>
        /// <returns>dav module test state</returns>
        public DabTestState GetState(byte callerId)
        {
            ushort value = 0;
            ReadValue(_stateObjectItem, ref value, callerId);
            // The raw ushort is converted through EnumParser with DabTestState.Off passed as the
            // fallback value.
            return EnumParser.ParseEnum(value, DabTestState.Off);
        }
        #endregion

        #region IDabTestControlMonitoring Members
        /// <summary>
        /// Gets the load simulation value value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>load simulation value value item</returns>
        public ValueItem GetLoadSimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dcLoadSimulationObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the current simulation value value item
        /// </summary>
        /// <param name="controlLoop">calsed value of control object</param>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>current simulation value value item</returns>
        public ValueItem GetCurrentSimulationValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            IDeviceObjectItem objectItem = GetCurrentSimulationObjectItem(controlLoop);
            return GetValueItem(objectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets dav module test state (on/off) value item
        /// </summary>
        /// <param name="updateFrequency">value item update frequency</param>
        /// <param name="callerId">caller identification</param>
        /// <returns>dav module test state value item</returns>
        public ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Initializes the list of device object items
        /// </summary>
        /// <returns>true if operation is successfull, otherwise false</returns>
        public override bool InitObjectItems()
        {
            // The parameterless overload fixes the function group to DabTestControl.
            return InitObjectItems(EFunctionsGroups.DabTestControl);
        }

        /// <summary>
        /// Resets the list of device object items
        /// </summary>
        public override void ResetObjectItems()
        {
            base.ResetObjectItems();

            _stateObjectItem = null;
            _primaryControlLoopObjectItem = null;
            _secondaryControlLoopObjectItem = null;
            _dcLoadSimulationObjectItem = null;
        }

        /// <summary>
        /// Initializes the given list of device object items
        /// </summary>
        /// <param name="functionsGroup">object item function group</param>
        /// <returns>true if operation is successfull, otherwise false</returns>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // If base init fails, this class's four fields are left as they were.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            global::System.Exception exception = null;
            try
            {
                _stateObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functionsGroup, EFunctionObject.DabTestControlState);
                _primaryControlLoopObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functionsGroup, EFunctionObject.DabTestControlPrimaryLoopSimulation);
                _secondaryControlLoopObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functionsGroup, EFunctionObject.DabTestControlSecondaryLoopSimulation);
                _dcLoadSimulationObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functionsGroup, EFunctionObject.DabTestControlDcLoadSimulation);
            }
            catch (global::System.ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            // Any lookup failure clears every item, including ones already assigned in this pass.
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
        /// Only Primary and Secondary are mapped. Any other ControlLoop value gives null.
        /// </summary>
        private IDeviceObjectItem GetCurrentSimulationObjectItem(ControlLoop controlLoop)
        {
            IDeviceObjectItem objectItem = null;
            switch (controlLoop)
            {
                case ControlLoop.Primary:
                    objectItem = _primaryControlLoopObjectItem;
                    break;
                case ControlLoop.Secondary:
                    objectItem = _secondaryControlLoopObjectItem;
                    break;
            }
            return objectItem;
        }
        #endregion
    }
}
