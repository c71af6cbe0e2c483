using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
	/// <summary>
	/// Implementation of <see cref="IAnalogOutputFunctions"/>.
	/// </summary>
	public sealed class AnalogOutputFunctions : DataExchange, IAnalogOutputFunctions
	{
		#region fields

		/// <summary>
		/// The first/next items form a cursor on the device. The details item describes whichever
		/// function the cursor last returned, so it must be read right after the first or next
		/// read.
		/// </summary>
		private IDeviceObjectItem? _firstFunctionObjectItem;
		private IDeviceObjectItem? _nextFunctionObjectItem;
		private IDeviceObjectItem? _functionDetailsObjectItem;

		#endregion

		#region construction

		/// <summary>
		/// Initializes a new instance of <see cref="AnalogOutputFunctions"/>.
		/// </summary>
		/// <param name="valueItemHelper"> The application's internal helper for the ValueItem concept.</param>
		/// <param name="topConIo">The resource for communication with the device.</param>
		/// <param name="deviceType">The <see cref="G5DeviceType"/> of the device with the data concerned.</param>
		/// <param name="deviceId">The id of the device with the data concerned.</param>
		/// <param name="boardId">The id of the board of the device with the data concerned. 
		/// When the device is connected directly, pass the value <see cref="TopCon5Io.LocalBoardId"/>.</param>
		public AnalogOutputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
			: base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			InitObjectItems();
		}

		/// <summary>
		/// Initializes a new instance of <see cref="AnalogOutputFunctions"/>.
		/// </summary>
		/// <param name="valueItemHelper"> The application's internal helper for the ValueItem concept.</param>
		/// <param name="topConIo">The resource for communication with the device.</param>
		/// <param name="device">The <see cref="IDevice"/> with the data concerned.</param>
		public AnalogOutputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
		{ }

		#endregion

		#region method (interface)

		/// <inheritdoc/>
		public IList<AnalogOutputFunction> GetFunctions(byte callerId)
		{
			return GetFunctions(CancellationToken.None, callerId);
		}

		/// <inheritdoc/>
		public IList<AnalogOutputFunction> GetFunctions(CancellationToken cancellationToken, byte callerId)
		{
			List<AnalogOutputFunction> functions = new();
			// A negative first value, including the -1 kept when the object is not found, yields
			// an empty list.
			short currentFunction = GetFirstFunction(callerId);

			if (currentFunction < 0)
				return functions;

			do
			{ 
				if (cancellationToken.IsCancellationRequested)
					break;

				// Codes not defined in AnalogOutputFunction are skipped, but iteration continues.
				if (EnumParser.TryParseEnum<AnalogOutputFunction>(currentFunction, out AnalogOutputFunction analogOutputFunction))
				{
					functions.Add(analogOutputFunction);
				}
				currentFunction = GetNextFunction(callerId);
			}
			while (currentFunction >= 0);

			return functions;
		}

		/// <inheritdoc/>
		public IList<IDeviceItemSupportInformation<AnalogOutputFunction>> GetFunctionsWithSupportInformation(byte callerId)
		{
			return GetFunctionsWithSupportInformation(CancellationToken.None, callerId);
		}

		/// <inheritdoc/>
		public IList<IDeviceItemSupportInformation<AnalogOutputFunction>> GetFunctionsWithSupportInformation(CancellationToken cancellationToken, byte callerId)
		{
			List<IDeviceItemSupportInformation<AnalogOutputFunction>> functions = new();
			IDeviceItemSupportInformation<AnalogOutputFunction>? currentFunction = GetFirstFunctionsWithSupportInformation(callerId);

			// Here null ends the list, and null also comes back for a missing details object.
			// As in GetFunctions, an unknown function code is skipped and the listing continues.
			if (currentFunction == null)
				return functions;

			do
			{
				if (cancellationToken.IsCancellationRequested)
					break;

				functions.Add(currentFunction);
				currentFunction = GetNextFunctionsWithSupportInformation(callerId);
			}
			while (currentFunction != null);

			return functions;
		}
		#endregion

		#region methods (override)

		/// <summary>
		/// Initializes the object items, which are necessary for the communication with the device.
		/// </summary>
		/// <returns>Indicates, if the object items could be initialized.</returns>
		public override bool InitObjectItems()
		{
			DeviceObjectItemMapping.DeviceObjectItemRepository deviceObjectRepository = DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

			G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups functionsGroup = DeviceObjectItemMapping.EFunctionsGroups.AnalogOutput;
			Exception? exception = null;
			try
			{
				_firstFunctionObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.AnalogOutputFirstFunction);
				_nextFunctionObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.AnalogOutputNextFunction);
				_functionDetailsObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.AnalogOutputFunctionDetails);
			}
			catch (ArgumentException ex) { exception = ex; }
			catch (ValueItemException ex) { exception = ex; }

			// If any of the three lookups fails, all three are cleared, so both listings then fail
			// together.
			if (exception != null)
			{
				ResetObjectItems();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Resets the object items that were initialized by <see cref="InitObjectItems"/>.
		/// </summary>
		public override void ResetObjectItems()
		{
			_firstFunctionObjectItem = null;
			_nextFunctionObjectItem = null;
			_functionDetailsObjectItem = null;
		}

		private short GetFirstFunction(byte callerId)
		{
			short res = -1;

			try
			{ 
				ReadValue(_firstFunctionObjectItem, ref res, callerId);
			}
			catch (ValueItemException ex) when (ex.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.ETalkResultParameterNotExist) { }

			return res;
		}

		private short GetNextFunction(byte callerId)
		{
			short res = -1;

			try
			{
				ReadValue(_nextFunctionObjectItem, ref res, callerId);
			}
			catch (ValueItemException ex) when (ex.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.ETalkResultParameterNotExist) { }

			return res;
		}

		private ushort GetFunctionDetails(byte callerId)
		{
			// There is no catch here; ETalkResultParameterNotExist is handled by the caller,
			// GetDeviceSupportInformation.
			ushort res = 0;

			ReadValue(_functionDetailsObjectItem, ref res, callerId);

			return res;
		}

		private IDeviceItemSupportInformation<AnalogOutputFunction>? GetFirstFunctionsWithSupportInformation(byte callerId)
		{
			short functionValue = GetFirstFunction(callerId);
			while (functionValue >= 0 && !EnumParser.TryParseEnum<AnalogOutputFunction>(functionValue, out _))
				functionValue = GetNextFunction(callerId);
			return GetDeviceSupportInformation(functionValue, callerId);
		}

		private IDeviceItemSupportInformation<AnalogOutputFunction>? GetNextFunctionsWithSupportInformation(byte callerId)
		{
			short functionValue = GetNextFunction(callerId);
			while (functionValue >= 0 && !EnumParser.TryParseEnum<AnalogOutputFunction>(functionValue, out _))
				functionValue = GetNextFunction(callerId);
			return GetDeviceSupportInformation(functionValue, callerId);
		}

		private IDeviceItemSupportInformation<AnalogOutputFunction>? GetDeviceSupportInformation(short functionValue, byte callerId)
		{
			// The details are read only after the code parses, so the device's details stay paired
			// with the function just read from the cursor.
			if (!EnumParser.TryParseEnum<AnalogOutputFunction>(functionValue, out AnalogOutputFunction analogOutputFunction))
				return null;

			try
			{
				ushort functionDetails = GetFunctionDetails(callerId);
				// Bit 0 of the details means supported and bit 1 means editable. For example, 0x3
				// gives supported and editable, and 0x2 gives editable but not supported.
				bool isSupported = (functionDetails & 0x1) > 0;
				bool isEditable = (functionDetails & 0x2) > 0;

				return new DeviceItemSupportInformation<AnalogOutputFunction>(analogOutputFunction, isSupported, isEditable);
			}
			catch (ValueItemException ex) when (ex.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.ETalkResultParameterNotExist) { }

			return null;
		}

		#endregion
	}
}
