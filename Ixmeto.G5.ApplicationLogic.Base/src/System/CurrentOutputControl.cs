using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    #region Class CurrentOutputControl

    /// <summary>
    /// Class CurrentOutputControl for Gen5 control.
    /// </summary>
    public sealed class CurrentOutputControl : DataMonitoring, ICurrentOutputControl, ICurrentOutputControlMonitoring
    {
        #region Private fields

        /// <summary>
        /// Object item of control parameter kp
        /// </summary>
        private IDeviceObjectItem _controlParameterKpObjectItem;

        /// <summary>
        /// Object item of control parameter tn
        /// </summary>
        private IDeviceObjectItem _controlParameterTnObjectItem;

        /// <summary>
        /// Object item of current anti windup set
        /// </summary>
        private IDeviceObjectItem _currentAntiWindupSetObjectItem;

        /// <summary>
        /// Object item of current anti windup minimum or maximum
        /// </summary>
        private IDeviceObjectItem _currentAntiWindupMinMaxObjectItem;

        /// <summary>
        /// Object item of current overshoot maximum level
        /// </summary>
        private IDeviceObjectItem _currentOvershootMaximumLevelObjectItem;

        /// <summary>
        /// Object item of current overshoot max time
        /// </summary>
        private IDeviceObjectItem _currentOvershootMaximumTimeObjectItem;

        /// <summary>
        /// Object item of current overshoot factory maximum level
        /// </summary>
        private IDeviceObjectItem _currentOvershootFactoryMaximumLevelObjectItem;

        /// <summary>
        /// Object item of current overshoot factory maximum time
        /// </summary>
        private IDeviceObjectItem _currentOvershootFactoryMaximumTimeObjectItem;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Private constructor.
        /// </summary>
        /// <param name="valueItemFactory">Valueitem factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">TopCon5Io of device.</param>
        /// <param name="deviceType">Device type.</param>
        /// <param name="deviceId">Device ID.</param>
        /// <param name="boardId">Board ID.</param>
        private CurrentOutputControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Object items are looked up once here; if lookup fails every field stays null and
            // later reads and writes go to the base class with a null item.
            InitObjectItems();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueItemFactory">Valueitem factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">TopConIo of device.</param>
        /// <param name="system">Parent system.</param>
        public CurrentOutputControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        { }
        #endregion

        #region ICurrentOutputControl implementation

        /// <summary>
        /// Get current controller parameter
        /// </summary>
        /// <param name="parameter">Const parameter.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current control parameter.</returns>
        public float GetControlParameter(ControllerParameter parameter, byte callerId)
        {
            // Only Tn and Kp map to an object item; any other enum value yields null, which is
            // passed on to ReadValue unchecked.
            var objectItem = GetControlParameterObjectItem(parameter);

            // The initial zero is what the caller gets if ReadValue leaves the value
            // untouched.
            float value = 0;
            ReadValue(objectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Set current controller parameter
        /// </summary>
        /// <param name="parameter">Const parameter.</param>
        /// <param name="value">value of controller parameter.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is setting sucessful.</returns>
        public bool SetControlParameter(ControllerParameter parameter, float value, byte callerId)
        {
            // An unmapped parameter gives a null item here, yet the method still reports true.
            var objectItem = GetControlParameterObjectItem(parameter);

            // WriteValue's outcome is not inspected, so the returned true does not confirm that
            // the device accepted the value.
            WriteValue(objectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Get current anti windup value.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current anti windup value.</returns>
        public float GetCurrentAntiWindupSet(byte callerId)
        {
            // Zero is returned unchanged if the read does not assign the value.
            float value = 0;
            ReadValue(_currentAntiWindupSetObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Set current anti windup value.
        /// </summary>
        /// <param name="value">Current antiwindup value</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is setting sucessful.</returns>
        public bool SetCurrentAntiWindupSet(float value, byte callerId)
        {
            // The result is always true regardless of what WriteValue did.
            WriteValue(_currentAntiWindupSetObjectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Get current anti windup minimum or maximum value
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current anti windup minimum or maximum.</returns>
        public float GetCurrentAntiWindupMinimumMaximum(byte callerId)
        {
            // Zero is returned unchanged if the read does not assign the value.
            float value = 0;
            ReadValue(_currentAntiWindupMinMaxObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Set current anti windup minimum or maximum
        /// </summary>
        /// <param name="value">Current anti windup value</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is setting sucessful.</returns>
        public bool SetCurrentAntiWindupMinimumMaximum(float value, byte callerId)
        {
            // The result is always true regardless of what WriteValue did.
            WriteValue(_currentAntiWindupMinMaxObjectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Get current overshoot maximum level value.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current overshoot maximum level value.</returns>
        public float GetCurrentOvershootMaximumLevel(byte callerId)
        {
            // Zero is returned unchanged if the read does not assign the value.
            float value = 0;
            ReadValue(_currentOvershootMaximumLevelObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Set current overshoot maximum level
        /// </summary>
        /// <param name="value">Current overshoot maximum level value</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is setting sucessful.</returns>
        public bool SetCurrentOvershootMaximumLevel(float value, byte callerId)
        {
            // The result is always true regardless of what WriteValue did.
            WriteValue(_currentOvershootMaximumLevelObjectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Get current overshoot maximum time.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current overshoot maximum time.</returns>
        public float GetCurrentOvershootMaximumTime(byte callerId)
        {
            // Zero is returned unchanged if the read does not assign the value.
            float value = 0;
            ReadValue(_currentOvershootMaximumTimeObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Set current overshoot maximum time.
        /// </summary>
        /// <param name="value">Current overshoot maximum time value</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is setting sucessful.</returns>
        public bool SetCurrentOvershootMaximumTime(float value, byte callerId)
        {
            // The result is always true regardless of what WriteValue did.
            WriteValue(_currentOvershootMaximumTimeObjectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Get current overshoot factory maximum level value.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current overshoot factory maximum level value.</returns>
        public float GetCurrentFactoryOvershootMaximumLevel(byte callerId)
        {
            // Zero is returned unchanged if the read does not assign the value.
            float value = 0;
            ReadValue(_currentOvershootFactoryMaximumLevelObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Set current overshoot factory maximum level value
        /// </summary>
        /// <param name="value">Current overshoot factory maximum level value</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is setting sucessful.</returns>
        public bool SetCurrentOvershootFactoryMaximumLevel(float value, byte callerId)
        {
            // The result is always true regardless of what WriteValue did.
            WriteValue(_currentOvershootFactoryMaximumLevelObjectItem, value, callerId);

            return true;
        }

        /// <summary>
        /// Get current overshoot factory maximum time value.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current overshoot factory maximum time value.</returns>
        public float GetCurrentOvershootFactoryMaximumTime(byte callerId)
        {
            // Zero is returned unchanged if the read does not assign the value.
            float value = 0;
            ReadValue(_currentOvershootFactoryMaximumTimeObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Set current overshoot factory maximum time value
        /// </summary>
        /// <param name="value">Current overshoot factory maximum time value</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is setting sucessful.</returns>
        public bool SetCurrentOvershootFactoryMaximumTime(float value, byte callerId)
        {
            // The result is always true regardless of what WriteValue did.
            WriteValue(_currentOvershootFactoryMaximumTimeObjectItem, value, callerId);

            return true;
        }
        #endregion

        #region ICurrentOutputControlMonitoring implementation

        /// <summary>
        /// Gets value item of control parameter
        /// </summary>
        /// <param name="parameter">Const.Parameter</param>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of control parameter.</returns>
        public ValueItem GetControlParameterValueItem(ControllerParameter parameter, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The same parameter mapping as the getter and setter is used, so an unmapped
            // parameter hands a null item to GetValueItem.
            var objectItem = GetControlParameterObjectItem(parameter);

            return GetValueItem(objectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of current anti windup
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of current anti windup.</returns>
        public ValueItem GetCurrentAntiWindupSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentAntiWindupSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of current anti windup minimum or maximum
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of current anti windup minimum or maximum.</returns>
        public ValueItem GetCurrentAntiWindupMinimumMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentAntiWindupMinMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of current overshoot maximum level
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of current overshoot maximum level.</returns>
        public ValueItem GetCurrentOvershootMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentOvershootMaximumLevelObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of current overshoot maximum time.
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of current overshoot maximum time.</returns>
        public ValueItem GetCurrentOvershootMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentOvershootMaximumTimeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of current overshoot factory maximum level.
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of current overshoot factory maximum level.</returns>
        public ValueItem GetCurrentOvershootFactoryMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentOvershootFactoryMaximumLevelObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of current overshoot factory maximum time.
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of current overshoot factory maximum time.</returns>
        public ValueItem GetCurrentOvershootFactoryMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentOvershootFactoryMaximumTimeObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region IDataMonitoring implementation
        /// <summary>
        /// Resolves all eight items from the current controller settings group for this device
        /// type. The operation is all or nothing: a failure on any item clears every field and
        /// returns false, so no partly initialised set is kept.
        /// </summary>
        public override bool InitObjectItems()
        {
            // Every item of this class lives in the same functions group; an item from another
            // group would need its own lookup.
            var functionsGroup = EFunctionsGroups.CurrentCtrlSettings;

            var repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // A lookup that fails part way leaves the earlier fields assigned until the reset
                // below clears them.
                _controlParameterKpObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlParaKp);
                _controlParameterTnObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlParaTn);
                _currentAntiWindupSetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlCurrAntiWindupSet);
                _currentAntiWindupMinMaxObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlCurrAntiWindupMinMax);
                _currentOvershootMaximumLevelObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlCurrOvershootMaxLevel);
                _currentOvershootMaximumTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlCurrOvershootMaxTime);
                _currentOvershootFactoryMaximumLevelObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlCurrOvershootMaxFactoryLevel);
                _currentOvershootFactoryMaximumTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CtrlCurrOvershootMaxFactoryTime);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                // Clearing on failure keeps the fields consistent, with either all of them set or
                // all of them null.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets every item to null; this must list every object item field so that a failed init
        /// leaves none behind.
        /// </summary>
        public override void ResetObjectItems()
        {
            _controlParameterKpObjectItem = null;
            _controlParameterTnObjectItem = null;
            _currentAntiWindupSetObjectItem = null;
            _currentAntiWindupMinMaxObjectItem = null;
            _currentOvershootMaximumLevelObjectItem = null;
            _currentOvershootMaximumTimeObjectItem = null;
            _currentOvershootFactoryMaximumLevelObjectItem = null;
            _currentOvershootFactoryMaximumTimeObjectItem = null;
        }
        #endregion

        #region private method
        /// <summary>
        /// Maps the controller parameter to its object item. Values other than Tn and Kp fall
        /// through the switch and return null.
        /// </summary>
        private IDeviceObjectItem GetControlParameterObjectItem(ControllerParameter parameter)
        {
            IDeviceObjectItem objectItem = null;
            switch (parameter)
            {
                case ControllerParameter.Tn:
                    {
                        objectItem = _controlParameterTnObjectItem;
                        break;
                    }
                case ControllerParameter.Kp:
                    {
                        objectItem = _controlParameterKpObjectItem;
                        break;
                    }
            }

            return objectItem;
        }
        #endregion
    }
    #endregion
}
