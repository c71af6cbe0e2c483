/*
 * Exposes six digital outputs of a device as typed getters, setters and value items, each backed
 * by a device object item fetched from a shared repository. Construction builds a two-level map
 * from output to function object to object item, with one group per output. Every public call
 * first checks that map, then reads or writes a raw ushort through the base class, and getters
 * convert the result to an enum with a fixed fallback. A group whose lookup failed is kept as an
 * empty entry, so every call for that output throws the not-supported exception instead of
 * reaching the device. InitObjectItems can rebuild the map at any time, because it resets the map
 * before adding to it.
 */
using System;
using System.Collections.Generic;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Utilities.Generics;


namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Implements <see cref="IDigitalOutputs"/>
    /// </summary>
    public sealed class DigitalOutputs : DataMonitoring, IDigitalOutputs, IDigitalOutputsMonitoring
    {
        #region ctor
        /// <summary>
        /// Private ctor not used as API builder (requires multiple initialization steps)
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="deviceType"></param>
        /// <param name="deviceId"></param>
        /// <param name="boardId"></param>
        private DigitalOutputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The map has to exist before InitObjectItems runs on the next line, because that call
            // starts with ResetObjectItems, which iterates it.
            _objectItems = new Dictionary<DigitalOutput, Dictionary<EFunctionObject, IDeviceObjectItem>>();

            // Builds all six output groups during construction, so a new instance can be used
            // without a separate init call; exceptions other than the two caught in
            // InitObjectItemGroup escape from this constructor.
            InitObjectItems();
        }

        /// <summary>
        /// Public ctor used as API builder
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="device"></param>
        public DigitalOutputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }
        #endregion

        #region Public members
        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetState"/>
        /// </summary>
        public Common.DigitalInputOutputState GetState(DigitalOutput digitalOutput, byte callerId)
        {
            // Both levels are checked. The outer key is missing only for an output that was never
            // added. A present output with an empty inner map means its whole group failed lookup.
            // Both cases lead to the same exception.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_STATE))
            {
                // The exception carries EAcsObjectNotExist as its result code, so callers can
                // filter on that code the way DigitalRelayOutputFunctions filters on
                // ETalkResultParameterNotExist.
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // ReadValue receives this by ref; if the read leaves it unchanged, zero is what gets
            // parsed.
            ushort value = 0;
            // callerId is passed through unchanged to the base read; this class never interprets
            // it.
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_STATE], ref value, callerId);

            // A raw value that does not map to a state returns Unknown instead of throwing.
            return EnumParser.ParseEnum<Common.DigitalInputOutputState>(value, Common.DigitalInputOutputState.Unknown);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetDirection"/>
        /// </summary>
        public Common.DigitalInputOutputDirection GetDirection(DigitalOutput digitalOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_DIRECTION))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            ushort value = 0;
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_DIRECTION], ref value, callerId);

            // A raw value that does not map to a direction returns Unknown.
            return EnumParser.ParseEnum<Common.DigitalInputOutputDirection>(value, Common.DigitalInputOutputDirection.Unknown);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsSet.SetDirection"/>
        /// </summary>
        public bool SetDirection(DigitalOutput digitalOutput, Common.DigitalInputOutputDirection direction, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_DIRECTION))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // No mapping table sits between the enum and the device: the member's numeric value is
            // written as is, and GetDirection parses it back with ParseEnum.
            WriteValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_DIRECTION], (ushort)direction, callerId);

            // The method returns true whenever WriteValue returns without throwing, so callers
            // learn of a failed write only through an exception; the other setters follow the same
            // rule.
            return true;
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetFunction"/>
        /// </summary>
        public DigitalOutputFunction GetFunction(DigitalOutput digitalOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_FUNCTION))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            ushort value = 0;
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_FUNCTION], ref value, callerId);

            // Unlike the state and direction getters, an unmapped raw value falls back to None, so
            // a returned None does not prove the device holds the numeric value of None itself.
            return EnumParser.ParseEnum<DigitalOutputFunction>(value, DigitalOutputFunction.None);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsSet.SetFunction"/>
        /// </summary>
        public bool SetFunction(DigitalOutput digitalOutput, DigitalOutputFunction function, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_FUNCTION))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Example: SetFunction writes (ushort)function, and GetFunction maps that number back
            // to the same member; a raw number with no matching member would read back as None.
            WriteValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_FUNCTION], (ushort)function, callerId);

            return true;
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetPolarity"/>
        /// </summary>
        public Common.DigitalInputOutputPolarity GetPolarity(DigitalOutput digitalOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_POLARITY))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            ushort value = 0;
            // Same read path as the other getters; only the fallback member differs.
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_POLARITY], ref value, callerId);

            // The fallback here is ActiveHigh, not an unknown value, so a device value that does
            // not map reads as active high.
            return EnumParser.ParseEnum<Common.DigitalInputOutputPolarity>(value, Common.DigitalInputOutputPolarity.ActiveHigh);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsSet.SetPolarity"/>
        /// </summary>
        public bool SetPolarity(DigitalOutput digitalOutput, Common.DigitalInputOutputPolarity polarity, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_POLARITY))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            WriteValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_POLARITY], (ushort)polarity, callerId);

            return true;
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsSet.EnableCustomFunctionChange"/>
        /// </summary>
        [global::System.Obsolete("This method is deprecated and will be removed in future versions.")]
        public bool EnableCustomFunctionChange(DigitalOutput digitalOutput, byte callerId) =>
            EnableCustomFunctionChange(digitalOutput, true, callerId);

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsSet.DisableCustomFunctionChange"/>
        /// </summary>
        [global::System.Obsolete("This method is deprecated and will be removed in future versions.")]
        public bool DisableCustomFunctionChange(DigitalOutput digitalOutput, byte callerId) =>
            EnableCustomFunctionChange(digitalOutput, false, callerId);

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.IsCustomFunctionChangeEnabled"/>
        /// </summary>
        [global::System.Obsolete("This method is deprecated and will be removed in future versions.")]
        public bool IsCustomFunctionChangeEnabled(DigitalOutput digitalOutput, byte callerId)
        {
            // This obsolete member still depends on the ENABLE_CUSTOM_FUNCTION_CHANGE lookup in
            // InitObjectItemGroup. If that lookup were removed there, these members would throw
            // the not-supported exception for every output.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            ushort value = 0;
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE], ref value, callerId);

            // Any nonzero raw value counts as enabled, so 1 and 2 both give true and only 0 gives
            // false.
            return value != 0;
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetUserDefinedState"/>
        /// </summary>
        public Common.DigitalInputOutputState GetUserDefinedState(DigitalOutput digitalOutput, byte callerId)
        {
            // Uses the same enum and fallback as GetState but a separate object item, so the
            // user-defined value and the current state are read and written independently.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_DEFINED_STATE))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            ushort value = 0;
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_DEFINED_STATE], ref value, callerId);

            // A raw value that does not map to a state returns Unknown.
            return EnumParser.ParseEnum<Common.DigitalInputOutputState>(value, Common.DigitalInputOutputState.Unknown);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsSet.SetUserDefinedState"/>
        /// </summary>
        public bool SetUserDefinedState(DigitalOutput digitalOutput, Common.DigitalInputOutputState state, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_DEFINED_STATE))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The plain state item has no setter in this class; this is the only state value it
            // writes.
            WriteValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_DEFINED_STATE], (ushort)state, callerId);

            return true;
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetUserLevel"/>
        /// </summary>
        public Common.UserLevelType GetUserLevel(DigitalOutput digitalOutput, byte callerId)
        {
            // Same two-level check as the other members; the user level has its own object item in
            // each output group.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_LEVEL))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Starts at Advanced rather than 0, so if the read leaves the value
            // unchanged, the result is the same as the parse fallback.
            ushort value = (ushort)Common.UserLevelType.Advanced;
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_LEVEL], ref value, callerId);

            // A raw value that does not map to a user level also returns Advanced.
            return EnumParser.ParseEnum<Common.UserLevelType>(value, Common.UserLevelType.Advanced);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsSet.SetUserLevel"/>
        /// </summary>
        public bool SetUserLevel(DigitalOutput digitalOutput, Common.UserLevelType userLevel, byte callerId)
        {
            // A missing mapping throws before any write is attempted, so nothing reaches the
            // device for an unsupported output.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_LEVEL))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }
            WriteValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_LEVEL], (ushort)userLevel, callerId);

            return true;
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetPinLevel"/>
        /// </summary>
        public Common.DigitalInputOutputPinLevel GetPinLevel(DigitalOutput digitalOutput, byte callerId)
        {
            // Pin level has only a getter and a value item; this class offers no way to write it.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_PIN_LEVEL))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            ushort value = 0;
            ReadValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_PIN_LEVEL], ref value, callerId);

            // A raw value that does not map to a pin level returns Unknown.
            return EnumParser.ParseEnum<Common.DigitalInputOutputPinLevel>(value, Common.DigitalInputOutputPinLevel.Unknown);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetStateValueItem"/>
        /// </summary>
        public ValueItem GetStateValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Value items use the same object item as the matching getter, so a caller can choose
            // between a one-off read and a value item requested at updateFrequency; how that item
            // is built is up to the base GetValueItem.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_STATE))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // No enum conversion or fallback is applied here, unlike GetState, so whoever consumes
            // the value item handles the raw number.
            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_STATE], updateFrequency, callerId);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetDirectionValueItem"/>
        /// </summary>
        public ValueItem GetDirectionValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_DIRECTION))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_DIRECTION], updateFrequency, callerId);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetFunctionValueItem"/>
        /// </summary>
        public ValueItem GetFunctionValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_FUNCTION))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_FUNCTION], updateFrequency, callerId);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetPolarityValueItem"/>
        /// </summary>
        public ValueItem GetPolarityValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_POLARITY))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_POLARITY], updateFrequency, callerId);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetEnableCustomFunctionChangeValueItem"/>
        /// </summary>
        [global::System.Obsolete("This method is deprecated and will be removed in future versions.")]
        public ValueItem GetEnableCustomFunctionChangeValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Like the other obsolete members, this fails for an output whose group is empty, even
            // though the item serves only deprecated calls.
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE], updateFrequency, callerId);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetUserDefinedStateValueItem"/>
        /// </summary>
        public ValueItem GetUserDefinedStateValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_DEFINED_STATE))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_DEFINED_STATE], updateFrequency, callerId);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetUserLevelValueItem"/>
        /// </summary>
        public ValueItem GetUserLevelValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_LEVEL))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_LEVEL], updateFrequency, callerId);
        }

        /// <summary>
        /// Refer to <see cref="IDigitalOutputsGet.GetPinLevelValueItem"/>
        /// </summary>
        public ValueItem GetPinLevelValueItem(DigitalOutput digitalOutput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(digitalOutput) || !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_PIN_LEVEL))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_PIN_LEVEL], updateFrequency, callerId);
        }
        #endregion

        #region Override members from base class
        /// <summary>
        /// Refer to <see cref="DeviceObject.InitObjectItems"/>
        /// </summary>
        /// <returns></returns>
        public override bool InitObjectItems()
        {
            // Clearing first is required because the Add calls below throw ArgumentException on a
            // key that is already present. A second InitObjectItems call would otherwise hit that
            // at DigitalOutput1, and this method does not catch it.
            ResetObjectItems();

            // Digital out 1
            EFunctionsGroups functionsGroup = EFunctionsGroups.DigitalOutput1;
            // Each output gets an entry even when its group comes back empty. GetState and the
            // rest then find the outer key but an empty inner map, and throw the not-supported
            // exception for that output only.
            Dictionary<EFunctionObject, IDeviceObjectItem> objectItemsGroup = InitObjectItemGroup(functionsGroup);
            _objectItems.Add(DigitalOutput.DigitalOutput1, objectItemsGroup);

            // Digital out 2
            functionsGroup = EFunctionsGroups.DigitalOutput2;
            objectItemsGroup = InitObjectItemGroup(functionsGroup);
            // Outputs are independent: a failed lookup for DigitalOutput2 empties only its own
            // group and does not stop DigitalOutput3 to 6 from being built.
            _objectItems.Add(DigitalOutput.DigitalOutput2, objectItemsGroup);

            // Digital out 3
            functionsGroup = EFunctionsGroups.DigitalOutput3;
            objectItemsGroup = InitObjectItemGroup(functionsGroup);
            _objectItems.Add(DigitalOutput.DigitalOutput3, objectItemsGroup);

            // Digital out 4
            functionsGroup = EFunctionsGroups.DigitalOutput4;
            objectItemsGroup = InitObjectItemGroup(functionsGroup);
            _objectItems.Add(DigitalOutput.DigitalOutput4, objectItemsGroup);

            // Digital out 5
            functionsGroup = EFunctionsGroups.DigitalOutput5;
            objectItemsGroup = InitObjectItemGroup(functionsGroup);
            _objectItems.Add(DigitalOutput.DigitalOutput5, objectItemsGroup);

            // Digital out 6
            functionsGroup = EFunctionsGroups.DigitalOutput6;
            objectItemsGroup = InitObjectItemGroup(functionsGroup);
            _objectItems.Add(DigitalOutput.DigitalOutput6, objectItemsGroup);

            // Always returns true, even when every group came back empty. The result does not show
            // which outputs are usable; only the exceptions from the public members reveal that.
            return true;
        }

        /// <summary>
        /// Creates the needed object items used from this digital input/output group to provide / receive data. 
        /// Depends on the available device specific object items and the occurred communication failures
        /// </summary>
        /// <param name="functionsGroup"></param>
        /// <returns></returns>
        private Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            // The repository is reached through its static Instance property. Lookups are keyed by
            // this device's DeviceType, the output's functions group and the function object.
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            // A fresh dictionary per call keeps each output's map separate; InitObjectItems stores
            // it directly as the inner map.
            Dictionary<EFunctionObject, IDeviceObjectItem> objectItemsGroup = new Dictionary<EFunctionObject, IDeviceObjectItem>();

            // Serves only as a flag that one of the two caught exception types occurred; the
            // exception object is not used otherwise.
            Exception providedException = null;
            // Only ArgumentException and ValueItemException are caught. Any other exception type
            // propagates out of InitObjectItems and, during construction, out of the constructor,
            // leaving the later outputs unbuilt.
            try
            {
                // The eight lookups run in a fixed order and stop at the first one that throws.
                // For example, if POLARITY is missing for this device type, STATE, DIRECTION and
                // FUNCTION are already in the map at that point, and the Clear below removes them.
                EFunctionObject functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_STATE;
                IDeviceObjectItem devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);

                functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_DIRECTION;
                devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);

                functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_FUNCTION;
                devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);

                functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_POLARITY;
                devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);

                // This lookup is required for every group even though only obsolete members use
                // it: if it throws, the whole output becomes unsupported, not just those members.
                functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE;
                devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);

                functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_DEFINED_STATE;
                devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);

                functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_USER_LEVEL;
                devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);

                functionObject = EFunctionObject.DIGITAL_INPUT_OUTPUT_PIN_LEVEL;
                devObjItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                objectItemsGroup.Add(functionObject, devObjItem);
            }
            catch (global::System.ArgumentException ex)
            {
                // Catching the base type also matches derived argument exceptions, by the normal
                // rules for catch clauses.
                providedException = ex;
            }
            catch (ValueItemException ex)
            {
                // A ValueItemException from the repository is treated the same way as an argument
                // failure.
                providedException = ex;
            }

            if (providedException != null)
            {
                // If an exception was thrown this group won't be used for this object at all.
                objectItemsGroup.Clear();
            }

            // The result holds either all eight function objects or none, never a partial set.
            // Each public member's single inner ContainsKey check therefore also tells whether the
            // rest of the group exists.
            return objectItemsGroup;
        }

        /// <summary>
        /// Refer to <see cref="DeviceObject.ResetObjectItems"/>
        /// </summary>
        public override void ResetObjectItems()
        {
            // Explicitly clear the items here, because they may still be hold by value item provider ore the UpdateContinuous-thread.
            // So they will not be destructed then next time.
            foreach (KeyValuePair<DigitalOutput, Dictionary<EFunctionObject, IDeviceObjectItem>> objectItem in _objectItems)
            {
                // Each inner dictionary is emptied before the outer map drops its reference to it.
                objectItem.Value.Clear();
            }

            // The outer map is readonly, so it is emptied in place rather than replaced, and
            // InitObjectItems refills the same instance.
            _objectItems.Clear();
        }
        #endregion

        #region private members
        /// <summary>
        /// Outer key is the output, inner key the function object. An output whose lookups failed
        /// maps to an empty inner dictionary. Filled only by InitObjectItems and emptied by
        /// ResetObjectItems.
        /// </summary>
        private readonly Dictionary<DigitalOutput, Dictionary<EFunctionObject, IDeviceObjectItem>> _objectItems;

        /// <summary>
        /// Set DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE to 1(enabled) or 0(disabled)
        /// </summary>
        private bool EnableCustomFunctionChange(DigitalOutput digitalOutput, bool enable, byte callerId)
        {
            // Same two-level check as the public members, so the obsolete Enable and Disable
            // wrappers throw the same not-supported exception.
            if (!_objectItems.ContainsKey(digitalOutput) ||
                !_objectItems[digitalOutput].ContainsKey(EFunctionObject.DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // EnableCustomFunctionChange passes true and writes 1; DisableCustomFunctionChange
            // passes false and writes 0. These are the only two values this class ever writes to
            // that item.
            ushort value = (ushort)(enable ? 1 : 0);
            WriteValue(_objectItems[digitalOutput][EFunctionObject.DIGITAL_INPUT_OUTPUT_ENABLE_CUSTOM_FUNCTION_CHANGE], value, callerId);

            // As with the public setters, reaching this line means WriteValue returned without
            // throwing.
            return true;
        }
        #endregion
    }
}
