using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Provides access to actual control values held by devices.
    /// </summary>
    public abstract class ActualControlValues : DataMonitoring, IActualControlValues, IActualControlValuesMonitoring
    {
        /// <summary>
        /// Object item for reading the actual output voltage.
        /// </summary>
        private IDeviceObjectItem _outputVoltageObjectItem;

        /// <summary>
        /// Object item for reading the actual output current.
        /// </summary>
        private IDeviceObjectItem _outputCurrentObjectItem;

        /// <summary>
        /// Object item for reading the actual output power.
        /// </summary>
        private IDeviceObjectItem _outputPowerObjectItem;

        /// <summary>
        /// Object item for reading the actual measurement voltage at the DC terminals.
        /// </summary>
        private IDeviceObjectItem _senseVoltageObjectItem;

        /// <summary>
        /// Object item for reading the actual input voltage.
        /// </summary>
        private IDeviceObjectItem _inputVoltageObjectItem;

        /// <summary>
        /// Object item for reading the actual input current.
        /// </summary>
        private IDeviceObjectItem _inputCurrentObjectItem;

        /// <summary>
        /// Object item for reading the actual input power.
        /// </summary>
        private IDeviceObjectItem _inputPowerObjectItem;

        /// <summary>
        /// Object item for reading the actual output resistance of the converter.
        /// </summary>
        private IDeviceObjectItem _outputResistanceObjectItem;

        /// <summary>
        /// Object item for reading or writing the low pass filter cut off frequency.
        /// </summary>
        private IDeviceObjectItem _cutOffFrequencyObjectItem;

        /// <summary>
        /// Object item for getting the adjustment of the AC input voltage.
        /// </summary>
        private IDeviceObjectItem _acInputVoltageAdjustedObjectItem;

        #region Constructors and Destructors

        /// <summary>
        /// Basic constructor for class <see cref="ActualControlValues" />.
        /// </summary>
        /// <param name="valueItemFactory">Needed to create value items.</param>
        /// <param name="valueItemHelper">Needed to get the value item helper when value items are received through monitoring.</param>
        /// <param name="topConIo">Reference to TopCon5 IO (connector layer).</param>
        /// <param name="deviceType">The type of the device.</param>
        /// <param name="deviceId">The ID of the associated device.</param>
        /// <param name="boardId">The ID of the board that holds the values to be accessed.</param>
        private ActualControlValues(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId,
            ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
            {
            }

        /// <summary>
        /// Constructor for system actual control values.
        /// </summary>
        /// <param name="valueItemFactory">Needed to create value items.</param>
        /// <param name="valueItemHelper">Needed to get the value item helper when value items are received through monitoring.</param>
        /// <param name="topConIo">Reference to TopCon5 IO (connector layer).</param>
        /// <param name="system">Parent system (for initializing internal fields).</param>
        protected ActualControlValues(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            ISystem system) :
            this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Constructor for device actual control values.
        /// </summary>
        /// <param name="valueItemFactory">Needed to create value items.</param>
        /// <param name="valueItemHelper">Needed to get the value item helper when value items are received through monitoring.</param>
        /// <param name="topConIo">Reference to TopCon5 communication (connector layer).</param>
        /// <param name="device">Parent device (for initializing internal fields).</param>
        protected ActualControlValues(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device) :
            this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

#endregion Constructors and Destructors
#region Interface IActualControlValues
        /// <summary>
        /// Method to read the actual output voltage.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual output voltage.</returns>
        public float GetOutputVoltage(byte callerId)
        {
            // The zero stays the result if ReadValue does not assign it, so callers cannot tell a
            // read of 0 from a read that did nothing.
            var ret = 0F;
            ReadValue(_outputVoltageObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to read the actual output current.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual output current.</returns>
        public float GetOutputCurrent(byte callerId)
        {
            // Starts at zero and is filled in by ReadValue through the ref argument; the same
            // pattern repeats in every getter below.
            var ret = 0F;
            ReadValue(_outputCurrentObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to read the actual output power.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual output power.</returns>
        public float GetOutputPower(byte callerId)
        {
            // Zero is what is returned if ReadValue leaves the ref value untouched.
            var ret = 0F;
            ReadValue(_outputPowerObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to read the actual measured sense voltage at the DC terminals. 
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual measured sense voltage.</returns>
        public float GetSenseVoltage(byte callerId)
        {
            // Zero is what is returned if ReadValue leaves the ref value untouched.
            var ret = 0F;
            ReadValue(_senseVoltageObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to read the actual input voltage.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual input voltage.</returns>
        public float GetInputVoltageRms(byte callerId)
        {
            // The value is read as float into ret; the RMS item is read the same way as the output
            // values.
            var ret = 0F;
            ReadValue(_inputVoltageObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to read the actual input current.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual input current.</returns>
        public float GetInputCurrentRms(byte callerId)
        {
            // Zero is what is returned if ReadValue leaves the ref value untouched.
            var ret = 0F;
            ReadValue(_inputCurrentObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to read the actual input power.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual input power.</returns>
        public float GetInputPowerRms(byte callerId)
        {
            // Zero is what is returned if ReadValue leaves the ref value untouched.
            var ret = 0F;
            ReadValue(_inputPowerObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to read the actual output resistance.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Actual output resistance.</returns>
        public float GetOutputResistance(byte callerId)
        {
            // Zero is what is returned if ReadValue leaves the ref value untouched.
            var ret = 0F;
            ReadValue(_outputResistanceObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to get the low pass filter cut off frequency.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>Cut off frequency in Hz.</returns>
        public float GetLowPassFilterCutOffFrequency(byte callerId)
        {
            // The cut-off frequency is read as float, in Hz according to the summary.
            var ret = 0F;
            ReadValue(_cutOffFrequencyObjectItem, ref ret, callerId);
            return ret;
        }

        /// <summary>
        /// Method to get the value whether the Ac-input-voltage is adjusted by input voltage compensation.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True when the input voltage is adjusted.</returns>
        public bool IsAcInputVoltageAdjusted(byte callerId)
        {
            // This item is read as ushort, not float, so the ref variable must keep this type for
            // ReadValue to pick the matching overload.
            ushort ret = 0;
            ReadValue(_acInputVoltageAdjustedObjectItem, ref ret, callerId);
            // Any non-zero raw value counts as adjusted, e.g. 1 or 2 both give true; only 0 gives
            // false.
            return ret > 0;
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual output voltage.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The same object item serves single reads and monitoring; if it is null because
            // initialization failed or was reset, the returned item depends on how GetValueItem
            // handles null.
            return GetValueItem(_outputVoltageObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual output current.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_outputCurrentObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual output power.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetOutputPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_outputPowerObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual sense voltage.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetSenseVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_senseVoltageObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual input voltage.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetInputVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Reuses the object item of GetInputVoltageRms, so the value item and the direct
            // getter always refer to the same device object.
            return GetValueItem(_inputVoltageObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual input current.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetInputCurrentRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_inputCurrentObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual input power.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetInputPowerRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_inputPowerObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the actual output resistance.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetOutputResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_outputResistanceObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the low pass filter cut off frequency.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetLowPassFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_cutOffFrequencyObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// The method creates and returns a value item referring to the adjustment of the AC input voltage.
        /// The value item can be used for single read operations as well as for monitoring.
        /// </summary>
        /// <param name="updateFrequency">Update frequency for monitoring requests.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>The value item.</returns>
        public ValueItem GetAcInputVoltageAdjustedValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The item carries the raw ushort flag, not the bool that IsAcInputVoltageAdjusted
            // derives from it.
            return GetValueItem(_acInputVoltageAdjustedObjectItem, updateFrequency, callerId);
        }
#endregion

#region Virtual Methods

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // Sets every object item back to null so that no item from a previous initialization,
            // possibly for another functions group, stays in use; InitObjectItems calls this after
            // a failed lookup.
            _outputVoltageObjectItem = null;
            _outputCurrentObjectItem = null;
            _outputPowerObjectItem = null;
            _senseVoltageObjectItem = null;
            _inputVoltageObjectItem = null;
            _inputCurrentObjectItem = null;
            _inputPowerObjectItem = null;
            _outputResistanceObjectItem = null;
            _cutOffFrequencyObjectItem = null;
            _acInputVoltageAdjustedObjectItem = null;
        }


        /// <summary>
        /// Initializes all object items 
        /// </summary>
        /// <param name="functionsGroup">Functions group</param>
        /// <returns>True on success or false on failure</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // Looks up each item for this instance's DeviceType and the given functions group; the
            // same function object may map to different items in different groups.
            var repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            // The lookups run one after another, so when one fails, the items assigned before it
            // are already set; the reset below clears them so the object never stays half
            // initialized.
            try
            {
                _outputVoltageObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.RCTL_ACTUAL_OUTPUT_VOLTAGE);
                _outputCurrentObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.RCTL_ACTUAL_OUTPUT_CURRENT);
                _outputPowerObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.RCTL_ACTUAL_OUTPUT_POWER);
                _senseVoltageObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.RCTL_ACTUAL_SENSE_VOLTAGE);
                _inputVoltageObjectItem =
                    repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.RCTL_ACTUAL_INPUT_VOLTAGE_RMS);
                _inputCurrentObjectItem =
                    repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.RCTL_ACTUAL_INPUT_CURRENT_RMS);
                _inputPowerObjectItem =
                    repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.RCTL_ACTUAL_INPUT_POWER_RMS);
                _outputResistanceObjectItem =
                    repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.RCTL_ACTUAL_OUTPUT_RESISTANCE);
                _cutOffFrequencyObjectItem =
                    repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.RCTL_LOW_PASS_CUT_OFF_FREQUENCY);
                _acInputVoltageAdjustedObjectItem =
                    repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.RCTL_AC_INPUT_VOLTAGE_ADJUSTED);
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException and ValueItemException are caught here; any other
                // exception from the repository propagates and leaves earlier fields assigned.
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }
            
            if (exception != null)
            {
                // All items are cleared, not just the one that failed, so after a false result
                // every field is null.
                ResetObjectItems();
                return false;
            }
            return true;
        }
#endregion
    }
}
