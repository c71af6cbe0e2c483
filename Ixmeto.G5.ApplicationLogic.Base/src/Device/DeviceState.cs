using System;
using System.Collections;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
	/// <summary>
	/// This class defines the device state.
	/// </summary>
	public sealed class DeviceState : State, IDeviceState, IDeviceStateMonitoring
	{
		#region Fields

		private IDeviceObjectItem _incidentMaskDeviceObjectItem;
		private IDeviceObjectItem _numberOfConverterBoardsObjectItem;

		#endregion fields

		#region Construction

		/// <summary>
		/// A Constructor that Initializes a new instance of the <see cref="DeviceState"/> class.
		/// </summary>
		/// <param name="valueItemFactory">The value item factory.</param>
		/// <param name="valueItemHelper">The value item helper.</param>
		/// <param name="topConIo">The top console IO instance.</param>
		/// <param name="device">The device owning this extended state instance.</param>
		public DeviceState(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: base(valueItemFactory, valueItemHelper, topConIo, device)
		{
			InitObjectItems();
		}

		#endregion Construction

		#region Methods

		public BitArray GetIncidentMask(byte callerId)
		{
			ushort numberOfConverterBoards = 0;
			this.ReadValue(_numberOfConverterBoardsObjectItem, ref numberOfConverterBoards, callerId);
			// The stored count excludes the default controller board, so it is incremented; a
			// stored 2 gives a mask of 3 bits.
			numberOfConverterBoards++; //One controller board is installed by default

			ushort incidentMask = 0;
			this.ReadValue(_incidentMaskDeviceObjectItem, ref incidentMask, callerId);
			// GetBytes of a ushort yields 2 bytes, so the full mask always holds 16 bits, lowest
			// bit first.
			BitArray bitMaskFull = new BitArray(BitConverter.GetBytes(incidentMask));
			// An untouched count of 0 still yields one bit, for the controller board.
			BitArray bitMask = new BitArray(numberOfConverterBoards);

			// A count above 16 would index past the 16-bit full mask and throw.
			for (int i = 0; i < numberOfConverterBoards; i++)
			{
				bitMask[i] = bitMaskFull[i];
			}

			return bitMask;
		}

		public bool HasBoardIncident(ushort boardId, byte callerId)
		{
			// The local board id maps to bit 0; any other id is used directly as the bit index.
			int boardIndex = boardId == TopCon5Io.LocalBoardId ? 0 : boardId; //Local board is at index 0
			// Each call rereads both the board count and the mask from the device.
			BitArray incidentMask = GetIncidentMask(callerId);

			// Ids at or beyond the board count are rejected rather than reading a bit that is
			// outside the trimmed mask.
			if (boardIndex >= incidentMask.Count)
			{
				throw new ArgumentOutOfRangeException(nameof(boardId));
			}

			return incidentMask[boardIndex];
		}

		public ValueItem GetIncidentMaskValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
		{
			return GetValueItem(_incidentMaskDeviceObjectItem, updateFrequency, callerId);
		}

		/// <summary>
		/// Initializes object items.
		/// </summary>
		/// <returns>True in case of success.</returns>
		public override sealed bool InitObjectItems()
		{
			InitObjectItems(EFunctionsGroups.SystemFunctions);
			return true;
		}

		public override void ResetObjectItems()
		{
			base.ResetObjectItems();
			_incidentMaskDeviceObjectItem = null;
			_numberOfConverterBoardsObjectItem = null;
		}

		protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
		{
			// Base items must resolve first; if they fail, this class's items are not looked up at
			// all.
			if (!base.InitObjectItems(functionsGroup))
			{
				return false;
			}

			DeviceObjectItemRepository repo = DeviceObjectItemRepository.Instance;
			Exception exception = null;

			try
			{
				_incidentMaskDeviceObjectItem = repo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SystemTransientIncidentmask);
				// The converter board count lives in the subarray functions group, not the group
				// passed in.
				_numberOfConverterBoardsObjectItem = repo.GetDeviceObjectItem(DeviceType, EFunctionsGroups.SubarrayFunctions, EFunctionObject.SubarrayNumberOfConv);
			}
			catch (ArgumentException ex)
			{
				exception = ex;
			}
			catch (ValueItemException ex)
			{
				exception = ex;
			}

			if (exception != null)
			{
				// Also resets the base items, so a failure here clears the whole state, not only
				// the two fields.
				ResetObjectItems();
				return false;
			}

			return true;
		}

		#endregion Methods
	}
}
