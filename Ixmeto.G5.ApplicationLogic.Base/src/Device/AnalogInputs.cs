/*
 * Gives read, write and monitoring access to the range, function, user level, normalized voltage
 * and actual voltage of four analog inputs on one device. Construction creates an empty two-level
 * map, and InitObjectItems fills one inner map per input with device object items looked up in the
 * repository singleton for the device type. Each accessor first checks that both the input key and
 * the function-object key exist. It then goes through the base ReadValue, WriteValue or
 * GetValueItem with the stored object item. Enum-typed values travel to and from the device as
 * ushort. ResetObjectItems empties the map, and InitObjectItems rebuilds it.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
	/// <summary>
	/// Represents an analog input port.
	/// </summary>
	public sealed class AnalogInputs : DataMonitoring, IAnalogInputs, IAnalogInputsMonitoring
	{
		#region fields

		/// <summary>
		/// The outer key is the input and the inner key is the function object. An inner map holds
		/// either all five object items of its group or none, because InitObjectItemGroup clears it
		/// when a lookup fails with ArgumentException or ValueItemException.
		/// </summary>
		private readonly Dictionary<AnalogInput, Dictionary<DeviceObjectItemMapping.EFunctionObject, IDeviceObjectItem>> _objectItems;

		#endregion

		#region construction

		private AnalogInputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
			: base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			// The map must exist before InitObjectItems runs, since that method starts with
			// ResetObjectItems, which iterates it, and then adds to it.
			_objectItems = new Dictionary<AnalogInput, Dictionary<DeviceObjectItemMapping.EFunctionObject, IDeviceObjectItem>>();

			// The returned flag is not used here; inputs whose group failed simply end up with
			// empty inner maps.
			InitObjectItems();
		}

		/// <summary>
		/// Initializes a new instance of <see cref="AnalogInputs"/>.
		/// </summary>
		/// <param name="valueItemFactory">An application's internal implementation of the Value-Item-Factory.</param>
		/// <param name="valueItemHelper">The application's internal helper for 'Value items'.</param>
		/// <param name="topConIo">Represents the communication with the device.</param>
		/// <param name="device">The <see cref="IDevice"/> the analog inputs are assigned to.</param>
		public AnalogInputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId) { }

		#endregion

		#region method - interface

		/// <inheritdoc/>
		public AnalogInputRange GetRange(AnalogInput analogInput, byte callerId)
		{
			// Missing keys cover both an unknown input and a group that failed to initialize; both
			// raise EAcsObjectNotExist instead of KeyNotFoundException.
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputValueRange))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}

			// The raw range is read as a ushort, the same width SetRange writes, so a written
			// range reads back with the same numeric value.
			ushort rangeValue = 0;
			ReadValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputValueRange], ref rangeValue, callerId);
			// ParseEnum turns the raw number into an AnalogInputRange, and Range0 is passed as the
			// fallback value.
			return EnumParser.ParseEnum(rangeValue, AnalogInputRange.Range0);
		}

		/// <inheritdoc/>
		public bool SetRange(AnalogInput analogInput, AnalogInputRange range, byte callerId)
		{
			if(!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputValueRange))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			// The enum's numeric value is written directly as the ushort register value; no
			// mapping table sits between the enum and the device.
			WriteValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputValueRange], (ushort)range, callerId);
			// The result is always true, so the return value carries no failure; problems can only
			// surface as exceptions from the checks or from WriteValue.
			return true;
		}

		/// <inheritdoc/>
		public float GetNormalizedVoltage(AnalogInput analogInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputValueNormalized))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}

			// The float is returned exactly as read, with no scaling; 0.0f remains only if
			// ReadValue does not assign the value.
			float value = 0.0f;
			ReadValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputValueNormalized], ref value, callerId);
			return value;
		}

		/// <inheritdoc/>
		public AnalogInputFunction GetFunction(AnalogInput analogInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputInputFunction))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}

			ushort analogInputFunction = 0;
			ReadValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputInputFunction], ref analogInputFunction, callerId);
			// AnalogInputFunction.None is passed as the fallback when the read number is converted
			// to the enum.
			return EnumParser.ParseEnum(analogInputFunction, AnalogInputFunction.None);
		}

		/// <inheritdoc/>
		public bool SetFunction(AnalogInput analogInput, AnalogInputFunction function, byte callerId)
		{
			if(!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputInputFunction))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			// As in SetRange, the function's numeric value is written as a ushort, matching the
			// width GetFunction reads.
			WriteValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputInputFunction], (ushort)function, callerId);
			return true;
		}

		/// <inheritdoc/>
		public UserLevelType GetUserLevel(AnalogInput analogInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputUserLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}

			// The initial 3 matters only if ReadValue leaves the value unchanged; any value that
			// does not parse maps to UserLevelType.Undefined.
			ushort userLevel = 3;
			ReadValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputUserLevel], ref userLevel, callerId);
			return EnumParser.ParseEnum(userLevel, UserLevelType.Undefined);
		}

		/// <inheritdoc/>
		public bool SetUserLevel(AnalogInput analogInput, UserLevelType userLevel, byte callerId)
		{
			if(!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputUserLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			WriteValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputUserLevel], (ushort)userLevel, callerId);
			return true;
		}

		/// <inheritdoc/>
		public float GetActualVoltage(AnalogInput analogInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputActualVoltage))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}

			float value = 0.0f;
			// This reads a separate object, AnalogInputActualVoltage, not the normalized value
			// that GetNormalizedVoltage reads, and it is likewise returned unscaled.
			ReadValue(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputActualVoltage], ref value, callerId);
			return value;
		}

		/// <inheritdoc/>
		public ValueItem GetNormalizedVoltageValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputValueNormalized))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			// The ValueItem is built on the same object item that GetNormalizedVoltage reads, so
			// monitored updates and one-off reads refer to the same device value; updateFrequency
			// is passed through to the base class.
			return GetValueItem(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputValueNormalized], updateFrequency, callerId);
		}

		/// <inheritdoc/>
		public ValueItem GetRangeValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputValueRange))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			// The range ValueItem delivers the raw ushort; the conversion to AnalogInputRange done
			// in GetRange does not happen on this path.
			return GetValueItem(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputValueRange], updateFrequency, callerId);
		}

		/// <inheritdoc/>
		public ValueItem GetFunctionValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputInputFunction))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputInputFunction], updateFrequency, callerId);
		}

		/// <inheritdoc/>
		public ValueItem GetUserLevelValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputUserLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputUserLevel], updateFrequency, callerId);
		}

		/// <inheritdoc/>
		public ValueItem GetActualVoltageValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(analogInput) || !_objectItems[analogInput].ContainsKey(DeviceObjectItemMapping.EFunctionObject.AnalogInputActualVoltage))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[analogInput][DeviceObjectItemMapping.EFunctionObject.AnalogInputActualVoltage], updateFrequency, callerId);
		}

		#endregion

		#region method - override

		/// <inheritdoc/>
		public override bool InitObjectItems()
		{
			// Resetting first is required because Dictionary.Add throws ArgumentException on a
			// duplicate key, so a second InitObjectItems call would otherwise fail at the
			// AnalogInput1 entry.
			ResetObjectItems();

			// AnalogInput1
			DeviceObjectItemMapping.EFunctionsGroups functionsGroup = DeviceObjectItemMapping.EFunctionsGroups.AnalogInput1;
			// One missing object in a group empties that input's whole map, so every accessor for
			// that input then throws EAcsObjectNotExist.
			Dictionary<DeviceObjectItemMapping.EFunctionObject, IDeviceObjectItem> objectItems = InitObjectItemGroup(functionsGroup);
			// Every input always gets an outer key, even when its group failed, so the inner-key
			// check in the accessors is what rejects unsupported inputs.
			_objectItems.Add(AnalogInput.AnalogInput1, objectItems);

			// AnalogInput2
			functionsGroup = DeviceObjectItemMapping.EFunctionsGroups.AnalogInput2;
			objectItems = InitObjectItemGroup(functionsGroup);
			_objectItems.Add(AnalogInput.AnalogInput2, objectItems);

			// AnalogInput3
			functionsGroup = DeviceObjectItemMapping.EFunctionsGroups.AnalogInput3;
			objectItems = InitObjectItemGroup(functionsGroup);
			_objectItems.Add(AnalogInput.AnalogInput3, objectItems);

			// AnalogInput4
			functionsGroup = DeviceObjectItemMapping.EFunctionsGroups.AnalogInput4;
			objectItems = InitObjectItemGroup(functionsGroup);
			_objectItems.Add(AnalogInput.AnalogInput4, objectItems);

			// This returns true even when some or all groups came back empty; the support of each
			// input shows up only through the accessors' exceptions.
			return true;
		}

		/// <inheritdoc/>
		public override void ResetObjectItems()
		{
			// Each inner map is cleared before the outer map, so after a reset no input key
			// remains and every accessor throws EAcsObjectNotExist until InitObjectItems runs
			// again.
			foreach (KeyValuePair<AnalogInput, Dictionary<DeviceObjectItemMapping.EFunctionObject, IDeviceObjectItem>> entry in _objectItems)
			{
				entry.Value.Clear();
			}
			_objectItems.Clear();
		}

		#endregion

		#region private methods

		/// <summary>
		/// Looks up the five function objects of one group for this device type and returns a new
		/// dictionary, which the outer map then takes over.
		/// </summary>
		private Dictionary<DeviceObjectItemMapping.EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(DeviceObjectItemMapping.EFunctionsGroups functionsGroup)
		{
			DeviceObjectItemMapping.DeviceObjectItemRepository deviceObjectRepository = DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

			Dictionary<DeviceObjectItemMapping.EFunctionObject, IDeviceObjectItem> objectItems = new();
			Exception? exception = null;
			try
			{
				// The lookups run in a fixed order: normalized, range, function, user level and
				// actual voltage. If the third lookup fails, for example, two entries have already
				// been added and are discarded below.
				DeviceObjectItemMapping.EFunctionObject eFunctionObject = DeviceObjectItemMapping.EFunctionObject.AnalogInputValueNormalized;
				IDeviceObjectItem deviceObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, eFunctionObject);
				objectItems.Add(eFunctionObject, deviceObjectItem);

				eFunctionObject = DeviceObjectItemMapping.EFunctionObject.AnalogInputValueRange;
				deviceObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, eFunctionObject);
				objectItems.Add(eFunctionObject, deviceObjectItem);

				eFunctionObject = DeviceObjectItemMapping.EFunctionObject.AnalogInputInputFunction;
				deviceObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, eFunctionObject);
				objectItems.Add(eFunctionObject, deviceObjectItem);

				eFunctionObject = DeviceObjectItemMapping.EFunctionObject.AnalogInputUserLevel;
				deviceObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, eFunctionObject);
				objectItems.Add(eFunctionObject, deviceObjectItem);

				eFunctionObject = DeviceObjectItemMapping.EFunctionObject.AnalogInputActualVoltage;
				deviceObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, eFunctionObject);
				objectItems.Add(eFunctionObject, deviceObjectItem);
			}
			catch (ArgumentException ex) { exception = ex; }
			catch (ValueItemException ex) { exception = ex; }

			// Only ArgumentException and ValueItemException are caught above; any other exception
			// propagates out of InitObjectItems and, on first use, out of the constructor.
			if (exception != null)
			{
				// Clearing the partial entries keeps each group all-or-nothing, so an input never
				// supports some of its accessors while others throw.
				objectItems.Clear();
			}
			return objectItems;
		}

		#endregion
	}
}
