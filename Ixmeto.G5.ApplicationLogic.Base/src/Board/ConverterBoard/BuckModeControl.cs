/*
 * Exposes a board's buck converter control settings as typed getters and setters, and as
 * monitoring value items, each backed by one device object item. The constructor resolves all
 * twelve items through InitObjectItems from the device object repository, for the board's device
 * type and the converter functions group. Every accessor then passes its cached item and the
 * caller id to the inherited ReadValue, WriteValue or GetValueItem. The two power limitation items
 * are chosen per quadrant by GetPowerLimitationObjectItem. When a lookup throws ArgumentException
 * or ValueItemException, ResetObjectItems nulls every item instead of keeping the ones already
 * resolved.
 */
using System;
using Ch.Ixmeto.Common.Extensions;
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
    /// DataMonitoring supplies the ReadValue, WriteValue, GetValueItem and DeviceType members that
    /// every method here relies on.
    /// </summary>
    public sealed class BuckModeControl : DataMonitoring, IBuckModeControl, IBuckModeControlMonitoring
    {
        #region Member Variables

        /// <summary>
        /// These are handles into the device object directory. InitObjectItems resolves them and
        /// ResetObjectItems clears them to null, and the accessors below use them without checking
        /// for null.
        /// </summary>
        private IDeviceObjectItem _controlModeObjectItem;
        private IDeviceObjectItem _valleyComparatorObjectItem;
        private IDeviceObjectItem _filterWindowWidthObjectItem;
        private IDeviceObjectItem _filterThresholdObjectItem;
        private IDeviceObjectItem _controlValueObjectItem;
        private IDeviceObjectItem _rampDecrementObjectItem;
        private IDeviceObjectItem _activeControllerObjectItem;
        private IDeviceObjectItem _filterParameterObjectItem;
        private IDeviceObjectItem _powerLimitationEnableQ1ObjectItem;
        private IDeviceObjectItem _powerLimitationEnableQ4ObjectItem;
        private IDeviceObjectItem _buckInductionObjectItem;
        private IDeviceObjectItem _maxVoltageUnbalanceObjectItem;

        #endregion

        #region Construction and Destruction

        public BuckModeControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                               ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            // The bool result is ignored, so the object is still constructed when a lookup fails,
            // with every item left null.
            InitObjectItems();
        }

        #endregion

        #region IBuckModeControl Members

        public BuckControlMode GetControlMode(byte callerId = 0)
        {
            var mode = 0.0f;
            // The device value is read as a float, even though it holds an enum value.
            ReadValue(_controlModeObjectItem, ref mode, callerId);

            // The float is cast to int, which truncates toward zero, so 2.7 becomes 2. It is then
            // parsed into the enum with Voltage passed as the default.
            return EnumParser.ParseEnum((int)mode, BuckControlMode.Voltage);
        }

        public bool SetControlMode(BuckControlMode buckControlMode, byte callerId = 0)
        {
            // The enum's numeric value is written as a float, the same type GetControlMode reads
            // back.
            WriteValue(_controlModeObjectItem, (float)buckControlMode, callerId);

            // True is returned without checking the write. Every setter in this class does the
            // same.
            return true;
        }

        public float GetValleyComparator(byte callerId = 0)
        {
            var valleyComparator = 0.0f;
            ReadValue(_valleyComparatorObjectItem, ref valleyComparator, callerId);
            return valleyComparator;
        }

        public bool SetValleyComparator(float value, byte callerId = 0)
        {
            WriteValue(_valleyComparatorObjectItem, value, callerId);
            return true;
        }

        public ushort GetFilterWindowWidthValueItem(byte callerId = 0)
        {
            ushort filterWindowWidth = 0;
            // Filter window width is read and written as a ushort, as is the filter threshold
            // below, while the other settings use floats.
            ReadValue(_filterWindowWidthObjectItem, ref filterWindowWidth, callerId);
            return filterWindowWidth;
        }

        public bool SetFilterWindowWidthValueItem(ushort value, byte callerId = 0)
        {
            WriteValue(_filterWindowWidthObjectItem, value, callerId);
            return true;
        }

        public ushort GetFilterThreshold(byte callerId = 0)
        {
            ushort filterThreshold = 0;

            ReadValue(_filterThresholdObjectItem, ref filterThreshold, callerId);
            return filterThreshold;
        }

        public bool SetFilterThreshold(ushort value, byte callerId = 0)
        {
            WriteValue(_filterThresholdObjectItem, value, callerId);
            return true;
        }

        public float GetControlValue(byte callerId = 0)
        {
            var controlValue = 0.0f;
            // This reads the item that InitObjectItems maps to the
            // eConTransitionActCurrentSetpoint object.
            ReadValue(_controlValueObjectItem, ref controlValue, callerId);
            return controlValue;
        }

        public bool SetControlValue(float value, byte callerId = 0)
        {
            WriteValue(_controlValueObjectItem, value, callerId);
            return true;
        }

        public float GetRampDecrement(byte callerId = 0)
        {
            var rampDecrement = 0.0f;
            ReadValue(_rampDecrementObjectItem, ref rampDecrement, callerId);
            return rampDecrement;
        }

        public bool SetRampDecrement(float value, byte callerId = 0)
        {
            WriteValue(_rampDecrementObjectItem, value, callerId);
            return true;
        }

        public BuckControllerType GetActiveController(byte callerId = 0)
        {
            float activeController = 0;
            ReadValue(_activeControllerObjectItem, ref activeController, callerId);
            // The float is truncated to int as in GetControlMode, with VoltageControlMaximum as
            // the default.
            return EnumParser.ParseEnum((int)activeController, BuckControllerType.VoltageControlMaximum);
        }

        public bool SetActiveController(BuckControllerType value, byte callerId = 0)
        {
            // The enum is written as a ushort, while GetActiveController reads the same item as a
            // float.
            WriteValue(_activeControllerObjectItem, (ushort)value, callerId);
            return true;
        }

        public float GetFilterParameter(byte callerId = 0)
        {
            var filterParameter = 0.0f;
            ReadValue(_filterParameterObjectItem, ref filterParameter, callerId);

            return filterParameter;
        }

        public bool SetFilterParameter(float value, byte callerId = 0)
        {
            WriteValue(_filterParameterObjectItem, value, callerId);
            return true;
        }

        /// <summary>
        /// Writes 1.0 to the quadrant's power limitation item through the private overload.
        /// </summary>
        public bool EnablePowerLimitation(Quadrant quadrant, byte callerId)
        {
            // Only Q1 and Q4 map to an object item. Any other quadrant goes on with
            // a null item.
            return EnablePowerLimitation(quadrant, true, callerId);
        }

        public bool DisablePowerLimitation(Quadrant quadrant, byte callerId)
        {
            // Uses the same private overload as EnablePowerLimitation, but writes 0.0 instead of
            // 1.0.
            return EnablePowerLimitation(quadrant, false, callerId);
        }

        public bool IsPowerLimitationEnabled(Quadrant quadrant, byte callerId)
        {
            var enabled = 0.0f;
            // The item is chosen the same way as on the write path, so a quadrant's reads and
            // writes reach the same object.
            IDeviceObjectItem objectItemPowerLimitation = GetPowerLimitationObjectItem(quadrant);
            ReadValue(objectItemPowerLimitation, ref enabled, callerId);

            // Any stored value that is not almost equal to zero counts as enabled. For example,
            // 1.0 gives true and 0.0 gives false.
            return !enabled.AlmostEquals(0.0f);
        }

        public float GetBuckInduction(byte callerId)
        {
            var buckInduction = 0.0f;
            ReadValue(_buckInductionObjectItem, ref buckInduction, callerId);
            return buckInduction;
        }

        public bool SetBuckInduction(float value, byte callerId)
        {
            WriteValue(_buckInductionObjectItem, value, callerId);
            return true;
        }

        public float GetMaximumVoltageUnbalance(byte callerId)
        {
            var maxVoltageUnbalance = 0.0f;
            ReadValue(_maxVoltageUnbalanceObjectItem, ref maxVoltageUnbalance, callerId);
            return maxVoltageUnbalance;
        }

        public bool SetMaximumVoltageUnbalance(float value, byte callerId)
        {
            WriteValue(_maxVoltageUnbalanceObjectItem, value, callerId);
            return true;
        }

        #endregion

        #region IBuckModeControlMonitoring Members

        public ValueItem GetControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // The item goes to the inherited GetValueItem together with the update frequency the
            // caller asks for. Every monitoring getter below follows this pattern.
            return GetValueItem(_controlModeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetValleyComparatorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_valleyComparatorObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetFilterWindowWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_filterWindowWidthObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetFilterThresholdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_filterThresholdObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetControlValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_controlValueObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetRampDecrementValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_rampDecrementObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetActiveControllerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_activeControllerObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetFilterParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_filterParameterObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetPowerLimitationEnableValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The item is selected per quadrant as in IsPowerLimitationEnabled, so Q1 and Q4 each
            // get their own value item.
            IDeviceObjectItem objectItemPowerLimitation = GetPowerLimitationObjectItem(quadrant);

            return GetValueItem(objectItemPowerLimitation, updateFrequency, callerId);
        }

        public ValueItem GetBuckInductionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_buckInductionObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetMaximumVoltageUnbalanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maxVoltageUnbalanceObjectItem, updateFrequency, callerId);
        }
        #endregion

        /// <summary>
        /// Returns false, with every item nulled, when a lookup throws ArgumentException or
        /// ValueItemException, and true otherwise.
        /// </summary>
        public override bool InitObjectItems()
        {
            // Every lookup uses this functions group together with the DeviceType taken from the
            // board in the constructor.
            var functionsGroup = EFunctionsGroups.eFunctionsGroupConverter;
            var deviceObjectItemMapping = DeviceObjectItemRepository.Instance;
            Exception initializationException = null;

            // When a lookup throws, the block stops there, and the items after it keep their
            // earlier values until the catch path resets them.
            try
            {
                _controlModeObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActControl);
                _valleyComparatorObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActValleyComparator);
                _filterWindowWidthObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActFilterWindowWidth);
                _filterThresholdObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActFilterThreshold);
                _controlValueObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActCurrentSetpoint);
                _rampDecrementObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActRampDecrement);
                _activeControllerObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActController);
                _filterParameterObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTransitionActFilterParameter);
                // Quadrant Q1 uses the eConPowerLimitationMinQ1 object and Q4 uses
                // eConPowerLimitationMaxQ4. GetPowerLimitationObjectItem picks between the two.
                _powerLimitationEnableQ1ObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConPowerLimitationMinQ1);
                _powerLimitationEnableQ4ObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConPowerLimitationMaxQ4);
                _buckInductionObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConBuckInduction);
                _maxVoltageUnbalanceObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConMaximumVoltageUnbalance);
            }
            catch (ArgumentException ex)
            {
                // Only these two exception types are caught. Any other exception leaves the method
                // with the items resolved so far still set.
                initializationException = ex;
            }
            catch (ValueItemException ex)
            {
                initializationException = ex;
            }
            if (initializationException != null)
            {
                // Nulls the items that did resolve, so none from this run or an earlier one remain
                // after a failure.
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops every handle this class holds. Afterwards the accessors work with null items until
        /// InitObjectItems runs again.
        /// </summary>
        public override void ResetObjectItems()
        {
            _controlModeObjectItem = null;
            _valleyComparatorObjectItem = null;
            _filterWindowWidthObjectItem = null;
            _filterThresholdObjectItem = null;
            _controlValueObjectItem = null;
            _rampDecrementObjectItem = null;
            _activeControllerObjectItem = null;
            _filterParameterObjectItem = null;
            _powerLimitationEnableQ1ObjectItem = null;
            _powerLimitationEnableQ4ObjectItem = null;
            _buckInductionObjectItem = null;
            _maxVoltageUnbalanceObjectItem = null;
        }

        #region Private Methods

        private bool EnablePowerLimitation(Quadrant quadrant, bool enable, byte callerId)
        {
            // 1.0 means enabled and 0.0 means disabled, which matches the zero test in
            // IsPowerLimitationEnabled.
            float enabled = enable ? 1.0f : 0.0f;
            IDeviceObjectItem objectItemPowerLimitation = GetPowerLimitationObjectItem(quadrant);
            WriteValue(objectItemPowerLimitation, enabled, callerId);
            return true;
        }

        /// <summary>
        /// Returns null for any quadrant other than Q1 and Q4.
        /// </summary>
        private IDeviceObjectItem GetPowerLimitationObjectItem(Quadrant quadrant)
        {
            IDeviceObjectItem objectItemPowerLimitation = null;
            switch (quadrant)
            {
                case Quadrant.Q1:
                    objectItemPowerLimitation = _powerLimitationEnableQ1ObjectItem;
                    break;
                case Quadrant.Q4:
                    objectItemPowerLimitation = _powerLimitationEnableQ4ObjectItem;
                    break;
            }
            return objectItemPowerLimitation;
        }

        #endregion
    }
}
