namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    using global::System;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    ///     The module manual control board base class
    /// </summary>
    public abstract class ModuleManualControl : DataMonitoring, IModuleManualControl, IModuleManualControlMonitoring
    {
        #region Fields

        /// <summary>
        /// Null until InitObjectItems(functionsGroup) succeeds, and null again after
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _manualControlObjectItem;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ModuleManualControl" /> class.
        /// </summary>
        /// <param name="valueItemFactory">The object item value factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The board topcom interface..</param>
        /// <param name="board">Connects the board to the Layer above.</param>
        public ModuleManualControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Enable the manual control module.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        public bool EnableManualControl(byte callerId)
        {
            // Both public switches share the private overload, so the on/off encoding lives in one
            // place.
            return EnableManualControl(true, callerId);
        }

        /// <summary>
        ///     Disable the manual control module.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        public bool DisableManualControl(byte callerId)
        {
            return EnableManualControl(false, callerId);
        }

        /// <summary>
        ///     Check if manual control module is enabled.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     <c>true</c> if manual control module is enabled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsManualControlEnabled(byte callerId)
        {
            // Only a raw value of exactly 1 counts as enabled. Any other value, including other
            // non-zero values, reads as disabled.
            ushort enabled = 0;
            ReadValue(_manualControlObjectItem, ref enabled, callerId);
            return enabled == 1;
        }

        /// <summary>
        ///     Get the manual control status value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns> The board manual control start object</returns>
        public ValueItem GetManualControlValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_manualControlObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Resets all <see cref="IDeviceObjectItem"/>s used by the board.
        /// </summary>
        public override void ResetObjectItems()
        {
            // After this reset, InitObjectItems must run again before the item is read or written.
            _manualControlObjectItem = null;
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
        /// <returns>
        ///     Returns true on success; false otherwise
        /// </returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // The repository is reached through its shared Instance.
            var objectItemRepository = DeviceObjectItemRepository.Instance;

            Exception exception = null;
            try
            {
                // This is the only item this class uses. If the lookup throws, the field is reset
                // to null and the method returns false.
                _manualControlObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.ManualControlOn);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            // Only ArgumentException and ValueItemException are turned into false. Any other
            // exception reaches the caller.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Enable Manual Control.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     Returns true on success; false otherwise.
        /// </returns>
        private bool EnableManualControl(bool enable, byte callerId)
        {
            // Manual control is encoded as a ushort flag: 1 for on, 0 for off. This matches the
            // check in IsManualControlEnabled.
            ushort value = (ushort)(enable ? 1 : 0);
            WriteValue(_manualControlObjectItem, value, callerId);
            return true;
        }

        #endregion
    }
}
