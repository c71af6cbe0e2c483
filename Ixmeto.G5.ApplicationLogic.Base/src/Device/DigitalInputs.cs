using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionObject;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
	#region DigitalInput

	/// <summary>
	/// DigitalInput IO
	/// </summary>
	public sealed class DigitalInputs : DataMonitoring, IDigitalInputs, IDigitalInputsMonitoring
	{
		/// <summary>
		/// This is keyed by input, then by function object. An input whose lookup failed still has
		/// an entry, but its inner dictionary is empty, so every accessor for that input throws
		/// EAcsObjectNotExist.
		/// </summary>
		private readonly Dictionary<DigitalInput, Dictionary<EFunctionObject, IDeviceObjectItem>> _objectItems;
		private readonly IDevice _device;
		/// <summary>
		/// Object directory versions below this one, or an unknown version, read the state from the
		/// raw state object instead of the state object. See GetStateObjectItem.
		/// </summary>
		private readonly Version _objectDirectoryVersionNewInputStateSupport = new(1, 0, 3, 0);

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="valueItemFactory">ValueItem factory. Must be a special ValueItemFactory for Ixmeto.G5!</param>
		/// <param name="valueItemHelper"><see cref="ValueItemHelper"/> instance</param>
		/// <param name="topConIo"><see cref="ITopConIo"/> instance for read and write access to the device object directory.</param>
		/// <param name="deviceType">Device type</param>
		/// <param name="deviceId">Device id</param>
		/// <param name="boardId">Board id</param>
		private DigitalInputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
			G5DeviceType deviceType, ushort deviceId, ushort boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			// This must exist before InitObjectItems runs, because that method clears the
			// dictionary and adds to it.
			_objectItems = new Dictionary<DigitalInput, Dictionary<EFunctionObject, IDeviceObjectItem>>();
			// At this point _device is still null, since the public constructor assigns it only
			// after this constructor returns. Initialisation must therefore not depend on the
			// firmware version.
			InitObjectItems();
		}

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="valueItemFactory">ValueItem factory. Must be a special ValueItemFactory for Ixmeto.G5!</param>
		/// <param name="valueItemHelper"><see cref="ValueItemHelper "/> instance.</param>
		/// <param name="topConIo"><see cref="ITopConIo"/> instance for read and write access to the device object directory.</param>
		/// <param name="device">IDevice (from power supply).</param>
		public DigitalInputs(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
		{
			// The device is kept only so GetStateObjectItem can query the firmware version on each
			// call. If it is null, every state read falls back to the raw state.
			_device = device;
		}

		/// <summary>
		/// Get the DigitalInput state. Use this function to monitor the DigitalInput state
		/// which is either 'open' or 'activated'.<para>
		/// 
		/// In principle the DigitalInput is equivalent to a toggle switch: Either it is
		/// open or it is triggered. If the toggle switch is open no current flows.</para><para>
		/// 
		/// If the toggle switch is triggered the connection is closed and a current flows. The DigitalInput polarity can be
		/// either set to <see cref="DigitalInputOutputPolarity.ActiveHigh"/>  (<see cref="DigitalInputOutputState.Inactive"/> is the
		/// initial state) or to <see cref="DigitalInputOutputPolarity.ActiveLow"/>  (<see cref="DigitalInputOutputState.Active"/> is the initial state).</para><para>
		/// 
		/// In case of normally open, the initial state of the input after power-up or reset is <see cref="DigitalInputOutputState.Inactive"/>.
		/// In a cause of a normally closed connection the initial state of the input device is <see cref="DigitalInputOutputState.Active"/>.</para>
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="DigitalInputOutputState"/> enum</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public DigitalInputOutputState GetState(DigitalInput digitalInput, byte callerId)
		{
			// This picks the state or raw state object item, depending on the object directory
			// version the controller board reports.
			var rawState = GetStateObjectItem(digitalInput);
			if (rawState == null)
			{
				// The caller gets the same EAcsObjectNotExist error whether the input is unknown or its
				// object items could not be resolved.
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			ushort diState = 0;
			ReadValue(rawState, ref diState, callerId);
			// Inactive is the fallback value handed to the parser for a read value that does not map
			// to a state.
			return EnumParser.ParseEnum(diState, DigitalInputOutputState.Inactive);
		}

		/// <summary>
		/// Get the DigitalInput function.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="DigitalInputFunction"/> enum</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public DigitalInputFunction GetFunction(DigitalInput digitalInput, byte callerId)
		{
			// Both levels are checked, because the inner dictionary may be empty when item
			// resolution failed for that input.
			if (!_objectItems.ContainsKey(digitalInput)
			    || !_objectItems[digitalInput].ContainsKey(EFunctionObject.DigitalInputFunction))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			ushort functionValue = 0;
			ReadValue(_objectItems[digitalInput][EFunctionObject.DigitalInputFunction], ref functionValue, callerId);
			return EnumParser.ParseEnum(functionValue, DigitalInputFunction.None);
		}

		/// <summary>
		/// Set the digital input function. See <see cref="GetState"/> for more details.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="function">Set the function.</param>
		/// <param name="callerId">Caller id</param>
		/// <returns>True on success, else false.</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public bool SetFunction(DigitalInput digitalInput, DigitalInputFunction function, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
			    || !_objectItems[digitalInput].ContainsKey(EFunctionObject.DigitalInputFunction))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			// The enum is written as its underlying number cast to ushort, so the enum values must
			// match the device encoding.
			WriteValue(_objectItems[digitalInput][EFunctionObject.DigitalInputFunction], (ushort)function, callerId);
			// This method always returns true. The only other outcome is the EAcsObjectNotExist
			// exception thrown above, or whatever WriteValue raises.
			return true;
		}

		/// <summary>
		/// Get the digital input polarity. See also <see cref="GetState"/> for more details.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="DigitalInputOutputPolarity"/> enum</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public DigitalInputOutputPolarity GetPolarity(DigitalInput digitalInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputPolarity))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			ushort polarityValue = 0;
			ReadValue(_objectItems[digitalInput][DigitalInputPolarity], ref polarityValue, callerId);
			return EnumParser.ParseEnum(polarityValue, DigitalInputOutputPolarity.ActiveHigh);
		}

		/// <summary>
		/// Set the digital input polarity. See also <see cref="GetState"/> for more details.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="callerId">Caller id</param>
		/// <returns>True on success, else false</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public bool SetPolarity(DigitalInput digitalInput, DigitalInputOutputPolarity polarity, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
			    || !_objectItems[digitalInput].ContainsKey(DigitalInputPolarity))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			// Polarity is written by its enum number. Per the GetState remarks, it decides which
			// state is the initial one.
			WriteValue(_objectItems[digitalInput][DigitalInputPolarity], (ushort)polarity, callerId);
			return true;
		}

		/// <summary>
		/// Get the raw digital input state.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="callerId">Caller id</param>
		/// <returns>Raw digital input state.</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public DigitalInputOutputState GetRawState(DigitalInput digitalInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputRawState))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			ushort state = 0;
			ReadValue(_objectItems[digitalInput][DigitalInputRawState], ref state, callerId);
			return EnumParser.ParseEnum(state, DigitalInputOutputState.Inactive);
		}

		/// <summary>
		/// Get the <see cref="UserLevelType"/> to access the configuration of the DigitalInput.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="callerId">>Caller id</param>
		/// <returns>(optional) Returns the set <see cref="UserLevelType"/></returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public UserLevelType GetUserLevel(DigitalInput digitalInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputUserLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			// This starts at 3 rather than 0, unlike the other reads. Undefined below is the
			// fallback value given to the parser.
			ushort userlevel = 3;
			ReadValue(_objectItems[digitalInput][DigitalInputUserLevel], ref userlevel, callerId);
			return EnumParser.ParseEnum<UserLevelType>(userlevel, UserLevelType.Undefined);
		}

		/// <summary>
		/// Set the <see cref="UserLevelType"/> to access the configuration of the DigitalInput.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="userLevel">New set <see cref="UserLevelType"/></param>
		/// <param name="callerId">Caller id</param>
		/// <returns>True on success, else false.</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public bool SetUserLevel(DigitalInput digitalInput, UserLevelType userLevel, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputUserLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			WriteValue(_objectItems[digitalInput][DigitalInputUserLevel], (ushort)userLevel, callerId);
			return true;
		}
        
		/// <summary>
		/// Get the digital input hardware pin level.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="DigitalInputOutputPinLevel"/> enum</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public DigitalInputOutputPinLevel GetPinLevel(DigitalInput digitalInput, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputPinLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			ushort pinLevel = 0;
			ReadValue(_objectItems[digitalInput][DigitalInputPinLevel], ref pinLevel, callerId);
			return EnumParser.ParseEnum(pinLevel, DigitalInputOutputPinLevel.LowVoltage);
		}

		/// <summary>
		/// Get the <see cref="ValueItem"/> for the digital input state.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="updateFrequency">update frequency</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="ValueItem"/>, state of the digital tnput item</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public ValueItem GetStateValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			// The value item follows the same version-dependent choice as GetState. Its numeric
			// meaning therefore differs between the state and raw state objects only as far as the
			// device defines.
			var rawState = GetStateObjectItem(digitalInput);
			if (rawState == null)
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(rawState, updateFrequency, callerId);
		}

		/// <summary>
		/// Get the <see cref="ValueItem"/> for the digital input function.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="updateFrequency">update frequency</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="ValueItem"/>, function of the digital tnput item</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public ValueItem GetFunctionValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(EFunctionObject.DigitalInputFunction))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[digitalInput][EFunctionObject.DigitalInputFunction], updateFrequency, callerId);
		}

		/// <summary>
		/// Get the <see cref="ValueItem"/> for the digital input polarity.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="updateFrequency">update frequency</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="ValueItem"/>, polarity of the digital tnput item</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public ValueItem GetPolarityValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputPolarity))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[digitalInput][DigitalInputPolarity], updateFrequency, callerId);
		}

		/// <summary>
		/// Get the <see cref="ValueItem"/> for the raw state of the digital input.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="updateFrequency">update frequency</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="ValueItem"/>, raw state of the digital tnput item</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public ValueItem GetRawStateValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputRawState))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[digitalInput][DigitalInputRawState], updateFrequency, callerId);
		}

		/// <summary>
		/// Get the <see cref="ValueItem"/> for the <see cref="UserLevelType"/> of the digital tnput item.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="updateFrequency">update frequency</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="ValueItem"/>, <see cref="UserLevelType"/> of the digital tnput item</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public ValueItem GetUserLevelValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputUserLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[digitalInput][DigitalInputUserLevel], updateFrequency, callerId);
		}

		/// <summary>
		/// Get the <see cref="ValueItem"/> for the digital input pin level.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <param name="updateFrequency">update frequency</param>
		/// <param name="callerId">Caller id</param>
		/// <returns><see cref="ValueItem"/>, pin level of the digital tnput item</returns>
		/// <exception cref="ValueItemException">Object item not supported by the connected device</exception>
		public ValueItem GetPinLevelValueItem(DigitalInput digitalInput, IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			if (!_objectItems.ContainsKey(digitalInput)
				|| !_objectItems[digitalInput].ContainsKey(DigitalInputPinLevel))
			{
				throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
			}
			return GetValueItem(_objectItems[digitalInput][DigitalInputPinLevel], updateFrequency, callerId);
		}

		/// <summary>
		/// See <see cref="DataMonitoring"/>
		/// </summary>
		/// <returns>Returns <code>true</code> on success, else <code>false</code></returns>
		public override bool InitObjectItems()
		{
			// Reset must come first. Dictionary.Add throws on a duplicate key, so calling this
			// twice without it would fail at DigitalInput1.
			ResetObjectItems();

			// DigitalInput1
			EFunctionsGroups digitalInput = EFunctionsGroups.DigitalInput1;
			var objectItemGroup = InitObjectItemGroup(digitalInput);
			// The group is added even when it is empty, so an input whose items could not be
			// resolved is still known. Accessors report that case as EAcsObjectNotExist.
			_objectItems.Add(DigitalInput.DigitalInput1, objectItemGroup);

			// DigitalInput2
			digitalInput = EFunctionsGroups.DigitalInput2;
			objectItemGroup = InitObjectItemGroup(digitalInput);
			_objectItems.Add(DigitalInput.DigitalInput2, objectItemGroup);

			// DigitalInput3
			digitalInput = EFunctionsGroups.DigitalInput3;
			objectItemGroup = InitObjectItemGroup(digitalInput);
			_objectItems.Add(DigitalInput.DigitalInput3, objectItemGroup);

			// DigitalInput4
			digitalInput = EFunctionsGroups.DigitalInput4;
			objectItemGroup = InitObjectItemGroup(digitalInput);
			_objectItems.Add(DigitalInput.DigitalInput4, objectItemGroup);

			// DigitalInput5
			digitalInput = EFunctionsGroups.DigitalInput5;
			objectItemGroup = InitObjectItemGroup(digitalInput);
			_objectItems.Add(DigitalInput.DigitalInput5, objectItemGroup);

			// DigitalInput6
			digitalInput = EFunctionsGroups.DigitalInput6;
			objectItemGroup = InitObjectItemGroup(digitalInput);
			_objectItems.Add(DigitalInput.DigitalInput6, objectItemGroup);

			// This always returns true. Failures in a single group only leave that input's
			// dictionary empty.
			return true;
		}
        
		/// <summary>
		/// See <see cref="DataMonitoring"/>
		/// </summary>
		public override void ResetObjectItems()
		{
			// The inner dictionaries are cleared before the outer one, so references still held
			// elsewhere to an inner dictionary also become empty.
			foreach (var dict in _objectItems)
			{
				dict.Value.Clear();
			}

			_objectItems.Clear();
		}

		/// <summary>
		/// Init <see cref="DigitalInput"/> object items of one channel within a DigitalInput channel group.
		/// </summary>
		/// <param name="functionsGroup">DigitalInput enum for a DigitalInput channel number</param>
		/// <returns>Returns the tuple with <see cref="EFunctionObject"/> and the mapped object item of a DigitalInput channel</returns>
		private Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
		{
			var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
			var objectItemGroup = new Dictionary<EFunctionObject, IDeviceObjectItem>();
			// Only ArgumentException and ValueItemException from the repository are absorbed. Any
			// other exception propagates out of the constructor.
			Exception resultException = null;
			try
			{
				// The items are fetched in a fixed order. The first one that fails aborts the
				// remaining lookups.
				var digitalInput = DigitalInputState;
				var deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, digitalInput);
				objectItemGroup.Add(digitalInput, deviceObjectItem);

				digitalInput = EFunctionObject.DigitalInputFunction;
				deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, digitalInput);
				objectItemGroup.Add(digitalInput, deviceObjectItem);

				digitalInput = DigitalInputPolarity;
				deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, digitalInput);
				objectItemGroup.Add(digitalInput, deviceObjectItem);

				digitalInput = DigitalInputRawState;
				deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, digitalInput);
				objectItemGroup.Add(digitalInput, deviceObjectItem);

				digitalInput = DigitalInputUserLevel;
				deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, digitalInput);
				objectItemGroup.Add(digitalInput, deviceObjectItem);

				digitalInput = DigitalInputPinLevel;
				deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, digitalInput);
				objectItemGroup.Add(digitalInput, deviceObjectItem);
			}
			catch (ArgumentException ex)
			{
				resultException = ex;
			}
			catch (ValueItemException ex)
			{
				resultException = ex;
			}
			
			if (resultException != null)
			{
				// This is all or nothing: a channel has either all six object items or none.
				objectItemGroup.Clear();
			}
            
			return objectItemGroup;
		}

		/// <summary>
		/// Copes with the requirement to support different digital input state objects for different fw versions.
		/// </summary>
		/// <param name="digitalInput">DigitalInput index</param>
		/// <returns>The state object item, or <code>null</code> if not supported</returns>
		private IDeviceObjectItem GetStateObjectItem(DigitalInput digitalInput)
		{
			var stateObject = DigitalInputState;
			Version odVersion = null;
			try
			{
				// The version is read on every call rather than cached, so a later change of
				// controller firmware is picked up. The null-conditional chain yields null when
				// the device, board or version list is absent.
				odVersion = _device?.GetControllerBoard()?.FirmwareVersions?.GetObjectDirectoryVersion(0);
			}
			catch (ValueItemException)
			{
			}
			// A null version is treated as old firmware, the same as a failed query in the empty
			// catch above.
			if (odVersion == null || odVersion < _objectDirectoryVersionNewInputStateSupport)
			{
				stateObject = DigitalInputRawState;
			}
			IDeviceObjectItem resultObjectItem = null;
			// This returns null instead of throwing, so callers can map both an unknown input and
			// an unresolved group to one EAcsObjectNotExist error.
			if (_objectItems.ContainsKey(digitalInput) && _objectItems[digitalInput].ContainsKey(stateObject))
			{
				resultObjectItem = _objectItems[digitalInput][stateObject];
			}
			return resultObjectItem;
		}
	}

	#endregion
}
