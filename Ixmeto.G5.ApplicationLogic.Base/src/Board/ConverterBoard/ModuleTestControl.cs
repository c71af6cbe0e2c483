namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    using global::System;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    ///     The module test control ioo base class
    /// </summary>
    public abstract class ModuleTestControl : DataMonitoring, IModuleTestControl, IModuleTestControlMonitoring
    {
        #region Fields

        /// <summary>
        /// Both fields are null until InitObjectItems(functionsGroup) succeeds, and null again
        /// after ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _moduleControlObjectItem;

        private IDeviceObjectItem _simulationObjectItem;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ModuleTestControl" /> class.
        /// </summary>
        /// <param name="valueItemFactory">The object item value factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The board topcom interface.</param>
        /// <param name="board">Connects the board to the Layer above.</param>
        public ModuleTestControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Enable the module test control.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        public bool EnableModuleControl(byte callerId)
        {
            // Enable and Disable both route through one private overload, so the flag encoding is
            // defined once.
            return EnableModuleControl(true, callerId);
        }

        /// <summary>
        ///     Disable the module test control.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        public bool DisableModuleControl(byte callerId)
        {
            return EnableModuleControl(false, callerId);
        }

        /// <summary>
        ///     Check if module test control is enabled.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     <c>true</c> if module test control is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsModuleControlEnabled(byte callerId)
        {
            // Only exactly 1 counts as enabled. Any other raw value reads as false.
            ushort enabled = 0;
            ReadValue(_moduleControlObjectItem, ref enabled, callerId);
            return enabled == 1;
        }

        /// <summary>
        ///     Enable the test control simulation.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        public bool EnableSimulation(byte callerId)
        {
            return EnableSimulation(true, callerId);
        }

        /// <summary>
        ///     Disable the test control simulation.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        public bool DisableSimulation(byte callerId)
        {
            return EnableSimulation(false, callerId);
        }

        /// <summary>
        ///     Check if test control simulation is enabled.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     <c>true</c> if test control simulation is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSimulationEnabled(byte callerId)
        {
            // Only exactly 1 counts as enabled. Any other raw value reads as false.
            ushort enabled = 0;
            ReadValue(_simulationObjectItem, ref enabled, callerId);
            return enabled == 1;
        }

        /// <summary>
        ///     Get the module test control value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The module test control value item.</returns>
        public ValueItem GetModuleControlValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_moduleControlObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the test control simulation value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The test control simulation value item.</returns>
        public ValueItem GetSimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_simulationObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Resets all <see cref="IDeviceObjectItem"/>s used by the board.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Both items are cleared together. Initialisation must run again before either switch
            // is used.
            _moduleControlObjectItem = null;
            _simulationObjectItem = null;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Initializes the object items.
        /// </summary>
        /// <returns>
        ///     Returns true on success; false otherwise
        /// </returns>
        public abstract override bool InitObjectItems();

        /// <summary>
        ///     Initializes the object items.
        /// </summary>
        /// <param name="functionsGroup">The object function group.</param>
        /// <returns>Returns true on success; false otherwise</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            var objectItemRepository = DeviceObjectItemRepository.Instance;

            Exception exception = null;
            try
            {
                // Module control is looked up before simulation. If the simulation lookup throws,
                // ResetObjectItems below also clears the module control item, so neither is left
                // half set.
                _moduleControlObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.ModuleControlOn);
                _simulationObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.SimulationOn);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            // Other exception types are not caught and propagate to the caller.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Enable module test control.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        private bool EnableModuleControl(bool enable, byte callerId)
        {
            // Encoded as a ushort flag: 1 for on, 0 for off, matching IsModuleControlEnabled.
            var result = (ushort)(enable ? 1 : 0);
            WriteValue(_moduleControlObjectItem, result, callerId);
            return true;
        }

        /// <summary>
        ///     Enable Simulation.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        private bool EnableSimulation(bool enable, byte callerId)
        {
            // Encoded as a ushort flag: 1 for on, 0 for off, matching IsSimulationEnabled.
            var result = (ushort)(enable ? 1 : 0);
            WriteValue(_simulationObjectItem, result, callerId);
            return true;
        }
        #endregion
    }
}
