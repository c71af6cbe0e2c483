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
	/// Implementation of <see cref="IAnalogInputRanges"/>.
	/// </summary>
	public sealed class AnalogInputRanges : DataExchange, IAnalogInputRanges
	{
		#region fields

		/// <summary>
		/// The device lists ranges as a cursor: the first-range object restarts the listing and
		/// each read of the next-range object advances it, so reads must stay in this order.
		/// </summary>
		private IDeviceObjectItem? _firstRangeObjectItem;
		private IDeviceObjectItem? _nextRangeObjectItem;

		#endregion

		#region construction

		/// <summary>
		/// Gets an instance of <see cref="AnalogInputRanges"/>.
		/// </summary>
		/// <param name="valueItemHelper"> The application's internal helper for the ValueItem concept.</param>
		/// <param name="topConIo">The resource for communication with the device.</param>
		/// <param name="deviceType">The <see cref="G5DeviceType"/> of the device with the data concerned.</param>
		/// <param name="deviceId">The id of the device with the data concerned.</param>
		/// <param name="boardId">The id of the board of the device with the data concerned. 
		/// When the device is connected directly, pass the value <see cref="TopCon5Io.LocalBoardId"/>.</param>
		public AnalogInputRanges(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
			: base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			InitObjectItems();
		}

		/// <summary>
		/// Gets an instance of <see cref="AnalogInputRanges"/>.
		/// </summary>
		/// <param name="valueItemHelper"> The application's internal helper for the ValueItem concept.</param>
		/// <param name="topConIo">The resource for communication with the device.</param>
		/// <param name="device">The <see cref="IDevice"/> with the data concerned.</param>
		public AnalogInputRanges(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
		{ }

		#endregion

		#region method (interface)

		/// <inheritdoc/>
		public IList<AnalogInputRange> GetRanges(byte callerId)
		{
			return GetRanges(CancellationToken.None, callerId);
		}

		/// <inheritdoc/>
		public IList<AnalogInputRange> GetRanges(CancellationToken cancellationToken, byte callerId)
		{
			List<AnalogInputRange> ranges = new();
			short currentRange = GetFirstRange(callerId);

			// A negative first value means the device reports no ranges, or the first-range object
			// was not found; an empty list is returned then.
			if (currentRange < 0)
				return ranges;

			do
			{ 
				if (cancellationToken.IsCancellationRequested)
					break;

				// Values the enum does not define are skipped, but the walk still goes on to the
				// next entry.
				if (EnumParser.TryParseEnum<AnalogInputRange>(currentRange, out AnalogInputRange analogInputRange))
				{
					ranges.Add(analogInputRange);
				}
				currentRange = GetNextRange(callerId);
			}
			while (currentRange >= 0);

			return ranges;
		}

		#endregion

		#region method (override)

		/// <summary>
		/// Initializes the object items, which are necessary for the communication with the device.
		/// </summary>
		/// <returns>Indicates, if the object items could be initialized.</returns>
		public override bool InitObjectItems()
		{
			DeviceObjectItemMapping.DeviceObjectItemRepository deviceObjectRepository = DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

			G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups functionsGroup = DeviceObjectItemMapping.EFunctionsGroups.AnalogInput; ;
			Exception? exception = null;
			try
			{
				_firstRangeObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.AnalogInputFirstRange);
				_nextRangeObjectItem = deviceObjectRepository.GetDeviceObjectItem(DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.AnalogInputNextRange);
			}
			catch (ArgumentException ex) { exception = ex; }
			catch (ValueItemException ex) { exception = ex; }

			// On any lookup failure both items are cleared so that no half-initialized pair is
			// left; reads then go through ReadValue with a null item.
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
			_firstRangeObjectItem = null;
			_nextRangeObjectItem = null;
		}

		private short GetFirstRange(byte callerId)
		{
			// -1 is the "no entry" marker: it is kept when the device answers
			// ETalkResultParameterNotExist, because that exception is swallowed. Other failures still
			// propagate.
			short res = -1;

			try
			{
				ReadValue(_firstRangeObjectItem, ref res, callerId);
			}
			catch (ValueItemException ex) when (ex.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.ETalkResultParameterNotExist) { }

			return res;
		}

		private short GetNextRange(byte callerId)
		{
			short res = -1;

			try
			{
				ReadValue(_nextRangeObjectItem, ref res, callerId);
			}
			catch (ValueItemException ex) when (ex.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.ETalkResultParameterNotExist) { }

			return res;
		}

		#endregion
	}
}
