/*
 * Reads, writes and monitors settings and states of three relay outputs on a device, each backed
 * by device object items from a shared repository. On construction, InitObjectItems builds a
 * two-level map from relay to function object to object item, looking up seven function objects
 * per relay group. A group whose lookup fails stays empty rather than partly filled. Every public
 * accessor first checks that both keys are in that map and throws a ValueItemException with
 * EAcsObjectNotExist if not, then passes the object item to the inherited ReadValue, WriteValue or
 * GetValueItem. ResetObjectItems empties the map, and InitObjectItems calls it first.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Provides access and monitoring for all 3 relay boards. Each relay has the same interface accessed using a <see cref="DigitalRelayOutput"/> parameter.
    /// </summary>
    public sealed class RelayOutputs : DataMonitoring, IRelayOutputs, IRelayOutputsMonitoring
    {
        /// <summary>
        /// Outer key is the relay, inner key the function object. Only InitObjectItems fills it,
        /// with Relay1 to Relay3. An inner dictionary is either complete with all seven entries or
        /// empty, so a missing inner key means the whole group failed to load.
        /// </summary>
        private readonly Dictionary<DigitalRelayOutput, Dictionary<EFunctionObject, IDeviceObjectItem>> _objectItems;

        /// <summary>
        /// Hands the device identity to the base class, then builds the relay map for that device
        /// type.
        /// </summary>
        private RelayOutputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
            G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The map must exist before InitObjectItems runs, because InitObjectItems calls
            // ResetObjectItems, which iterates this field.
            _objectItems = new Dictionary<DigitalRelayOutput, Dictionary<EFunctionObject, IDeviceObjectItem>>();
            // Called here so that every public accessor works straight after construction without
            // a separate initialisation call.
            InitObjectItems();
        }

        /// <summary>
        /// The board id comes from the device's controller board. If GetControllerBoard returns
        /// null, TopCon5Io.LocalBoardId is used instead.
        /// </summary>
        public RelayOutputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Reads the current state of one relay.
        /// </summary>
        public DigitalInputOutputState GetState(DigitalRelayOutput relayOutput, byte callerId)
        {
            // Each accessor checks both the relay key and the function key before indexing.
            // Indexing without these checks would throw KeyNotFoundException instead of a
            // ValueItemException carrying EAcsObjectNotExist, which is the error callers are meant to
            // handle.
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysState))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            UInt16 valueUInt16 = 0;
            // The raw value arrives through the ref buffer, and the parse below works from
            // whatever the buffer holds afterwards.
            ReadValue(_objectItems[relayOutput][EFunctionObject.RelaysState], ref valueUInt16, callerId);

            // ParseEnum is given Inactive as the fallback, which is used when the raw value does not
            // parse to this enum. Because the buffer starts at 0, a read that leaves it unchanged
            // is parsed from 0 and does not reach the fallback.
            return EnumParser.ParseEnum(valueUInt16, DigitalInputOutputState.Inactive);
        }

        /// <summary>
        /// Reads which output function a relay is assigned.
        /// </summary>
        public DigitalOutputFunction GetFunction(DigitalRelayOutput relayOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysFunction))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            UInt16 valueUInt16 = 0;
            ReadValue(_objectItems[relayOutput][EFunctionObject.RelaysFunction], ref valueUInt16, callerId);

            // None is the fallback here, so an unparsable raw value reads as no function rather
            // than raising an error.
            return EnumParser.ParseEnum(valueUInt16, DigitalOutputFunction.None);
        }

        /// <summary>
        /// Writes a new output function. GetFunction reads back from the same object item.
        /// </summary>
        public bool SetFunction(DigitalRelayOutput relayOutput, DigitalOutputFunction function, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysFunction))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            // The enum is written as its numeric value, cast to UInt16.
            WriteValue(_objectItems[relayOutput][EFunctionObject.RelaysFunction], (UInt16)function, callerId);

            // True is the only value returned. Failures can surface only as exceptions, from the
            // key check above or from WriteValue.
            return true;
        }

        /// <summary>
        /// Reads the polarity of the relay's normally open contact.
        /// </summary>
        public RelayPolarity GetNormallyOpenContactPolarity(DigitalRelayOutput relayOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysNormallyOpenContactPolarity))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            UInt16 valueUInt16 = 0;
            ReadValue(_objectItems[relayOutput][EFunctionObject.RelaysNormallyOpenContactPolarity], ref valueUInt16, callerId);

            // An unparsable raw value reads as ActiveOpen.
            return EnumParser.ParseEnum(valueUInt16, RelayPolarity.ActiveOpen);
        }

        /// <summary>
        /// Writes the contact polarity. It uses the same object item that
        /// GetNormallyOpenContactPolarity and its value item read.
        /// </summary>
        public bool SetNormallyOpenContactPolarity(DigitalRelayOutput relayOutput, RelayPolarity polarity, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysNormallyOpenContactPolarity))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            // The polarity is cast to UInt16 and written as is. The return value below is always
            // true.
            WriteValue(_objectItems[relayOutput][EFunctionObject.RelaysNormallyOpenContactPolarity], (UInt16)polarity, callerId);

            return true;
        }

        /// <summary>
        /// [Deprecated] Enables distinction between normal and custom meanings for the digital function state
        /// (digital relay function state = 37).
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        public bool EnableCustomFunctionChange(DigitalRelayOutput relayOutput, byte callerId)
        {
            // Delegates to the private overload with enable set to true. It shares the same
            // EAcsObjectNotExist check as the other accessors.
            return EnableCustomFunctionChange(relayOutput, true, callerId);
        }

        /// <summary>
        /// [Deprecated] Disables distinction between normal and custom meanings for the digital function state (digital relay function state = 37).
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        public bool DisableCustomFunctionChange(DigitalRelayOutput relayOutput, byte callerId)
        {
            // Writes 0 through the private overload. IsCustomFunctionChangeEnabled then reports
            // false for that relay.
            return EnableCustomFunctionChange(relayOutput, false, callerId);
        }

        /// <summary>
        /// [Deprecated] Gets whether a distinction between normal and custom meanings for the digital function state is enabled
        /// (digital relay function state = 37).
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        public bool IsCustomFunctionChangeEnabled(DigitalRelayOutput relayOutput, byte callerId)
        {
            // Uses the same key check as the private write overload, so reads and writes of this
            // flag fail on the same relays.
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelayUserDefinedStateEnable))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            UInt16 valueUInt16 = 0;
            ReadValue(_objectItems[relayOutput][EFunctionObject.RelayUserDefinedStateEnable], ref valueUInt16, callerId);

            // Any non-zero raw value counts as enabled. The private overload writes only 1 or 0,
            // so its writes read back here unchanged.
            return (valueUInt16 != 0);
        }

        /// <summary>
        /// Reads the user-defined state of a relay. This is a separate object item from the one
        /// GetState reads.
        /// </summary>
        public DigitalInputOutputState GetUserDefinedState(DigitalRelayOutput relayOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysUserDefinedState))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            UInt16 valueUInt16 = 0;
            ReadValue(_objectItems[relayOutput][EFunctionObject.RelaysUserDefinedState], ref valueUInt16, callerId);

            // Inactive is the fallback, the same as in GetState.
            return EnumParser.ParseEnum(valueUInt16, DigitalInputOutputState.Inactive);
        }

        /// <summary>
        /// Sets the user-defined state. The return value is always true once the key check passes
        /// and WriteValue returns.
        /// </summary>
        public bool SetUserDefinedState(DigitalRelayOutput relayOutput, DigitalInputOutputState state, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysUserDefinedState))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            // The same object item is read by GetUserDefinedState, so a value written here reads
            // back through that getter's parse, which falls back to Inactive.
            WriteValue(_objectItems[relayOutput][EFunctionObject.RelaysUserDefinedState], (UInt16)state, callerId);

            return true;
        }

        /// <summary>
        /// Reads the user level stored for a relay.
        /// </summary>
        public UserLevelType GetUserLevel(DigitalRelayOutput relayOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysUserLevel))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            // The buffer starts at Undefined (0). If ReadValue leaves it unchanged, the result is
            // Undefined, the same as the parse fallback.
            UInt16 valueUInt16 = (UInt16)UserLevelType.Undefined;
            ReadValue(_objectItems[relayOutput][EFunctionObject.RelaysUserLevel], ref valueUInt16, callerId);

            // Because the buffer and the fallback are both Undefined, a failed parse and an
            // untouched buffer give the same result.
            return EnumParser.ParseEnum(valueUInt16, UserLevelType.Undefined);
        }

        /// <summary>
        /// Writes the user level read back by GetUserLevel and GetUserLevelValueItem.
        /// </summary>
        public bool SetUserLevel(DigitalRelayOutput relayOutput, UserLevelType userLevel, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysUserLevel))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            // Writes the numeric value of the UserLevelType enum as is. Writing
            // UserLevelType.Undefined stores the same code that GetUserLevel uses for its fallback.
            WriteValue(_objectItems[relayOutput][EFunctionObject.RelaysUserLevel], (UInt16)userLevel, callerId);

            return true;
        }

        /// <summary>
        /// Reads whether the relay's normally open contact is currently open or closed. Nothing in
        /// this class writes this value.
        /// </summary>
        public RelayContactState GetNormallyOpenContactState(DigitalRelayOutput relayOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysNormallyOpenContactState))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            UInt16 valueUInt16 = 0;
            ReadValue(_objectItems[relayOutput][EFunctionObject.RelaysNormallyOpenContactState], ref valueUInt16, callerId);

            // An unparsable raw value reads as Open.
            return EnumParser.ParseEnum(valueUInt16, RelayContactState.Open);
        }

        // DataMonitoring interface

        public ValueItem GetStateValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysState))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            // Returns a monitored value item for the state, updated at the requested frequency. It
            // throws EAcsObjectNotExist under the same conditions as GetState.
            return GetValueItem(_objectItems[relayOutput][EFunctionObject.RelaysState], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns a monitored value item for the function setting, over the same object item that
        /// GetFunction and SetFunction use.
        /// </summary>
        public ValueItem GetFunctionValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysFunction))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_objectItems[relayOutput][EFunctionObject.RelaysFunction], updateFrequency, callerId);
        }

        /// <summary>
        /// Same pattern as the other value item getters. The parameter name differs, but the check
        /// and lookup match GetNormallyOpenContactPolarity.
        /// </summary>
        public ValueItem GetNormallyOpenContactPolarityValueItem(DigitalRelayOutput digitalRelayOutput,  IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalRelayOutput) ||
                !_objectItems[digitalRelayOutput].ContainsKey(EFunctionObject.RelaysNormallyOpenContactPolarity))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_objectItems[digitalRelayOutput][EFunctionObject.RelaysNormallyOpenContactPolarity], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns a monitored value item for the flag behind IsCustomFunctionChangeEnabled. Its
        /// raw value is the 16-bit number, so non-zero means enabled.
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        public ValueItem GetEnableCustomFunctionChangeValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelayUserDefinedStateEnable))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_objectItems[relayOutput][EFunctionObject.RelayUserDefinedStateEnable], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns a monitored value item for the user-defined state object item.
        /// </summary>
        public ValueItem GetUserDefinedStateValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysUserDefinedState))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_objectItems[relayOutput][EFunctionObject.RelaysUserDefinedState], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns a monitored value item for the user level. It throws EAcsObjectNotExist under
        /// the same conditions as GetUserLevel.
        /// </summary>
        public ValueItem GetUserLevelValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysUserLevel))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_objectItems[relayOutput][EFunctionObject.RelaysUserLevel], updateFrequency, callerId);
        }

        /// <summary>
        /// Returns a monitored value item for the contact state. This lets callers follow changes
        /// instead of polling GetNormallyOpenContactState.
        /// </summary>
        public ValueItem GetNormallyOpenContactStateValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelaysNormallyOpenContactState))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            return GetValueItem(_objectItems[relayOutput][EFunctionObject.RelaysNormallyOpenContactState], updateFrequency, callerId);
        }

        /// <summary>
        /// Rebuilds the whole map from the repository. Each relay maps to a fixed function group,
        /// Relay1 to FgRelays1 and so on.
        /// </summary>
        public override bool InitObjectItems()
        {
            // Emptying the map first is required. Dictionary.Add throws on a key that already
            // exists, so a second call would otherwise fail on Relay1.
            ResetObjectItems();

            // Each group lookup is independent, so a failure in FgRelays1 does not stop Relay2 or
            // Relay3 from loading.
            var objectItemsGroup = EFunctionsGroups.FgRelays1;
            var groupObjectItems = InitObjectItemGroup(objectItemsGroup);
            // A relay is added even when its group lookup failed, with an empty inner dictionary.
            // The public methods therefore find the relay key but not the function key, and throw
            // EAcsObjectNotExist.
            _objectItems.Add(DigitalRelayOutput.Relay1, groupObjectItems);

            // Relay2 follows the same pattern. It is added with an empty inner dictionary if its
            // group fails.
            objectItemsGroup = EFunctionsGroups.FgRelays2;
            groupObjectItems = InitObjectItemGroup(objectItemsGroup);
            _objectItems.Add(DigitalRelayOutput.Relay2, groupObjectItems);

            // Relay3 is the last relay added. After this the outer map always holds exactly three
            // keys.
            objectItemsGroup = EFunctionsGroups.FgRelays3;
            groupObjectItems = InitObjectItemGroup(objectItemsGroup);
            _objectItems.Add(DigitalRelayOutput.Relay3, groupObjectItems);

            // True is the only value returned. A group that failed to load does not show here,
            // only later as EAcsObjectNotExist from the accessors.
            return true;
        }

        /// <summary>
        /// Clears each inner dictionary before the outer one. After this call every public accessor
        /// throws EAcsObjectNotExist until InitObjectItems runs again.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clears the inner dictionaries that are still referenced from the map.
            foreach (var deviceNumDictionary in _objectItems)
                deviceNumDictionary.Value.Clear();

            // After this the outer dictionary holds no relays, so the ContainsKey check on the
            // relay fails first in every accessor.
            _objectItems.Clear();
        }
        
        /// <summary>
        /// Looks up the seven relay function objects for one group and device type. It returns
        /// either all of them or an empty dictionary.
        /// </summary>
        private Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            // The repository is a shared singleton, and lookups are keyed by device type, group
            // and function object.
            var objectItemRepository = DeviceObjectItemRepository.Instance;

            // Each call creates a fresh dictionary, so every relay owns its own inner map.
            var objectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();
            // Only whether this is null matters later. The exception itself is not rethrown or
            // logged here.
            Exception lastException = null;

            // The lookups run in a fixed order. If one throws, the ones after it are skipped, and
            // the cleanup below discards the ones before it.
            try
            {
                // DeviceType is inherited from the base class and is fixed by the constructor
                // arguments.
                var functionObject = EFunctionObject.RelaysState;
                var objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject,objectItem );

                functionObject = EFunctionObject.RelaysFunction;
                objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);

                functionObject = EFunctionObject.RelaysNormallyOpenContactPolarity;
                objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);

                functionObject = EFunctionObject.RelayUserDefinedStateEnable;
                objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);

                functionObject = EFunctionObject.RelaysUserDefinedState;
                objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);

                functionObject = EFunctionObject.RelaysUserLevel;
                objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);

                functionObject = EFunctionObject.RelaysNormallyOpenContactState;
                objectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItems.Add(functionObject, objectItem);
            }
            catch (ArgumentException exception)
            {
                // ArgumentException is caught from both the repository lookup and Dictionary.Add.
                lastException = exception;
            }
            catch (ValueItemException exception)
            {
                // ValueItemException from the repository is also absorbed. Any other exception
                // type propagates out of InitObjectItems and the constructor.
                lastException = exception;
            }

            // For example, if RelaysUserLevel fails, the first four entries already added are
            // removed. Partial groups never reach the map.
            if (lastException != null)
            {
                objectItems.Clear();
            }

            // An empty result is a valid return value. It makes every accessor for that relay
            // throw EAcsObjectNotExist.
            return objectItems;
        }

        /// <summary>
        /// Shared write path for EnableCustomFunctionChange and DisableCustomFunctionChange.
        /// </summary>
        private bool EnableCustomFunctionChange(DigitalRelayOutput relayOutput, bool enable, byte callerId)
        {
            if (!_objectItems.ContainsKey(relayOutput) ||
                !_objectItems[relayOutput].ContainsKey(EFunctionObject.RelayUserDefinedStateEnable))
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

            // The flag is stored as 1 or 0 in a 16-bit value.
            UInt16 valueUInt16 = (enable ? (UInt16)1 : (UInt16)0);
            WriteValue(_objectItems[relayOutput][EFunctionObject.RelayUserDefinedStateEnable], valueUInt16, callerId);

            // True is the only value returned, as in the other setters.
            return true;
        }
    }
}
