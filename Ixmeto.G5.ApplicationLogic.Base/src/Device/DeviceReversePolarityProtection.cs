/*
 * Reads and writes the reverse polarity protection settings of one device through a fixed set of
 * fourteen device object items. The constructor resolves every item from the shared
 * DeviceObjectItemRepository, using the device type and the
 * DeviceReversePolarityProtectionFunctions group. If any lookup throws, every item is cleared back
 * to null. Each typed getter seeds a local value, passes it by ref to ReadValue and returns it.
 * Each setter forwards to WriteValue, and each ValueItem accessor forwards to GetValueItem with
 * the caller's update frequency. The callerId argument is passed through unchanged on every path,
 * and all methods depend on InitObjectItems having filled the fields first.
 */
using System;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
	/// <summary>
	/// This class defines the device reverse polarity protection handling.
	/// </summary>
	public sealed class DeviceReversePolarityProtection : DataMonitoring, IDeviceReversePolarityProtection, IDeviceReversePolarityProtectionMonitoring
	{
		#region Fields

		/// <summary>
		/// The fields below are assigned only by InitObjectItems and set back to null by
		/// ResetObjectItems. They have no other writer, so after a failed initialization every one
		/// of them is null at once.
		/// </summary>
		private IDeviceObjectItem _observationLevelObjectItem;
		private IDeviceObjectItem _observationTimeObjectItem;
		/// <summary>
		/// This item is stored as a ushort. The public API exposes it as a bool, reading any
		/// nonzero value as installed and writing 1 or 0.
		/// </summary>
		private IDeviceObjectItem _rppInstalledObjectItem;
		private IDeviceObjectItem _rppEnabledObjectItem;
		private IDeviceObjectItem _relayStateObjectItem;
		private IDeviceObjectItem _relayCloseMaximumVoltageDeltaObjectItem;
		/// <summary>
		/// This item backs the ControllerEnableTime object, which the GetControllerEnabledTime and
		/// SetControllerEnabledTime members expose.
		/// </summary>
		private IDeviceObjectItem _controllerEnableObjectItem;
		private IDeviceObjectItem _relaySwitchingDelayObjectItem;
		private IDeviceObjectItem _voltageBelowThresholdMinimumTimeObjectItem;
		private IDeviceObjectItem _relaySwitchingTimeOutObjectItem;
		private IDeviceObjectItem _relayOpenMaximumCurrentObjectItem;
		private IDeviceObjectItem _relayOpenCurrentLimitObjectItem;
		private IDeviceObjectItem _relayCloseCurrentLimitObjectItem;
		private IDeviceObjectItem _relayCloseVoltageOffsetObjectItem;

		#endregion fields

		#region Construction

		/// <summary>
		/// A constructor that initializes a new instance of the <see cref="DeviceReversePolarityProtection"/> class.
		/// </summary>
		/// <param name="valueItemFactory">The value item factory.</param>
		/// <param name="valueItemHelper">The value item helper.</param>
		/// <param name="topConIo">The top console IO instance.</param>
		/// <param name="deviceType">The device type.</param>
		/// <param name="deviceId">The device ID.</param>
		/// <param name="boardId">The array controller board ID assigned to the device.</param>
		private DeviceReversePolarityProtection(ValueItemFactoryBase valueItemFactory,
		                                        IValueItemHelper valueItemHelper,
		                                        ITopConIo topConIo,
		                                        G5DeviceType deviceType,
		                                        ushort deviceId,
		                                        ushort boardId)
			: base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			// The boolean result of InitObjectItems is not checked here. Construction therefore
			// succeeds even when the lookups fail, leaving every object item null.
			InitObjectItems();
		}

		/// <summary>
		/// A constructor that initializes a new instance of the <see cref="DeviceReversePolarityProtection"/> class.
		/// </summary>
		/// <param name="valueItemFactory">The value item factory.</param>
		/// <param name="valueItemHelper">The value item helper.</param>
		/// <param name="topConIo">The top console IO instance.</param>
		/// <param name="device">The device owning this extended state instance.</param>
		public DeviceReversePolarityProtection(ValueItemFactoryBase valueItemFactory,
		                                       IValueItemHelper valueItemHelper,
		                                       ITopConIo topConIo,
		                                       IDevice device
		)
			: this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId,
			       device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId) { }

		#endregion Construction

		#region Methods

		/// <summary>
		/// Returns the observation level as a float read from the device object item.
		/// </summary>
		public float GetObservationLevel(byte callerId)
		{
			// The 0.0f seed is what the method returns if ReadValue leaves the ref argument
			// unchanged.
			float observationLevel = 0.0f;
			this.ReadValue(_observationLevelObjectItem, ref observationLevel, callerId);
			return observationLevel;
		}

		/// <summary>
		/// The result is always true because the outcome of WriteValue is not inspected. Callers
		/// cannot use it to detect a failed write.
		/// </summary>
		public bool SetObservationLevel(float observationLevel, byte callerId)
		{
			this.WriteValue(_observationLevelObjectItem, observationLevel, callerId);
			return true;
		}

		/// <summary>
		/// Returns the observation time read as a ushort, seeded with 0.
		/// </summary>
		public ushort GetObservationTime(byte callerId)
		{
			ushort observationTime = 0;
			this.ReadValue(_observationTimeObjectItem, ref observationTime, callerId);
			return observationTime;
		}

		/// <summary>
		/// As with the other setters, this returns true whatever WriteValue does with the value.
		/// </summary>
		public bool SetObservationTime(ushort observationTime, byte callerId)
		{
			this.WriteValue(_observationTimeObjectItem, observationTime, callerId);
			return true;
		}

		/// <summary>
		/// Treats any nonzero raw value as installed. For example, a raw value of 2 gives true and
		/// 0 gives false.
		/// </summary>
		public bool IsReversePolarityProtectionInstalled(byte callerId)
		{
			ushort rppInstalled = 0;
			this.ReadValue(_rppInstalledObjectItem, ref rppInstalled, callerId);
			// The comparison is greater than zero rather than equal to 1, so values other than 1
			// also count as installed.
			return rppInstalled > 0;
		}

		/// <summary>
		/// Delegates to the private overload with true, which writes the raw value 1.
		/// </summary>
		public bool SetReversePolarityProtectionInstalled(byte callerId)
		{
			return SetReversePolarityProtectionInstalled(true, callerId);
		}

		/// <summary>
		/// Delegates to the private overload with false, which writes the raw value 0.
		/// </summary>
		public bool SetReversePolarityProtectionUninstalled(byte callerId)
		{
			return SetReversePolarityProtectionInstalled(false, callerId);
		}

		/// <summary>
		/// The enabled flag is read-only in this class: there is a getter and a value item
		/// accessor, but no setter.
		/// </summary>
		public bool IsReversePolarityProtectionEnabled(byte callerId)
		{
			ushort rppEnabled = 0;
			this.ReadValue(_rppEnabledObjectItem, ref rppEnabled, callerId);
			return rppEnabled > 0;
		}

		/// <summary>
		/// Converts the raw ushort relay state into a ReversePolarityProtectionRelayState.
		/// </summary>
		public ReversePolarityProtectionRelayState GetRelayState(byte callerId)
		{
			// Unlike the other getters, the seed here is 1 rather than 0. It is the raw value
			// handed to the parser if ReadValue does not overwrite it.
			ushort relayState = 1;
			this.ReadValue(_relayStateObjectItem, ref relayState, callerId);
			// Closed is supplied to EnumParser.ParseEnum as the second argument alongside the raw
			// value.
			return EnumParser.ParseEnum(relayState, ReversePolarityProtectionRelayState.Closed);
		}

		/// <summary>
		/// Reads the maximum voltage delta as a float, seeded with 0.0f.
		/// </summary>
		public float GetRelayCloseMaximumVoltageDelta(byte callerId)
		{
			float voltageDelta = 0.0f;
			this.ReadValue(_relayCloseMaximumVoltageDeltaObjectItem, ref voltageDelta, callerId);
			return voltageDelta;
		}

		/// <summary>
		/// Writes the voltage delta unchanged. No range check is made before the value reaches
		/// WriteValue.
		/// </summary>
		public bool SetRelayCloseMaximumVoltageDelta(float voltage, byte callerId)
		{
			this.WriteValue(_relayCloseMaximumVoltageDeltaObjectItem, voltage, callerId);
			return true;
		}

		/// <summary>
		/// Reads the time held in the ControllerEnableTime object as a ushort.
		/// </summary>
		public ushort GetControllerEnabledTime(byte callerId)
		{
			ushort enabledTime = 0;
			this.ReadValue(_controllerEnableObjectItem, ref enabledTime, callerId);
			return enabledTime;
		}

		/// <summary>
		/// Forwards the time to WriteValue without validation and always returns true.
		/// </summary>
		public bool SetControllerEnabledTime(ushort time, byte callerId)
		{
			this.WriteValue(_controllerEnableObjectItem, time, callerId);
			return true;
		}

		/// <summary>
		/// Reads the relay switching delay as a ushort, seeded with 0.
		/// </summary>
		public ushort GetRelaySwitchingDelay(byte callerId)
		{
			ushort relaySwitchingDelay = 0;
			this.ReadValue(_relaySwitchingDelayObjectItem, ref relaySwitchingDelay, callerId);
			return relaySwitchingDelay;
		}

		public bool SetRelaySwitchingDelay(ushort delay, byte callerId)
		{
			this.WriteValue(_relaySwitchingDelayObjectItem, delay, callerId);
			return true;
		}

		/// <summary>
		/// Reads the minimum time below the voltage threshold as a ushort.
		/// </summary>
		public ushort GetVoltageBelowThresholdMinimumTime(byte callerId)
		{
			ushort belowThresholdMinimumTime = 0;
			this.ReadValue(_voltageBelowThresholdMinimumTimeObjectItem, ref belowThresholdMinimumTime, callerId);
			return belowThresholdMinimumTime;
		}

		public bool SetVoltageBelowThresholdMinimumTime(ushort time, byte callerId)
		{
			this.WriteValue(_voltageBelowThresholdMinimumTimeObjectItem, time, callerId);
			return true;
		}

		/// <summary>
		/// Reads through _relaySwitchingTimeOutObjectItem, which maps to the RelaySwitchingTimeOut
		/// object.
		/// </summary>
		public ushort GetRelaySwitchingTimeout(byte callerId)
		{
			ushort relaySwitchingTimeout = 0;
			this.ReadValue(_relaySwitchingTimeOutObjectItem, ref relaySwitchingTimeout, callerId);
			return relaySwitchingTimeout;
		}

		public bool SetRelaySwitchingTimeout(ushort timeout, byte callerId)
		{
			this.WriteValue(_relaySwitchingTimeOutObjectItem, timeout, callerId);
			return true;
		}

		/// <summary>
		/// Reads the maximum current for relay open as a float, seeded with 0.0f.
		/// </summary>
		public float GetRelayOpenMaximumCurrent(byte callerId)
		{
			float relayOpenMaximumCurrent = 0.0f;
			this.ReadValue(_relayOpenMaximumCurrentObjectItem, ref relayOpenMaximumCurrent, callerId);
			return relayOpenMaximumCurrent;
		}

		/// <summary>
		/// Current values are written as floats exactly as given, and the method always returns
		/// true.
		/// </summary>
		public bool SetRelayOpenMaximumCurrent(float current, byte callerId)
		{
			this.WriteValue(_relayOpenMaximumCurrentObjectItem, current, callerId);
			return true;
		}

		/// <summary>
		/// Reads the relay open current limit as a float. It is a separate object from the relay
		/// open maximum current read above.
		/// </summary>
		public float GetRelayOpenCurrentLimit(byte callerId)
		{
			float relayOpenCurrentLimit = 0.0f;
			this.ReadValue(_relayOpenCurrentLimitObjectItem, ref relayOpenCurrentLimit, callerId);
			return relayOpenCurrentLimit;
		}

		public bool SetRelayOpenCurrentLimit(float current, byte callerId)
		{
			this.WriteValue(_relayOpenCurrentLimitObjectItem, current, callerId);
			return true;
		}

		/// <summary>
		/// Reads the relay close current limit as a float, seeded with 0.0f.
		/// </summary>
		public float GetRelayCloseCurrentLimit(byte callerId)
		{
			float relayCloseCurrentLimit = 0.0f;
			this.ReadValue(_relayCloseCurrentLimitObjectItem, ref relayCloseCurrentLimit, callerId);
			return relayCloseCurrentLimit;
		}

		public bool SetRelayCloseCurrentLimit(float current, byte callerId)
		{
			this.WriteValue(_relayCloseCurrentLimitObjectItem, current, callerId);
			return true;
		}

		/// <summary>
		/// Reads the relay close voltage offset as a float, seeded with 0.0f.
		/// </summary>
		public float GetRelayCloseVoltageOffset(byte callerId)
		{
			float relayCloseVoltageOffset = 0.0f;
			this.ReadValue(_relayCloseVoltageOffsetObjectItem, ref relayCloseVoltageOffset, callerId);
			return relayCloseVoltageOffset;
		}

		/// <summary>
		/// Writes the offset unchanged and always returns true.
		/// </summary>
		public bool SetRelayCloseVoltageOffset(float offset, byte callerId)
		{
			this.WriteValue(_relayCloseVoltageOffsetObjectItem, offset, callerId);
			return true;
		}

		/// <summary>
		/// Each of the ValueItem accessors from here on passes the matching object item and the
		/// requested update frequency to GetValueItem. They let a monitor follow the raw device
		/// value instead of polling the typed getters.
		/// </summary>
		public ValueItem GetObservationLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_observationLevelObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetObservationTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_observationTimeObjectItem, updateFrequency, callerId);
		}

		/// <summary>
		/// Returns the raw installed item, not the bool view from
		/// IsReversePolarityProtectionInstalled. Consumers see the stored ushort.
		/// </summary>
		public ValueItem GetReversePolarityProtectionInstalledValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_rppInstalledObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetReversePolarityProtectionEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_rppEnabledObjectItem, updateFrequency, callerId);
		}

		/// <summary>
		/// Returns the raw relay state item, without the enum conversion that GetRelayState
		/// applies.
		/// </summary>
		public ValueItem GetRelayStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relayStateObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetRelayCloseMaximumVoltageDeltaValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relayCloseMaximumVoltageDeltaObjectItem, updateFrequency, callerId);
		}

		/// <summary>
		/// Exposes the ControllerEnableTime object under the EnabledTime naming used by the getter
		/// and setter.
		/// </summary>
		public ValueItem GetControllerEnabledTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_controllerEnableObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetRelaySwitchingDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relaySwitchingDelayObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetVoltageBelowThresholdMinimumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_voltageBelowThresholdMinimumTimeObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetRelaySwitchingTimeoutValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relaySwitchingTimeOutObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetRelayOpenMaximumCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relayOpenMaximumCurrentObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetRelayOpenCurrentLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relayOpenCurrentLimitObjectItem, updateFrequency, callerId);
		}

		public ValueItem GetRelayCloseCurrentLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relayCloseCurrentLimitObjectItem, updateFrequency, callerId);
		}

		/// <summary>
		/// This is the last of the value item accessors. It covers the relay close voltage offset
		/// in the same way as the others.
		/// </summary>
		public ValueItem GetRelayCloseVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_relayCloseVoltageOffsetObjectItem, updateFrequency, callerId);
		}

		/// <summary>
		/// Initializes object items.
		/// </summary>
		/// <returns>True in case of success.</returns>
		public override sealed bool InitObjectItems()
		{
			// Every lookup uses this one functions group together with DeviceType, which the base
			// class holds from the constructor arguments.
			EFunctionsGroups functionsGroup = EFunctionsGroups.DeviceReversePolarityProtectionFunctions;
			// The repository is a shared singleton, so all instances resolve object items from the
			// same mapping.
			DeviceObjectItemRepository deviceObjectItemRepository
				= DeviceObjectItemRepository.Instance;
			// The exception is captured rather than rethrown, so both catch clauses share the
			// single cleanup path below.
			Exception exception = null;

			try
			{
				// The lookups run in field order. If one throws, the remaining assignments are
				// skipped, while the fields already assigned keep their values until the reset
				// below.
				_observationLevelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
				                                                                             EFunctionObject
					                                                             .ReversePolarityProtectionObservationLevel);
				_observationTimeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
				                                                                            EFunctionObject
					                                                            .ReversePolarityProtectionObservationTime);
				_rppInstalledObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
				                                                                         EFunctionObject
					                                                         .ReversePolarityProtectionInstalled);
				_rppEnabledObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
				                                                                       EFunctionObject
					                                                       .ReversePolarityProtectionEnabled);
				// The relay state item is resolved in the same group as the rest, even though its
				// EFunctionObject name lacks the ReversePolarityProtection prefix.
				_relayStateObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
				                                                                       EFunctionObject.RelayState);
				_relayCloseMaximumVoltageDeltaObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
					functionsGroup,
					EFunctionObject
						.RelayCloseMaximumVoltageDelta);
				_controllerEnableObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
				                                                                             EFunctionObject.ControllerEnableTime);
				_relaySwitchingDelayObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
					EFunctionObject
						.RelaySwitchingDelay);
				_voltageBelowThresholdMinimumTimeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType,
					functionsGroup,
					EFunctionObject
						.VoltageBelowThresholdMinimumTime);
				_relaySwitchingTimeOutObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
					EFunctionObject
						.RelaySwitchingTimeOut);
				_relayOpenMaximumCurrentObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
					EFunctionObject
						.RelayOpenMaximumCurrent);
				_relayOpenCurrentLimitObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
				                                                                                  EFunctionObject
					                                                                  .RelayOpenCurrentLimit);
				_relayCloseCurrentLimitObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
					EFunctionObject
						.RelayCloseCurrentLimit);
				_relayCloseVoltageOffsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
					EFunctionObject
						.RelayCloseVoltageOffset);
			}
			catch (ArgumentException ex)
			{
				// An ArgumentException from a lookup is recorded, so the partial assignments can
				// be undone.
				exception = ex;
			}
			catch (ValueItemException ex)
			{
				// A ValueItemException is handled the same way as an ArgumentException.
				exception = ex;
			}

			if (exception != null)
			{
				// Resetting makes initialization all-or-nothing. For example, if the fifth lookup
				// fails, the four items already resolved are cleared too, instead of leaving a mix
				// of valid and null items.
				ResetObjectItems();
				return false;
			}

			// True is reached only when all fourteen lookups returned without throwing.
			return true;
		}

		/// <summary>
		/// Nulls every object item this class owns. The typed accessors and value item accessors
		/// then pass null items until InitObjectItems succeeds again.
		/// </summary>
		public override void ResetObjectItems()
		{
			_observationLevelObjectItem = null;
			_observationTimeObjectItem = null;
			_rppInstalledObjectItem = null;
			_rppEnabledObjectItem = null;
			_relayStateObjectItem = null;
			_relayCloseMaximumVoltageDeltaObjectItem = null;
			_controllerEnableObjectItem = null;
			_relaySwitchingDelayObjectItem = null;
			_voltageBelowThresholdMinimumTimeObjectItem = null;
			_relaySwitchingTimeOutObjectItem = null;
			_relayOpenMaximumCurrentObjectItem = null;
			_relayOpenCurrentLimitObjectItem = null;
			_relayCloseCurrentLimitObjectItem = null;
			_relayCloseVoltageOffsetObjectItem = null;
		}

		/// <summary>
		/// Maps the bool to the ushort encoding of the installed item: true becomes 1 and false
		/// becomes 0. A value written as true therefore reads back as true, since 1 is greater than
		/// zero.
		/// </summary>
		private bool SetReversePolarityProtectionInstalled(bool installed, byte callerId)
		{
			ushort newRppInstalled = (ushort)(installed ? 1 : 0);
			this.WriteValue(_rppInstalledObjectItem, newRppInstalled, callerId);
			// Like the public setters, this returns true whatever the outcome of WriteValue.
			return true;
		}

		#endregion Methods
	}
}
