/*
 * Exposes a G5 device's manual control functions (analog input and output voltages, digital input
 * and output masks, fan enable and speed, and the water valve selection) by mapping each function
 * to a device object item. The object items come from one repository and one functions group.
 * Construction creates the two analog channel maps and then calls InitObjectItems, which clears
 * all state and looks up every item, resetting again if a lookup throws. Each public method then
 * picks the matching item and passes it, with the caller id, to the inherited ReadValue,
 * WriteValue or GetValueItem. Analog channel methods check the channel maps first and throw when a
 * channel has no entry. Digital methods exchange raw bit masks, and the mask getters check the
 * bits read back against a fixed width.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Class that represents the group "ManualControl" of the G5 <see cref="IDevice"/> that implements the interface <see cref="IManualControl"/>.
    /// </summary>
    public sealed class ManualControl : DataMonitoring, IManualControl, IManualControlMonitoring
    {
        /// <summary>
        /// The fields below are null until InitObjectItems succeeds and are set back to null by
        /// ResetObjectItems, so every accessor depends on a successful initialization.
        /// </summary>
        private IDeviceObjectItem _analogOutputsControlEnable;
        /// <summary>
        /// Holds the single enable flag for all analog inputs; it is written as UInt16 1 or 0 and
        /// read back as nonzero or zero.
        /// </summary>
        private IDeviceObjectItem _analogInputsControlEnable;
        /// <summary>
        /// The digital outputs use four separate items: enable, disable, set and clear. Disabling
        /// or clearing writes to its own item rather than removing bits from the enable or set
        /// item.
        /// </summary>
        private IDeviceObjectItem _digitalOutputsControlEnableGroup1;
        private IDeviceObjectItem _digitalOutputsControlDisableGroup1;
        private IDeviceObjectItem _digitalOutputsSetValuesGroup1;
        private IDeviceObjectItem _digitalOutputsClearValuesGroup1;
        /// <summary>
        /// The digital inputs follow the same four-item pattern as the outputs. Only the enable and
        /// set items are read back, by GetDigitalInputControlMask and GetDigitalInputStateMask.
        /// </summary>
        private IDeviceObjectItem _digitalInputsControlEnableGroup1;
        private IDeviceObjectItem _digitalInputsControlDisableGroup1;
        private IDeviceObjectItem _digitalInputsSetValuesGroup1;
        private IDeviceObjectItem _digitalInputsClearValuesGroup1;
        /// <summary>
        /// The static fan pair (enable, speed) and the optional fan pair below are chosen by
        /// FanMountType.Static and FanMountType.Optional in each fan method.
        /// </summary>
        private IDeviceObjectItem _fanControlEnable;
        private IDeviceObjectItem _fanSpeed;
        private IDeviceObjectItem _optionalFanControlEnable;
        private IDeviceObjectItem _optionalFanSpeed;
        /// <summary>
        /// Receives the numeric value of a WaterValvePullStrength as UInt16, and the same width is
        /// used to read it back.
        /// </summary>
        private IDeviceObjectItem _waterValveSelect;

        /// <summary>
        /// Both maps hold exactly four entries after a successful initialization and are empty
        /// otherwise; the analog accessors use them to reject channels that have no object item.
        /// </summary>
        private readonly Dictionary<AnalogInput, IDeviceObjectItem> _analogInputObjectItems;
        private readonly Dictionary<AnalogOutput, IDeviceObjectItem> _analogOutputObjectItems;

        /// <summary>
        /// The dictionaries must be created before InitObjectItems runs, because it clears and
        /// fills them and would fail on null maps.
        /// </summary>
        private ManualControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            _analogInputObjectItems = new Dictionary<AnalogInput, IDeviceObjectItem>();
            _analogOutputObjectItems = new Dictionary<AnalogOutput, IDeviceObjectItem>();
            // The boolean result is not kept, so construction completes even when a lookup fails.
            // The instance then has empty maps and null fields until a later InitObjectItems call
            // returns true.
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualControl"/> class.
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="device"></param>
        public ManualControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,ITopConIo topConIo, IDevice device) : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <inheritdoc/>
        public bool EnableAnalogInputControl(Byte callerId)
        {
            // Delegates to the private overload with true, so the enable and disable paths share
            // the same object item and value encoding.
            return EnableAnalogInputControl(true, callerId);
        }

        /// <inheritdoc/>
        public bool DisableAnalogInputControl(Byte callerId)
        {
            // Writes 0 through the same private overload that writes 1 for enabling.
            return EnableAnalogInputControl(false, callerId);
        }

        /// <inheritdoc/>
        public bool IsAnalogInputControlEnabled(Byte callerId)
        {
            // The flag is read as UInt16, so any nonzero value, not just 1, is reported as
            // enabled. For example, 2 gives true.
            UInt16 isEnabled = 0;
            ReadValue(_analogInputsControlEnable, ref isEnabled, callerId);
            return isEnabled != 0;
        }

        /// <inheritdoc/>
        public Single GetNormalizedVoltage(AnalogInput analogInput, Byte callerId)
        {
            // An unknown or unmapped channel, including any channel after a failed initialization,
            // raises ValueItemException rather than the KeyNotFoundException the indexer would
            // throw.
            if(!_analogInputObjectItems.ContainsKey(analogInput))
            {
                // The exception carries CommResultT.EAcsObjectNotExist, the same code that every
                // analog channel check in this class raises for a channel with no entry.
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            Single voltage = 0.0f;
            // The value is read as a Single into the local and returned as is, with no scaling or
            // range check in this class.
            ReadValue(_analogInputObjectItems[analogInput], ref voltage, callerId);
            return voltage;
        }

        /// <inheritdoc/>
        public Boolean SetNormalizedVoltage(AnalogInput analogInput, Single value, Byte callerId)
        {
            // Same channel check as the getter, so an unmapped channel is rejected before anything
            // is passed to WriteValue.
            if(!_analogInputObjectItems.ContainsKey(analogInput))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Any Single value, including negative values, is passed on unchanged. No limits are
            // applied here.
            WriteValue(_analogInputObjectItems[analogInput], value, callerId);
            // True is returned once WriteValue returns, so a failure reaches the caller only as an
            // exception from WriteValue.
            return true;
        }

        /// <inheritdoc/>
        public bool EnableAnalogOutputControl(Byte callerId)
        {
            // Mirrors EnableAnalogInputControl but targets the analog outputs' own enable item.
            return EnableAnalogOutputControl(true, callerId);
        }

        /// <inheritdoc/>
        public bool DisableAnalogOutputControl(Byte callerId)
        {
            // Writes 0 to the analog outputs' enable item through the shared private overload.
            return EnableAnalogOutputControl(false, callerId);
        }

        /// <inheritdoc/>
        public Boolean IsAnalogOutputControlEnabled(Byte callerId)
        {
            UInt16 isEnabled = 0;
            // Read as UInt16 like the input flag, so any nonzero value counts as enabled.
            ReadValue(_analogOutputsControlEnable, ref isEnabled, callerId);
            return isEnabled != 0;
        }

        /// <inheritdoc/>
        public Single GetNormalizedVoltage(AnalogOutput analogOutput, Byte callerId)
        {
            // Output channels are looked up in their own map, so an AnalogInput value cannot reach
            // an output item.
            if(!_analogOutputObjectItems.ContainsKey(analogOutput))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            Single voltage = 0.0f;
            // The read goes into a Single local and is returned without conversion.
            ReadValue(_analogOutputObjectItems[analogOutput], ref voltage, callerId);
            return voltage;
        }

        /// <inheritdoc/>
        public Boolean SetNormalizedVoltage(AnalogOutput analogOutput, Single value, Byte callerId)
        {
            if(!_analogOutputObjectItems.ContainsKey(analogOutput))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            
            // The value goes to the output channel's item unchanged, after the map check above.
            WriteValue(_analogOutputObjectItems[analogOutput], value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public Boolean EnableDigitalInputControl(DigitalInputMask inputs, Byte callerId)
        {
            // The mask is written as its raw bit pattern, so each set bit selects one input; a
            // zero mask writes zero.
            UInt32 value = (UInt32)inputs;
            // The mask is widened to UInt32 before writing, so it reaches the enable item with the
            // same width that GetDigitalInputControlMask reads back.
            WriteValue(_digitalInputsControlEnableGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public Boolean DisableDigitalInputControl(DigitalInputMask inputs, Byte callerId)
        {
            UInt32 value = (UInt32)inputs;
            // Goes to the separate disable item. The bits named in the mask are sent there instead
            // of being removed from the enable item's value.
            WriteValue(_digitalInputsControlDisableGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public Boolean SetDigitalInput(DigitalInputMask inputs, Byte callerId)
        {
            UInt32 value = (UInt32)inputs;
            // The state of the named inputs is set through the set item, and
            // GetDigitalInputStateMask reads from this same item.
            WriteValue(_digitalInputsSetValuesGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public Boolean ClearDigitalInput(DigitalInputMask inputs, Byte callerId)
        {
            UInt32 value = (UInt32)inputs;
            // Clearing uses its own item, which is never read back in this class.
            WriteValue(_digitalInputsClearValuesGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public DigitalInputMask GetDigitalInputControlMask(Byte callerId) 
        {
            UInt32 value = 0;
            // The control mask is read only from the enable item, never from the disable item.
            ReadValue(_digitalInputsControlEnableGroup1, ref value, callerId);

            // 0x1FFF keeps the low 13 bits; a read value with any higher bit set is not trusted as
            // a mask and yields None instead of a partial mask. For example 0x0005 is returned as
            // is, while 0x2001 gives None.
            const UInt32 mask = 0x1FFF;

            // The checked value is cast straight back to DigitalInputMask, so the bits the device
            // reports are passed through one to one.
            return (value & mask) == value ? (DigitalInputMask)value : DigitalInputMask.None;
        }

        /// <inheritdoc/>
        public DigitalInputMask GetDigitalInputStateMask(Byte callerId)
        {
            UInt32 value = 0;
            // The input state is taken from the set item, the same item that SetDigitalInput
            // writes.
            ReadValue(_digitalInputsSetValuesGroup1, ref value, callerId);

            const UInt32 mask = 0x1FFF;

            // Same 13-bit rule as the control mask. For example, 0x1FFF is returned whole, while
            // 0x4000 yields None.
            return (value & mask) == value ? (DigitalInputMask)value : DigitalInputMask.None;
        }

        /// <inheritdoc/>
        public Boolean EnableDigitalOutputControl(DigitalOutputMask outputs, Byte callerId)
        {
            // Outputs are written as UInt32 like the inputs, but their masks are 25 bits wide when
            // read back.
            UInt32 value = (UInt32)outputs;
            WriteValue(_digitalOutputsControlEnableGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public Boolean DisableDigitalOutputControl(DigitalOutputMask outputs, Byte callerId)
        {
            UInt32 value = (UInt32)outputs;
            // Writes to the outputs' disable item, separate from the enable item that
            // GetDigitalOutputControlMask reads.
            WriteValue(_digitalOutputsControlDisableGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public Boolean SetDigitalOutput(DigitalOutputMask outputs, Byte callerId)
        {
            UInt32 value = (UInt32)outputs;
            // GetDigitalOutputStateMask later reads this set item.
            WriteValue(_digitalOutputsSetValuesGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public Boolean ClearDigitalOutput(DigitalOutputMask outputs, Byte callerId)
        {
            UInt32 value = (UInt32)outputs;
            // The clear item is write-only from this class's point of view; no getter reads it.
            WriteValue(_digitalOutputsClearValuesGroup1, value, callerId);
            return true;
        }

        /// <inheritdoc/>
        public DigitalOutputMask GetDigitalOutputControlMask(Byte callerId)
        {
            UInt32 value = 0;
            // The outputs' control mask is read from the enable item, matching the item
            // EnableDigitalOutputControl writes.
            ReadValue(_digitalOutputsControlEnableGroup1, ref value, callerId);

            // 0x1FFFFFF keeps the low 25 bits; a read value with any higher bit set yields None
            // rather than a truncated mask.
            const UInt32 mask = 0x1FFFFFF;

            // Example: 0x01000001 uses bits 24 and 0, both inside the mask, so it is returned as
            // is. 0x02000000 has bit 25 set and gives None.
            return (value & mask) == value ? (DigitalOutputMask)value : DigitalOutputMask.None;
        }

        /// <inheritdoc/>
        public DigitalOutputMask GetDigitalOutputStateMask(Byte callerId)
        {
            UInt32 value = 0;
            // The output state is read from the set item that SetDigitalOutput writes.
            ReadValue(_digitalOutputsSetValuesGroup1, ref value, callerId);

            const UInt32 mask = 0x1FFFFFF;

            // Same 25-bit rule as the control mask: any bit above bit 24 makes the result None.
            return (value & mask) == value ? (DigitalOutputMask) value : DigitalOutputMask.None;
        }

        /// <inheritdoc/>
        public Boolean EnableFanControl(FanMountType fanMountType, Byte callerId)
        {
            // Passes the mount type on unchanged, so choosing the object item happens in one place
            // for enabling and disabling.
            return EnableFanControl(fanMountType, true, callerId);
        }

        /// <inheritdoc/>
        public Boolean DisableFanControl(FanMountType fanMountType, Byte callerId)
        {
            // Writes 0 through the shared private fan helper.
            return EnableFanControl(fanMountType, false, callerId);
        }

        /// <inheritdoc/>
        public Boolean IsFanControlEnabled(FanMountType fanMountType, Byte callerId)
        {
            // A fan mount type other than Static or Optional leaves the object item null, and that
            // null is what gets read.
            IDeviceObjectItem fanObjectItem = null;
            // Only Static and Optional are matched, and the switch has no default branch.
            switch (fanMountType)
            {
                case FanMountType.Static:
                    fanObjectItem = _fanControlEnable;
                    break;
                case FanMountType.Optional:
                    fanObjectItem = _optionalFanControlEnable;
                    break;
            }

            UInt16 isEnabled = 0;
            // Like the analog flags, the fan flag is read as UInt16 and any nonzero value counts
            // as enabled.
            ReadValue(fanObjectItem, ref isEnabled, callerId);
            return isEnabled != 0;
        }

        /// <inheritdoc/>
        public Boolean SetWaterValveSelection(WaterValvePullStrength pullStrength, Byte callerId)
        {
            // The cast sends the enum's underlying numeric value to the device, so the numeric
            // values of WaterValvePullStrength are what the device sees.
            UInt16 selectionValue = (UInt16) pullStrength;
            WriteValue(_waterValveSelect, selectionValue, callerId);
            return true;
        }

        /// <inheritdoc/>
        public WaterValvePullStrength GetWaterValveSelection(Byte callerId)
        {
            UInt16 selectionValue = 0;
            // Read as UInt16 to match the width written by SetWaterValveSelection before the value
            // is mapped back to the enum.
            ReadValue(_waterValveSelect, ref selectionValue, callerId);
            // A device value that does not match a defined pull strength falls back to Strength0.
            return EnumParser.ParseEnum(selectionValue, WaterValvePullStrength.Strength0);
        }

        /// <inheritdoc/>
        public ValueItem GetAnalogOutputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            // Returns a value item bound to the analog outputs' enable object at the requested
            // update frequency. Creating it is left to the inherited GetValueItem.
            return GetValueItem(_analogOutputsControlEnable, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAnalogOutputValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            if(!_analogOutputObjectItems.ContainsKey(analogOutput))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The channel check above runs first, so an unmapped channel raises ValueItemException
            // instead of reaching GetValueItem.
            return GetValueItem(_analogOutputObjectItems[analogOutput], updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAnalogInputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            // Same pattern as the output enable value item, bound to the analog inputs' enable
            // object.
            return GetValueItem(_analogInputsControlEnable, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAnalogInputValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            if(!_analogInputObjectItems.ContainsKey(analogInput))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Reached only for channels present in the input map.
            return GetValueItem(_analogInputObjectItems[analogInput], updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalOutputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            // The digital value item getters each expose one of the eight group items directly,
            // with no mask checking.
            return GetValueItem(_digitalOutputsControlEnableGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalOutputsControlDisableValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_digitalOutputsControlDisableGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalOutputsSetValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_digitalOutputsSetValuesGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalOutputsClearValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_digitalOutputsClearValuesGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalInputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            // Unlike GetDigitalInputControlMask, this hands out the raw enable item, so the 13-bit
            // check does not apply to its values.
            return GetValueItem(_digitalInputsControlEnableGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalInputsControlDisableValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_digitalInputsControlDisableGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalInputsSetValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_digitalInputsSetValuesGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDigitalInputsClearValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_digitalInputsClearValuesGroup1, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetFanControlEnableValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            // Unlike the read and write methods, an unknown fan mount type returns null here
            // instead of reaching the device.
            switch (fanMountType)
            {
                case FanMountType.Static:
                    // Returns a value item for the static fan's enable flag.
                    return GetValueItem(_fanControlEnable, updateFrequency, callerId);
                case FanMountType.Optional:
                    return GetValueItem(_optionalFanControlEnable, updateFrequency, callerId);
                default:
                    return null;
            }
        }

        /// <inheritdoc/>
        public ValueItem GetFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, Byte callerId = 0)
        {
            switch (fanMountType)
            {
                case FanMountType.Static:
                    // Fan speed is exposed only as a value item; no method in this class reads or
                    // writes it directly.
                    return GetValueItem(_fanSpeed, updateFrequency, callerId);
                case FanMountType.Optional:
                    return GetValueItem(_optionalFanSpeed, updateFrequency, callerId);
                default:
                    // Returns null for an unknown mount type, consistent with
                    // GetFanControlEnableValueItem.
                    return null;
            }
        }

        /// <inheritdoc/>
        public ValueItem GetWaterValveSelectValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            // Bound to the same item that SetWaterValveSelection and GetWaterValveSelection use,
            // so its values are the raw UInt16 selections.
            return GetValueItem(_waterValveSelect, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public override Boolean InitObjectItems()
        {
            // All object items of this class come from the same functions group, so one constant
            // feeds every lookup.
            const EFunctionsGroups functionsGroup = EFunctionsGroups.real_ManualControlAndFiltering;
            // The repository is fetched as a shared instance. Each lookup below is keyed by the
            // base class's DeviceType, the functions group and one EFunctionObject.
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;

            // Collects the first handled exception so that the reset and the false result happen
            // in one place after the try block.
            Exception exception = null;

            try
            {
                // Starting from a cleared state lets InitObjectItems be called again without stale
                // items or duplicate dictionary keys.
                ResetObjectItems();
                // The analog maps are filled before any field, so a failed channel lookup stops
                // the method before any field is set.
                InitAnalogInputObjectItems(functionsGroup);
                InitAnalogOutputObjectItems(functionsGroup);
                // The fields are assigned one after another, and a throw partway leaves the
                // earlier ones set until the reset below clears them.
                _analogOutputsControlEnable = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogOutputControlEnable);
                _analogInputsControlEnable = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogInputControlEnable);
                _digitalOutputsControlEnableGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_OutputControlEnable_Group1);
                _digitalOutputsControlDisableGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_OutputControlDisable_Group1);
                _digitalOutputsSetValuesGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_OutputSet_Group1);
                _digitalOutputsClearValuesGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_OutputClear_Group1);
                _digitalInputsControlEnableGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_InputControlEnable_Group1);
                _digitalInputsControlDisableGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_InputControlDisable_Group1);
                _digitalInputsSetValuesGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_InputSet_Group1);
                _digitalInputsClearValuesGroup1 = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_InputClear_Group1);
                _fanControlEnable = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_Fan_Enable);
                _fanSpeed = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_Fan_Speed);
                _optionalFanControlEnable = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_Option_FanEnable);
                _optionalFanSpeed = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_Option_FanSpeed);
                // Reaching this line means every lookup returned without a handled exception, and
                // the method returns true.
                _waterValveSelect = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_WaterValveSelect);
            }
            catch (ArgumentException ex) { exception = ex; }
            catch (ValueItemException ex) { exception = ex; }

            // On a failed lookup everything is reset, so the object is either fully initialized or
            // fully empty and never half mapped. Only ArgumentException and ValueItemException are
            // handled; any other exception propagates without a reset.
            if (exception != null)
            {
                // Clears the fields and map entries assigned before the failing lookup.
                ResetObjectItems();
                // False tells the caller that no object item is available. The caught exception
                // itself is not passed on.
                return false;
            }
            return true;
        }

        /// <inheritdoc/>
        public override void ResetObjectItems()
        {
            // Emptying the maps makes every analog channel method throw ValueItemException until
            // the next successful initialization.
            _analogInputObjectItems.Clear();
            _analogOutputObjectItems.Clear();

            // Every field set by InitObjectItems is cleared here, so this list must stay in step
            // with the assignments there.
            _analogOutputsControlEnable = null;
            _analogInputsControlEnable = null;
            _digitalOutputsControlEnableGroup1 = null;
            _digitalOutputsControlDisableGroup1 = null;
            _digitalOutputsSetValuesGroup1 = null;
            _digitalOutputsClearValuesGroup1 = null;
            _digitalInputsControlEnableGroup1 = null;
            _digitalInputsControlDisableGroup1 = null;
            _digitalInputsSetValuesGroup1 = null;
            _digitalInputsClearValuesGroup1 = null;
            _fanControlEnable = null;
            _fanSpeed = null;
            _optionalFanControlEnable = null;
            _optionalFanSpeed = null;
            _waterValveSelect=null;
        }

        /// <summary>
        /// Fills the input channel map from four fixed EFunctionObject values. It is called only
        /// from InitObjectItems, inside its try block.
        /// </summary>
        private void InitAnalogInputObjectItems(EFunctionsGroups functionsGroup)
        {
            // Fetched again locally, so the helper depends only on its functionsGroup argument and
            // DeviceType.
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
            // Clearing first keeps the Add calls below from throwing on duplicate keys when
            // initialization runs again.
            _analogInputObjectItems.Clear();

            // Each enum value maps to the object with the same channel number; keep the pairs
            // aligned when adding channels.
            IDeviceObjectItem objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogInput_Input_1);
            // Dictionary.Add throws ArgumentException on a duplicate key, which InitObjectItems
            // would catch and turn into a reset and a false result.
            _analogInputObjectItems.Add(AnalogInput.AnalogInput1, objectItem);
            
            objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogInput_Input_2);
            _analogInputObjectItems.Add(AnalogInput.AnalogInput2, objectItem);
            
            objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogInput_Input_3);
            _analogInputObjectItems.Add(AnalogInput.AnalogInput3, objectItem);
            
            objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogInput_Input_4);
            _analogInputObjectItems.Add(AnalogInput.AnalogInput4, objectItem);
        }

        /// <summary>
        /// Same four-channel pattern as the input helper, filling the output map instead.
        /// </summary>
        private void InitAnalogOutputObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
            // Clearing first keeps the Add calls below from throwing on duplicate keys when
            // initialization runs again.
            _analogOutputObjectItems.Clear();

            IDeviceObjectItem objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogOutput_Output_1);
            // If a later channel lookup throws, the entries already added stay until
            // InitObjectItems calls ResetObjectItems.
            _analogOutputObjectItems.Add(AnalogOutput.AnalogOutput1, objectItem);
            
            objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogOutput_Output_2);
            _analogOutputObjectItems.Add(AnalogOutput.AnalogOutput2, objectItem);
            
            objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogOutput_Output_3);
            _analogOutputObjectItems.Add(AnalogOutput.AnalogOutput3, objectItem);
            
            objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualControlAndFiltering_AnalogOutput_Output_4);
            _analogOutputObjectItems.Add(AnalogOutput.AnalogOutput4, objectItem);
        }

        /// <summary>
        /// Shared by EnableAnalogInputControl and DisableAnalogInputControl, so both write the same
        /// item with the same 1 or 0 encoding.
        /// </summary>
        private bool EnableAnalogInputControl(bool enable, Byte callerId)
        {
            // The device expects 1 for enabled and 0 for disabled, and reads treat any nonzero
            // value as enabled.
            UInt16 value = (UInt16) (enable ? 1 : 0);
            // Written as UInt16, the same width that IsAnalogInputControlEnabled reads.
            WriteValue(_analogInputsControlEnable, value, callerId);
            return true;
        }

        /// <summary>
        /// Output counterpart of the input helper, writing the analog outputs' enable item instead.
        /// </summary>
        private bool EnableAnalogOutputControl(bool enable, Byte callerId)
        {
            UInt16 value = (UInt16) (enable ? 1 : 0);
            // Written as UInt16 to match IsAnalogOutputControlEnabled.
            WriteValue(_analogOutputsControlEnable, value, callerId);
            return true;
        }

        /// <summary>
        /// Shared by EnableFanControl and DisableFanControl. The mount type selects the static or
        /// the optional fan's enable item.
        /// </summary>
        private bool EnableFanControl(FanMountType fanMountType, Boolean enable, Byte callerId)
        {
            // A fan mount type other than Static or Optional leaves the object item null, and that
            // null is what gets written.
            IDeviceObjectItem fanObjectItem = null;
            switch (fanMountType)
            {
                case FanMountType.Static:
                    fanObjectItem = _fanControlEnable;
                    break;
                case FanMountType.Optional:
                    fanObjectItem = _optionalFanControlEnable;
                    break;
            }

            // Encodes the flag as UInt16 1 or 0, the same width that IsFanControlEnabled reads
            // back.
            UInt16 value = (UInt16) (enable ? 1 : 0);
            WriteValue(fanObjectItem, value, callerId);
            // True is returned once WriteValue returns, as in the other write helpers.
            return true;
        }
    }
}
