/*
 * Gives read, write and monitoring access to four analog outputs, each with six function objects:
 * range, function, normalized voltage, user-defined value, user level and actual voltage. The
 * constructor builds a nested dictionary and fills it through InitObjectItems, which calls
 * InitObjectItemGroup once per output group. InitObjectItemGroup gets all six object items from
 * the DeviceObjectItemRepository, or leaves the group empty if one lookup fails. Every public
 * member first checks that the output and its function object are in the dictionary, then hands
 * the object item to the base ReadValue, WriteValue or GetValueItem. Enum values travel to and
 * from the device as ushort.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// <c>IAnalogOutputs</c> implements a command interface for analog output signals. You can only get an instance
    /// of a type implementing <c>IAnalogOutputs</c> from the <c>IDeviceCommandFactory</c> of a device supporting
    /// <c>IDeviceControl</c>. A few members may not be supported e.g. for a specific device ID.
    /// </summary>
    public sealed class AnalogOutputs : DataMonitoring, IAnalogOutputs, IAnalogOutputsMonitoring
    {
        /// <summary>
        /// Maps each analog output to its object items keyed by function object. An output whose
        /// group lookup failed maps to an empty dictionary, so every member reports EAcsObjectNotExist
        /// for it.
        /// </summary>
        private readonly Dictionary<AnalogOutput, Dictionary<EFunctionObject, IDeviceObjectItem>> _objectItems;

        /// <summary>
        /// Only the public constructor below reaches this one; it resolves the device type, device
        /// ID and board ID from the IDevice.
        /// </summary>
        private AnalogOutputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The dictionary must exist before InitObjectItems runs, because InitObjectItems
            // begins with ResetObjectItems, which enumerates it; swapping these two lines would
            // throw a NullReferenceException.
            _objectItems = new Dictionary<AnalogOutput, Dictionary<EFunctionObject, IDeviceObjectItem>>();
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the AnalogOutputs class for a specific analog output ID and device ID.
        /// </summary>
        /// <param name="valueItemFactory">The factory to create instances of value items.</param>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="device">Reference to the device/interface controlled by this instance.</param>
        public AnalogOutputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId,
                device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        #region IAnalogOutputsCommand

        /// <inheritdoc />
        public AnalogOutputRange GetRange(AnalogOutput analogOutput, byte callerId)
        {
            // Both the output and the specific function object must be present. Otherwise
            // EAcsObjectNotExist is thrown instead of a KeyNotFoundException from the indexer.
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.Range))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The raw range travels as a ushort and is cast to int for EnumParser.
            ushort rangeU = 0;
            ReadValue(_objectItems[analogOutput][EFunctionObject.Range], ref rangeU, callerId);
            // Range0 is the fallback passed to ParseEnum for a raw value that does not parse into
            // AnalogOutputRange.
            return EnumParser.ParseEnum((int)rangeU, AnalogOutputRange.Range0);
        }

        /// <inheritdoc />
        public bool SetRange(AnalogOutput analogOutput, AnalogOutputRange range, byte callerId)
        {
            // Same two-level guard as GetRange; the write is never attempted for a missing item.
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.Range))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The enum is cast to ushort, the same width GetRange reads back.
            WriteValue(_objectItems[analogOutput][EFunctionObject.Range], (ushort)range, callerId);
            // Always true; this method reports no failure through its return value.
            return true;
        }

        /// <inheritdoc />
        public AnalogOutputFunction GetFunction(AnalogOutput analogOutput, byte callerId)
        {
            // Function needs its own key check, because a group is either complete or empty, but
            // the lookup is still per function object.
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.Function))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The raw function value is read as ushort, like the range.
            ushort functionU = 0;
            ReadValue(_objectItems[analogOutput][EFunctionObject.Function], ref functionU,
                callerId);
            // None is the fallback passed to ParseEnum for a raw value that does not parse into
            // AnalogOutputFunction.
            return EnumParser.ParseEnum((int)functionU, AnalogOutputFunction.None);
        }

        /// <inheritdoc />
        public bool SetFunction(AnalogOutput analogOutput, AnalogOutputFunction function, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.Function))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The function enum is written as a ushort, matching how GetFunction reads it.
            WriteValue(_objectItems[analogOutput][EFunctionObject.Function], (ushort)function,
                callerId);
            return true;
        }

        /// <inheritdoc />
        public float GetNormalizedVoltage(AnalogOutput analogOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.NormalizedVoltage))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Normalized voltage is a float and is returned as read, with no enum mapping.
            var normalizedVoltage = 0.0f;
            ReadValue(_objectItems[analogOutput][EFunctionObject.NormalizedVoltage], ref normalizedVoltage,
                callerId);

            return normalizedVoltage;
        }

        /// <inheritdoc />
        public float GetUserDefinedValue(AnalogOutput analogOutput, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.UserDefinedValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // A float read straight from the device; 0.0f is the starting value handed to
            // ReadValue.
            var value = 0.0f;
            ReadValue(_objectItems[analogOutput][EFunctionObject.UserDefinedValue], ref value, callerId);
            return value;
        }

        /// <inheritdoc />
        public bool SetUserDefinedValue(AnalogOutput analogOutput, float value, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.UserDefinedValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The float is written unchanged; no range check is made here.
            WriteValue(_objectItems[analogOutput][EFunctionObject.UserDefinedValue], value, callerId);
            return true;
        }

        /// <inheritdoc />
        public UserLevelType GetUserLevel(AnalogOutput analogOutput, byte callerId)
        {
            // User level has read, write and monitoring members, like range and function.
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.UserLevel))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The value 3 is kept only if ReadValue leaves the variable untouched. A device value
            // with no matching member maps to Standard.
            ushort userLevelU = 3; //USER is minimum authorization
            ReadValue(_objectItems[analogOutput][EFunctionObject.UserLevel], ref userLevelU, callerId);
            return EnumParser.ParseEnum((int)userLevelU, UserLevelType.Standard);
        }

        /// <inheritdoc />
        public bool SetUserLevel(AnalogOutput analogOutput, UserLevelType userLevel, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.UserLevel))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // The enum is cast to ushort, the width GetUserLevel reads back.
            WriteValue(_objectItems[analogOutput][EFunctionObject.UserLevel], (ushort)userLevel, callerId);
            return true;
        }

        /// <inheritdoc />
        public float GetActualVoltage(AnalogOutput analogOutput, byte callerId)
        {
            // Actual voltage has a getter and a value item but no setter in this class.
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.ActualVoltage))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Read as float and returned unchanged.
            var actualVoltage = 0.0f;
            ReadValue(_objectItems[analogOutput][EFunctionObject.ActualVoltage], ref actualVoltage,
                callerId);

            return actualVoltage;
        }

        /// <inheritdoc />
        public ValueItem GetRangeValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId)
        {
            // The value item members use the same guard as the one-off getters, so an unsupported
            // item fails here rather than later in GetValueItem.
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.Range))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Hands the same Range object item that GetRange reads to the base GetValueItem,
            // together with the requested update frequency.
            return GetValueItem(_objectItems[analogOutput][EFunctionObject.Range], updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetFunctionValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.Function))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Same pattern with the Function object item.
            return GetValueItem(_objectItems[analogOutput][EFunctionObject.Function], updateFrequency,
                callerId);
        }

        /// <inheritdoc />
        public ValueItem GetNormalizedVoltageValueItem(AnalogOutput analogOutput,
            IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.NormalizedVoltage))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Same pattern with the NormalizedVoltage object item.
            return GetValueItem(_objectItems[analogOutput][EFunctionObject.NormalizedVoltage],
                updateFrequency, callerId);
        }

        /// <inheritdoc />
        public ValueItem GetUserDefinedValueValueItem(AnalogOutput analogOutput,
            IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.UserDefinedValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Same pattern with the UserDefinedValue object item.
            return GetValueItem(_objectItems[analogOutput][EFunctionObject.UserDefinedValue], updateFrequency,
                callerId);
        }

        /// <inheritdoc />
        public ValueItem GetUserLevelValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.UserLevel))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Same pattern with the UserLevel object item.
            return GetValueItem(_objectItems[analogOutput][EFunctionObject.UserLevel], updateFrequency,
                callerId);
        }

        /// <inheritdoc />
        public ValueItem GetActualVoltageValueItem(AnalogOutput analogOutput,
            IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (!_objectItems.ContainsKey(analogOutput) ||
                !_objectItems[analogOutput].ContainsKey(EFunctionObject.ActualVoltage))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // Same pattern with the ActualVoltage object item.
            return GetValueItem(_objectItems[analogOutput][EFunctionObject.ActualVoltage], updateFrequency,
                callerId);
        }

        #endregion

        #region DataExchange

        /// <inheritdoc />
        public override bool InitObjectItems()
        {
            // Clearing first lets this method run again; without it the Add calls below would
            // throw ArgumentException for the duplicate key AnalogOutput1.
            ResetObjectItems();

            const EFunctionsGroups functionsGroup = EFunctionsGroups.AnalogOutput1;
            // InitObjectItemGroup catches ArgumentException and ValueItemException itself and
            // returns an empty dictionary, so one failing group does not stop the others from
            // loading.
            var objectItems = InitObjectItemGroup(functionsGroup);
            // An empty dictionary is still added, so the key check in each member passes and the
            // function object check fails instead.
            _objectItems.Add(AnalogOutput.AnalogOutput1, objectItems);

            const EFunctionsGroups functionsGroup2 = EFunctionsGroups.AnalogOutput2;
            // Example: if only the AnalogOutput2 group lacks an item, GetRange(AnalogOutput2)
            // throws EAcsObjectNotExist while the other three outputs keep working.
            objectItems = InitObjectItemGroup(functionsGroup2);
            _objectItems.Add(AnalogOutput.AnalogOutput2, objectItems);

            const EFunctionsGroups functionsGroup3 = EFunctionsGroups.AnalogOutput3;
            // Each output has its own functions group, so the same EFunctionObject resolves to a
            // different object item per output.
            objectItems = InitObjectItemGroup(functionsGroup3);
            _objectItems.Add(AnalogOutput.AnalogOutput3, objectItems);

            const EFunctionsGroups functionsGroup4 = EFunctionsGroups.AnalogOutput4;
            // Four outputs are registered here; an AnalogOutput value without a group is never
            // added and every member rejects it.
            objectItems = InitObjectItemGroup(functionsGroup4);
            _objectItems.Add(AnalogOutput.AnalogOutput4, objectItems);

            // Returns true even when some groups came back empty, because unsupported items are
            // reported per member as EAcsObjectNotExist.
            return true;
        }

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // The inner dictionaries are emptied before the outer one is cleared, so any reference
            // still held to one of them also sees no items.
            foreach (var (_, value) in _objectItems)
            {
                value.Clear();
            }

            // After this, every member throws EAcsObjectNotExist until InitObjectItems runs again.
            _objectItems.Clear();
        }

        #endregion

        /// <summary>
        /// Helper function to get object items.
        /// </summary>
        /// <param name="functionsGroup">The functions group to get the object items from, e.g. AnalogOutput.</param>
        /// <returns>All device object items belonging to the given functions group.</returns>
        private Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            // The repository is a shared singleton; the lookups depend only on DeviceType, the
            // functions group and the function object.
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            // A new dictionary is built on every call, so a failed group never shares an instance
            // with a loaded one.
            var objectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();
            Exception outerException = null;
            try
            {
                // The six lookups run in a fixed order and each item is added as soon as it is
                // found; a failure partway leaves earlier items in the dictionary until the
                // finally block clears them.
                var objectItemProperty = EFunctionObject.Range;
                var deviceObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        objectItemProperty);
                // Keys within one group are distinct, so Add cannot throw for a duplicate here.
                objectItems.Add(objectItemProperty, deviceObjectItem);

                objectItemProperty = EFunctionObject.Function;
                deviceObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        objectItemProperty);
                objectItems.Add(objectItemProperty, deviceObjectItem);

                objectItemProperty = EFunctionObject.NormalizedVoltage;
                deviceObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        objectItemProperty);
                objectItems.Add(objectItemProperty, deviceObjectItem);

                objectItemProperty = EFunctionObject.UserDefinedValue;
                deviceObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        objectItemProperty);
                objectItems.Add(objectItemProperty, deviceObjectItem);

                objectItemProperty = EFunctionObject.UserLevel;
                deviceObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        objectItemProperty);
                objectItems.Add(objectItemProperty, deviceObjectItem);

                objectItemProperty = EFunctionObject.ActualVoltage;
                deviceObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        objectItemProperty);
                objectItems.Add(objectItemProperty, deviceObjectItem);
            }
            catch (ArgumentException e)
            {
                // An ArgumentException from a lookup is not rethrown; it only marks the group as
                // failed.
                outerException = e;
            }
            catch (ValueItemException e)
            {
                // A ValueItemException from a lookup is handled the same way.
                outerException = e;
            }
            finally
            {
                // Runs after either catch; any other exception type leaves outerException null and
                // propagates out of the method.
                if (outerException != null)
                {
                    // All or nothing: example, if the UserLevel lookup throws, Range, Function,
                    // NormalizedVoltage and UserDefinedValue are dropped too, and the output
                    // reports every member as unsupported.
                    objectItems.Clear();
                }
            }

            // Never null; callers get either all six items or an empty dictionary.
            return objectItems;
        }
    }
}
