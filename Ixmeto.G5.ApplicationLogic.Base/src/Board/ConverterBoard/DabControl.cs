using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Accessor class for DabControl
    /// </summary>
    public sealed class DabControl :
            ModuleControl,
            IDabControl
    {
        #region Objectitems

        /// <summary>
        /// Each of these items is looked up in the DabControl functions group, and all of them are
        /// null after ResetObjectItems or a failed initialisation.
        /// </summary>
        IDeviceObjectItem _controlParameterKp;
        IDeviceObjectItem _controlParameterTn;
        IDeviceObjectItem _controlSlopeMaximum;
        IDeviceObjectItem _loadCurrentLimitation;
        IDeviceObjectItem _outputCapacity;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="valueItemFactory">valueItemFactory</param>
        /// <param name="valueItemHelper">valueItemHelper</param>
        /// <param name="topConIo">topConIO</param>
        /// <param name="board">board</param>
        public DabControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper
            , ITopConIo topConIo, IBoard board)
          : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            // Called from the constructor, so the object items are looked up once at construction;
            // the boolean result is dropped.
            InitObjectItems();

        }
        #endregion

        #region IDabControl
        /// <summary>
        /// Returns the value of the specified parameter
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="callerId"></param>
        /// <returns></returns>
        public float GetControlParameter(ControllerParameter parameter, byte callerId)
        {
            // Only Tn and Kp are mapped; any other parameter gives a null object item, which is
            // passed on to ReadValue unchecked.
            IDeviceObjectItem objectItem = GetControlParameterObjectItem(parameter);
            float desiredValue = 0;
            // The value keeps its default of 0 unless ReadValue sets it.
            ReadValue(objectItem, ref desiredValue, callerId);

            return desiredValue;
        }

        /// <summary>
        /// Method to set the Control parameter.
        /// </summary>
        /// <param name="parameter">Control parameter</param>
        /// <param name="value">parameter value</param>
        /// <param name="callerId">callerId</param>
        /// <returns></returns>
        public bool SetControlParameter(ControllerParameter parameter, float value, byte callerId)
        {
            IDeviceObjectItem objectItem = GetControlParameterObjectItem(parameter);
            // Always returns true; the result of the write is not checked here.
            WriteValue(objectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Returns the maximum value for the control slope in 
        /// Ampere per second, as float.
        /// A slope of 250 kA/s is represented 
        /// as 250000 A/s.
        /// </summary>
        /// <param name="callerId">callerId</param>
        /// <returns>[A/s]</returns>
        public float GetControlSlopeMaximum(byte callerId)
        {
            float desiredValue = 0;

            // Per the summary, the value is in A/s, so 250 kA/s reads as 250000.
            ReadValue(_controlSlopeMaximum, ref desiredValue, callerId);

            return desiredValue;
        }

        /// <summary>
        /// Method to set the Slope Maximum value.
        /// </summary>
        /// <param name="value">Slope Maximum value</param>
        /// <param name="callerId">callerId</param>
        /// <returns></returns>
        public bool SetControlSlopeMaximum(float value, byte callerId)
        {
            // Expects the value in A/s, the same unit GetControlSlopeMaximum returns; 250 kA/s is
            // passed as 250000.
            WriteValue(_controlSlopeMaximum, value, callerId);
            return true;
        }

        /// <summary>
        /// Returns the DAB load Current limitation
        /// </summary>
        /// <param name="callerId">callerId</param>
        /// <returns>limitation [kA]</returns>
        public float GetLoadCurrentLimitation(byte callerId)
        {
            float desiredValue = 0;

            ReadValue(_loadCurrentLimitation, ref desiredValue, callerId);

            return desiredValue;
        }

        /// <summary>
        /// Method to set the load current limitation.
        /// </summary>
        /// <param name="value">Load current limitation value</param>
        /// <param name="callerId">callerId</param>
        /// <returns></returns>
        public bool SetLoadCurrentLimitation(float value, byte callerId)
        {
            WriteValue(_loadCurrentLimitation, value, callerId);
            return true;
        }

        /// <summary>
        /// Returns the configured output capacity
        /// </summary>
        /// <param name="callerId">callerId</param>
        /// <returns>capacity in Watt</returns>
        public float GetOutputCapacity(byte callerId)
        {
            float desiredValue = 0;

            ReadValue(_outputCapacity, ref desiredValue, callerId);

            return desiredValue;
        }

        /// <summary>
        /// Method to set the output capacity.
        /// </summary>
        /// <param name="value">Output capacity value</param>
        /// <param name="callerId">callerId</param>
        /// <returns></returns>
        public bool SetOutputCapacity(float value, byte callerId)
        {
            WriteValue(_outputCapacity, value, callerId);
            return true;
        }
        #endregion

        #region IDabControlMonitoring
        /// <summary>
        /// Returns ValueItem for the specified parameter
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="updateFrequency"></param>
        /// <param name="callerId"></param>
        /// <returns></returns>
        public ValueItem GetControlParameterValueItem(ControllerParameter parameter, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            IDeviceObjectItem objectItem = GetControlParameterObjectItem(parameter);

            return GetValueItem(objectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Get ValueItem for the DAB control slope maximum
        /// </summary>
        /// <param name="updateFrequency">updateFrequency</param>
        /// <returns></returns>
        public ValueItem GetControlSlopeMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_controlSlopeMaximum, updateFrequency, callerId);
        }

        /// <summary>
        /// Get ValueItem for the DAB load current limitation
        /// </summary>
        /// <param name="updateFrequency">updateFrequency</param>
        /// <returns></returns>
        public ValueItem GetLoadCurrentLimitationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_loadCurrentLimitation, updateFrequency, callerId);
        }

        /// <summary>
        /// Get ValueItem for the configured output capacity
        /// </summary>
        /// <param name="updateFrequency">updateFrequency</param>
        /// <returns></returns>
        public ValueItem GetOutputCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_outputCapacity, updateFrequency, callerId);
        }
        #endregion IDabControlMonitoring

        #region DataMonitoring overrides
        /// <summary>
        /// Method to initialize the ObjectItems.
        /// </summary>
        /// <returns></returns>
        public override bool InitObjectItems()
        {
            // Passes the DabControl group to the override below, which first runs the
            // ModuleControl lookups.
            return InitObjectItems(EFunctionsGroups.DabControl);
        }

        /// <summary>
        /// Method to reset ObjectItems
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clears the items held by the base class as well, so a failed initialisation in
            // either class leaves nothing partly set.
            base.ResetObjectItems();

            // Reset private member
            _controlParameterKp = null;
            _controlParameterTn = null;
            _controlSlopeMaximum = null;
            _loadCurrentLimitation = null;
            _outputCapacity = null;
        }

        /// <summary>
        /// The method fetches and initializes all required ObjectItems.
        /// </summary>
        /// <param name="functionsGroup">Specifies the functionsGroup</param>
        /// <returns>true if successful, false if not</returns>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // If the base lookups fail, the DAB items are not fetched, so they keep whatever
            // values they already held.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            // Checking if everything needed is available
            // reset all object items in case of any error

            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;

            Exception ex = null;

            try
            {
                // The first failing lookup skips the rest, and the ResetObjectItems call below
                // clears the base items too.
                _controlParameterKp = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_KpCtrl);
                _controlParameterTn = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_TnCtrl);
                _controlSlopeMaximum = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_SlopeMax);
                _loadCurrentLimitation = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_CurrentLimitation);
                _outputCapacity = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DAB_OutputCapacity);
            }
            catch (ArgumentException argEx)
            {
                ex = argEx;
            }
            catch (ValueItemException valueItemEx)
            {
                ex = valueItemEx;
            }

            if (ex != null)
            {
                ResetObjectItems();
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Returns the object item of the specified parameter
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private IDeviceObjectItem GetControlParameterObjectItem(ControllerParameter parameter)
        {
            // Stays null for any parameter other than Tn and Kp, and all callers use the result
            // without checking it.
            IDeviceObjectItem objectItem = null;

            switch (parameter)
            {
                case ControllerParameter.Tn: objectItem = _controlParameterTn;
                    break;
                case ControllerParameter.Kp: objectItem = _controlParameterKp;
                    break;
            }

            return objectItem;
        }
        #endregion
    }
}
