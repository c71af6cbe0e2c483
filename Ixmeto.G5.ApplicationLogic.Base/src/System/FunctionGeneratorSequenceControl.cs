/*
 * Exposes a device's function generator sequence as typed get and set calls over object-directory
 * entries of the FunctionGenerator group. The constructor resolves one IDeviceObjectItem per
 * setting through DeviceObjectItemRepository. Each accessor then reads or writes its entry through
 * the inherited ReadValue and WriteValue, passing the caller id along. Raw ushort or short values
 * become enums through EnumParser with a fixed fallback member. The ValueItem getters hand out the
 * same entries for monitoring at a chosen update frequency. Accessors rely on InitObjectItems
 * having resolved the entries; after a caught lookup failure, ResetObjectItems has set most of
 * them to null.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Implements the control and the monitoring interface on one object, so a control call and its
    /// monitored ValueItem always go through the same resolved entry.
    /// </summary>
    public sealed class FunctionGeneratorSequenceControl : DataMonitoring, IFunctionGeneratorSequenceControl, IFunctionGeneratorSequenceControlMonitoring
    {
        /// <summary>
        /// Each field holds the entry that InitObjectItems resolved for DeviceType, and the getter,
        /// setter and ValueItem getter of one quantity share that field.
        /// </summary>
        private IDeviceObjectItem _functionGeneratorEnableObjectItem;
        private IDeviceObjectItem _sweepDelayObjectItem;
        private IDeviceObjectItem _sweepFunctionRepeatCountObjectItem;
        private IDeviceObjectItem _triggerModeObjectItem;
        private IDeviceObjectItem _manualTriggerObjectItem;
        private IDeviceObjectItem _pauseObjectItem;
        private IDeviceObjectItem _terminationBehaviorObjectItem;
        private IDeviceObjectItem _stopObjectItem;
        private IDeviceObjectItem _legacyStateObjectItem;
        private IDeviceObjectItem _cycleTimeObjectItem;
        /// <summary>
        /// Backs the physical quantity calls despite the entry's name. It is a separate entry from
        /// the FunctionGeneratorEnable one that Enable, Disable and IsEnabled use.
        /// </summary>
        private IDeviceObjectItem _functionEnableObjectItem;
        private IDeviceObjectItem _stateObjectItem;
        private IDeviceObjectItem _commandObjectItem;
        /// <summary>
        /// The two frequency entries are only read here: they have getters and ValueItem getters
        /// but no setters.
        /// </summary>
        private IDeviceObjectItem _minimumFrequencyObjectItem;
        private IDeviceObjectItem _maximumFrequencyObjectItem;

        /// <summary>
        /// Runs InitObjectItems at construction and ignores its bool result, so an instance exists
        /// even when the lookup failed.
        /// </summary>
        private FunctionGeneratorSequenceControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Targets TopCon5Io's local device and board ids and takes the device type from topConIo;
        /// that device type selects which entries InitObjectItems resolves.
        /// </summary>
        public FunctionGeneratorSequenceControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Enable and Disable both go through the private Enable(bool, byte), which writes 1 or 0
        /// to the FunctionGeneratorEnable entry.
        /// </summary>
        public bool Enable(byte callerId)
        {
            return Enable(true, callerId);
        }

        public bool Disable(byte callerId)
        {
            return Enable(false, callerId);
        }

        public bool IsEnabled(byte callerId)
        {
            ushort actualValue = 0;
            // Any nonzero raw value counts as enabled, for example 2 gives true. If the read
            // leaves actualValue unchanged, the result is false.
            ReadValue(_functionGeneratorEnableObjectItem, ref actualValue, callerId);

            return actualValue > 0;
        }

        /// <summary>
        /// This reads the object named FunctionEnable and maps it to a physical quantity. A raw
        /// value outside the enum falls back to Current.
        /// </summary>
        public FunctionGeneratorPhysicalQuantity GetPhysicalQuantity(byte callerId)
        {
            ushort value = 0;
            ReadValue(_functionEnableObjectItem, ref value, callerId);

            // Unknown raw values map to Current, so the caller cannot tell a real
            // Current from an unrecognized value.
            return EnumParser.ParseEnum<FunctionGeneratorPhysicalQuantity>(value, FunctionGeneratorPhysicalQuantity.Current);
        }

        public bool SetPhysicalQuantity(FunctionGeneratorPhysicalQuantity physicalQuantity, byte callerId)
        {
            // Writes the enum's numeric value cast to ushort. This call, like every write method
            // in this class, returns true whatever WriteValue does.
            WriteValue(_functionEnableObjectItem, (ushort)physicalQuantity, callerId);
            return true;
        }

        public float GetSweepDelay(byte callerId)
        {
            float value = 0;
            // The delay passes through as a float in both directions; no range is enforced in this
            // class.
            ReadValue(_sweepDelayObjectItem, ref value, callerId);

            return value;
        }

        public bool SetSweepDelay(float delay, byte callerId)
        {
            WriteValue(_sweepDelayObjectItem, delay, callerId);
            return true;
        }

        public uint GetSweepFunctionRepeatCount(byte callerId)
        {
            // The repeat count is an unsigned 32-bit value, so negative counts cannot be passed.
            // If the read leaves value unchanged, the result is 0.
            uint value = 0;
            ReadValue(_sweepFunctionRepeatCountObjectItem, ref value, callerId);

            return value;
        }

        public bool SetSweepFunctionRepeatCount(uint repeats, byte callerId)
        {
            WriteValue(_sweepFunctionRepeatCountObjectItem, repeats, callerId);
            return true;
        }

        public FunctionGeneratorTriggerMode GetTriggerMode(byte callerId)
        {
            ushort value = 0;
            ReadValue(_triggerModeObjectItem, ref value, callerId);

            // Unrecognized raw trigger modes fall back to VoltageOn.
            return EnumParser.ParseEnum<FunctionGeneratorTriggerMode>(value, FunctionGeneratorTriggerMode.VoltageOn);
        }

        public bool SetTriggerMode(FunctionGeneratorTriggerMode triggerMode, byte callerId)
        {
            WriteValue(_triggerModeObjectItem, (ushort)triggerMode, callerId);
            return true;
        }

        public bool Trigger(byte callerId)
        {
            ushort trigger = 1;
            // Writes 1 to the manual trigger entry on every call; nothing in this class writes it
            // back to 0.
            WriteValue(_manualTriggerObjectItem, trigger, callerId);

            return true;
        }

        public bool Suspend(byte callerId)
        {
            ushort pause = 1;
            // Suspend writes 1 and Resume writes 0 to the same pause entry that IsSuspended reads.
            // Any nonzero pause value therefore reports suspended.
            WriteValue(_pauseObjectItem, pause, callerId);

            return true;
        }

        public bool Resume(byte callerId)
        {
            ushort pause = 0;
            WriteValue(_pauseObjectItem, pause, callerId);

            return true;
        }

        public bool IsSuspended(byte callerId)
        {
            ushort pause = 0;
            ReadValue(_pauseObjectItem, ref pause, callerId);

            return pause > 0;
        }

        public FunctionGeneratorSequenceFinishBehaviour GetSequenceFinishBehaviour(byte callerId)
        {
            ushort terminationBehaviour = 0;
            ReadValue(_terminationBehaviorObjectItem, ref terminationBehaviour, callerId);

            // Unrecognized values fall back to HoldLevel.
            return EnumParser.ParseEnum<FunctionGeneratorSequenceFinishBehaviour>(terminationBehaviour, FunctionGeneratorSequenceFinishBehaviour.HoldLevel);
        }

        public bool SetSequenceFinishBehaviour(FunctionGeneratorSequenceFinishBehaviour behaviour, byte callerId)
        {
            WriteValue(_terminationBehaviorObjectItem, (ushort)behaviour, callerId);
            return true;
        }

        public bool Stop(byte callerId)
        {
            ushort stop = 1;
            // Stop writes 1 to its own entry and does not touch the pause or enable entries.
            WriteValue(_stopObjectItem, stop, callerId);
            return true;
        }

        public FunctionGeneratorLegacyState GetLegacyState(byte callerId)
        {
            // Seeded with NotStarted, so NotStarted is the result both when the read leaves
            // legacyState unchanged and when the raw value is not a defined member.
            ushort legacyState = (ushort)FunctionGeneratorLegacyState.NotStarted;
            ReadValue(_legacyStateObjectItem, ref legacyState, callerId);

            return EnumParser.ParseEnum<FunctionGeneratorLegacyState>(legacyState, FunctionGeneratorLegacyState.NotStarted);
        }

        public float GetCycleTime(byte callerId)
        {
            float cycleTime = 0;
            // Cycle time is only read in this class; besides this getter there is only
            // GetCycleTimeValueItem.
            ReadValue(_cycleTimeObjectItem, ref cycleTime, callerId);

            return cycleTime;
        }

        /// <summary>
        /// The state object is read as a signed short, unlike the other enum objects, which are
        /// ushort. Unknown values map to Disabled.
        /// </summary>
        public FunctionGeneratorState GetState(byte callerId)
        {
            short functionGeneratorState = 0;
            ReadValue(_stateObjectItem, ref functionGeneratorState, callerId);

            return EnumParser.ParseEnum<FunctionGeneratorState>(functionGeneratorState, FunctionGeneratorState.Disabled);
        }

        public bool SetCommand(FunctionGeneratorCommand command, byte callerId)
        {
            // Commands are written to the Command entry, which is separate from the State entry
            // that GetState reads. This method does not wait for State to change.
            WriteValue(_commandObjectItem, (ushort)command, callerId);
            return true;
        }

        public float GetMinimumFrequency(byte callerId)
        {
            float value = 0;
            ReadValue(_minimumFrequencyObjectItem, ref value, callerId);

            return value;
        }

        public float GetMaximumFrequency(byte callerId)
        {
            float value = 0;
            ReadValue(_maximumFrequencyObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Each ValueItem getter wraps one entry through the inherited GetValueItem at the
        /// requested update frequency. The entry is the same one the matching read or write method
        /// uses.
        /// </summary>
        public ValueItem GetEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_functionGeneratorEnableObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Uses the FunctionEnable entry, the same one as GetPhysicalQuantity, not the
        /// FunctionGeneratorEnable entry that GetEnableValueItem wraps.
        /// </summary>
        public ValueItem GetPhysicalQuantityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_functionEnableObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSweepDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sweepDelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSweepFunctionRepeatCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sweepFunctionRepeatCountObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetTriggerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerModeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetTriggerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_manualTriggerObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSuspendValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_pauseObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceFinishBehaviourValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_terminationBehaviorObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStopValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stopObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLegacyStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_legacyStateObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetCycleTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_cycleTimeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetCommandValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_commandObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetMinimumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumFrequencyObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetMaximumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumFrequencyObjectItem, updateFrequency, callerId);
        }

        public override bool InitObjectItems()
        {
            // Every lookup uses the FunctionGenerator group and the DeviceType fixed at
            // construction, resolved through the repository's shared Instance.
            var functionsGroup = EFunctionsGroups.FunctionGenerator;
            var deviceObjectItemsRepository = DeviceObjectItemRepository.Instance;

            Exception ex = null;

            // Lookups run in field order, and an ArgumentException or ValueItemException stops
            // them at the failing entry. Any other exception type escapes this method and, during
            // construction, the constructor.
            try
            {
                _functionGeneratorEnableObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FunctionGeneratorEnable);
                _sweepDelayObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SweepDelay);
                _sweepFunctionRepeatCountObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SweepFunctionRepeatCount);
                _triggerModeObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TriggerMode);
                _manualTriggerObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ManualTrigger);
                _pauseObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Pause);
                _terminationBehaviorObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SequenceTerminationBehavior);
                _stopObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Stop);
                _legacyStateObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.LegacyState);
                _cycleTimeObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CycleTime);
                _functionEnableObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FunctionEnable);
                _stateObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.State);
                _commandObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Command);
                _minimumFrequencyObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.MinimumFrequency);
                _maximumFrequencyObjectItem = deviceObjectItemsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.MaximumFrequency);
            }
            catch (ArgumentException ae)
            {
                ex = ae;
            }
            catch (ValueItemException re)
            {
                ex = re;
            }

            // After a caught failure, ResetObjectItems nulls the entries it covers, so entries
            // resolved before the failing one are not used. True means all fifteen lookups
            // completed.
            if (ex is not null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// InitObjectItems calls this after a caught lookup failure. Afterwards, accessors whose
        /// field is nulled here pass null to ReadValue, WriteValue or GetValueItem.
        /// </summary>
        public override void ResetObjectItems()
        {
            _functionGeneratorEnableObjectItem = null;
            _sweepDelayObjectItem = null;
            _sweepFunctionRepeatCountObjectItem = null;
            _triggerModeObjectItem = null;
            _manualTriggerObjectItem = null;
            _pauseObjectItem = null;
            _terminationBehaviorObjectItem = null;
            _stopObjectItem = null;
            _legacyStateObjectItem = null;
            _cycleTimeObjectItem = null;
            _functionEnableObjectItem = null;
            _stateObjectItem = null;
            _commandObjectItem = null;
        }

        private bool Enable(bool enable, byte callerId)
        {
            // True maps to 1 and false to 0, which IsEnabled reads back as enabled and disabled.
            ushort value = (ushort)(enable ? 1 : 0);
            WriteValue(_functionGeneratorEnableObjectItem, value, callerId);

            return true;
        }
    }
}
