namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    using global::System;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    ///     The module control board base class
    /// </summary>
    public abstract class ModuleControl : DataMonitoring, IModuleControl, IModuleControlMonitoring
    {
        #region Fields

        /// <summary>
        /// These three fields are null until InitObjectItems(functionsGroup) succeeds, and null
        /// again after ResetObjectItems. Every getter and setter passes them straight to the base
        /// helpers.
        /// </summary>
        private IDeviceObjectItem _controlMaximumObjectItem;

        private IDeviceObjectItem _controlMinimumObjectItem;

        private IDeviceObjectItem _controlReferenceObjectItem;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ModuleControl" /> class.
        /// </summary>
        /// <param name="valueItemFactory">The object item value factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The board topcom interface.</param>
        /// <param name="board">Connects the board to the Layer above.</param>
        protected ModuleControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Get the control maximum.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     The maximum control value.
        /// </returns>
        public float GetControlMaximum(byte callerId)
        {
            // The return value is whatever ReadValue leaves in this ref local. It stays 0.0f if
            // ReadValue does not assign it.
            var value = 0.0f;
            ReadValue(_controlMaximumObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        ///     Set the control maximum.
        /// </summary>
        /// <param name="value">The maximum value contains the value to be set.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>Returns true for success; otherwise false.</returns>
        public bool SetControlMaximum(float value, byte callerId)
        {
            // Returns true whenever WriteValue returns normally. This method does not inspect
            // anything WriteValue reports.
            WriteValue(_controlMaximumObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        ///     Get the control minimum.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>
        ///     The control minimum.
        /// </returns>
        public float GetControlMinimum(byte callerId)
        {
            var value = 0.0f;
            ReadValue(_controlMinimumObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        ///     Set the control minimum.
        /// </summary>
        /// <param name="value">The value that should be set in the control minimum object item.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>Returns true for success; otherwise false.</returns>
        public bool SetControlMinimum(float value, byte callerId)
        {
            // Same contract as SetControlMaximum: true whenever WriteValue returns normally.
            WriteValue(_controlMinimumObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        ///     Get the control reference.
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <returns>The control reference.</returns>
        public float GetControlReference(byte callerId)
        {
            var value = 0.0f;
            ReadValue(_controlReferenceObjectItem, ref value, callerId);
            return value;
        }

        /// <summary>
        ///     Set the control reference.
        /// </summary>
        /// <param name="value">The value that should be set in the control reference object item.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>Returns true for success; otherwise false</returns>
        public bool SetControlReference(float value, byte callerId)
        {
            // Same contract as SetControlMaximum: true whenever WriteValue returns normally.
            WriteValue(_controlReferenceObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        ///     Get the control maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The control maximum object item.</returns>
        public ValueItem GetControlMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // callerId defaults to 0 for monitoring callers that do not identify themselves.
            return GetValueItem(_controlMaximumObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the control minimum value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>
        ///     The control minimum object item.
        /// </returns>
        public ValueItem GetControlMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_controlMinimumObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        ///     Get the control reference value item.
        /// </summary>
        /// <param name="updateFrequency">The object item monitoring update time.</param>
        /// <param name="callerId">The callers identifier.</param>
        /// <returns>The control reference object item.</returns>
        public ValueItem GetControlReferenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_controlReferenceObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Resets all <see cref="IDeviceObjectItem"/>s used by the board.
        /// </summary>
        public override void ResetObjectItems()
        {
            // This only drops the references. InitObjectItems must run again before the read,
            // write and value-item methods are used.
            _controlMaximumObjectItem = null;
            _controlMinimumObjectItem = null;
            _controlReferenceObjectItem = null;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Initializes the object items.
        /// </summary>
        /// <returns>Returns true on success; false otherwise</returns>
        public abstract override bool InitObjectItems();

        /// <summary>
        ///     Initializes the object items.
        /// </summary>
        /// <param name="functionsGroup">The object function group.</param>
        /// <returns>Returns true on success; false otherwise</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // DeviceObjectItemRepository is reached through its shared Instance, not injected
            // through the constructor.
            var objectItemRepository = DeviceObjectItemRepository.Instance;

            // Both caught exception types land in one variable, so a single failure path handles
            // either.
            Exception exception = null;
            try
            {
                // The lookups run in order: maximum, minimum, reference. If a later one throws,
                // the earlier fields already hold items.
                _controlMaximumObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.ControlMaximum);
                _controlMinimumObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.ControlMinimum);

                _controlReferenceObjectItem =
                    objectItemRepository.GetDeviceObjectItem(
                        DeviceType,
                        functionsGroup,
                        EFunctionObject.ControlReference);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            // Any failure clears all three fields, so the board is either fully initialised or not
            // at all. Exception types other than these two are not caught and reach the caller.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }
        #endregion
    }
}
