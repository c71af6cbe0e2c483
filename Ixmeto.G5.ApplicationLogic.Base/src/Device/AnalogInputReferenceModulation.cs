using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
	/// <summary>
	/// Implementation of <see cref="IAnalogInputReferenceModulation"/>.
	/// </summary>
	public abstract class AnalogInputReferenceModulation : DataMonitoring, IAnalogInputReferenceModulation, IAnalogInputReferenceModulationMonitoring
	{
		#region fields

		/// <summary>
		/// Both items come from the functions group that the derived class passes to
		/// InitObjectItems(functionsGroup); they stay null until then.
		/// </summary>
		private IDeviceObjectItem? _modulationRangeScaleMaximumValueObjectItem;
		private IDeviceObjectItem? _effectiveValueObjectItem;

		#endregion

		#region construction

		/// <summary>
		/// Initializes a new instance of <see cref="AnalogInputReferenceModulation"/>.
		/// </summary>
		/// <param name="valueItemFactory">The application's internal factory for generating <see cref="ValueItem"/>-objects.</param>
		/// <param name="valueItemHelper"> The application's internal helper for the ValueItem concept.</param>
		/// <param name="topConIo">The resource for communication with the device.</param>
		/// <param name="deviceType">The <see cref="G5DeviceType"/> of the device with the data concerned.</param>
		/// <param name="deviceId">The id of the device with the data concerned.</param>
		/// <param name="boardId">The id of the board of the device with the data concerned. 
		/// When the device is connected directly, pass the value <see cref="TopCon5Io.LocalBoardId"/>.</param>
		private AnalogInputReferenceModulation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
			: base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			// This is a virtual call from the constructor: the derived override runs before the
			// derived constructor body, so it must not depend on fields that body sets.
			InitObjectItems();
		}

		/// <summary>
		/// Initializes a new instance of <see cref="AnalogInputReferenceModulation"/>.
		/// </summary>
		/// <param name="valueItemFactory">The application's internal factory for generating <see cref="ValueItem"/>-objects.</param>
		/// <param name="valueItemHelper"> The application's internal helper for the ValueItem concept.</param>
		/// <param name="topConIo">The resource for communication with the device.</param>
		/// <param name="device">The <see cref="IDevice"/> with the data concerned.</param>
		protected AnalogInputReferenceModulation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId) {}

		#endregion

		#region method - interface

		/// <inheritdoc/>
		public float GetModulationRangeScaleMaximumValue(byte callerId)
		{
			// The result stays 0 only if ReadValue leaves it unchanged; this method swallows no
			// exceptions, so communication failures reach the caller.
			float scale = 0;
			ReadValue(_modulationRangeScaleMaximumValueObjectItem, ref scale, callerId);
			return scale;
		}

		/// <inheritdoc/>
		public bool SetModulationRangeScaleMaximumValue(float scale, byte callerId)
		{
			WriteValue(_modulationRangeScaleMaximumValueObjectItem, scale, callerId);
			// This always returns true. A failed write shows up only as an exception from
			// WriteValue.
			return true;
		}

		/// <inheritdoc/>
		public float GetEffectiveReferenceValue(byte callerId)
		{
			float referenceValue = 0;
			ReadValue(_effectiveValueObjectItem, ref referenceValue, callerId);
			return referenceValue;
		}

		/// <inheritdoc/>
		public ValueItem GetModulationRangeScaleMaximumValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_modulationRangeScaleMaximumValueObjectItem, updateFrequency, callerId);
		}

		/// <inheritdoc/>
		public ValueItem GetEffectiveReferenceValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_effectiveValueObjectItem, updateFrequency, callerId);
		}

		/// <inheritdoc/>
		public abstract override bool InitObjectItems();

		/// <inheritdoc/>
		public override void ResetObjectItems()
		{
			_modulationRangeScaleMaximumValueObjectItem = null;
			_effectiveValueObjectItem = null;
		}

		#endregion

		#region methods (protected)

		/// <summary>
		/// Initializes the object items, which are necessary for the communication with the device.
		/// </summary>
		/// <param name="functionsGroup">The <see cref="DeviceObjectItemMapping.EFunctionsGroups"/> the AnalogInput feature is part of.</param>
		/// <returns>Indicates, if the object items could be initialized.</returns>
		protected virtual bool InitObjectItems(DeviceObjectItemMapping.EFunctionsGroups functionsGroup)
		{
			DeviceObjectItemMapping.DeviceObjectItemRepository deviceObjectRepository = DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

			Exception? exception = null;
			try
			{
				_modulationRangeScaleMaximumValueObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.InputReferenceModulationRangeMaximumValue);
				_effectiveValueObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.InputReferenceModulationEffectiveValue);
			}
			catch (ArgumentException ex) { exception = ex; }
			catch (ValueItemException ex) { exception = ex; }

			// If either lookup fails, both items are reset, so a device type that lacks one of
			// them leaves the feature unusable as a whole.
			if (exception != null)
			{
				ResetObjectItems();
				return false;
			}

			return true;
		}

		#endregion
	}
}
