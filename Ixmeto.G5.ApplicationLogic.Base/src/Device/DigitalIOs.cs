using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionsGroups;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.EFunctionObject;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
	#region Functions

	/// <summary>
	/// DigitalInput functions. See <see cref="IDigitalInputFunctions"/>
	/// </summary>
	public sealed class DigitalInputFunctions : DigitalFunctions<DigitalInputFunction>, IDigitalInputFunctions
	{
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="valueItemHelper"><see cref="ValueItemHelper"/> instance</param>
		/// <param name="topConIo"><see cref="ITopConIo"/> instance for read and write access to the device object directory.</param>
		/// <param name="deviceType">Device type</param>
		/// <param name="deviceId">Device id</param>
		/// <param name="boardId">Board id</param>
		public DigitalInputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType,
			ushort deviceId, ushort boardId) : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			// The items are resolved while the object is being built, so a newly made instance is
			// ready to use. The bool result from the initialisation is not checked here.
			InitObjectItems();
		}

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="valueItemHelper"><see cref="ValueItemHelper "/> instance.</param>
		/// <param name="topConIo"><see cref="ITopConIo"/> instance for read and write access to the device object directory.</param>
		/// <param name="device">IDevice (from power supply).</param>
		public DigitalInputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
		{
		}

		/// <summary>
		/// See <see cref="DigitalFunctions{T}"/>
		/// </summary>
		/// <returns>Returns <code>true</code> on success, else <code>false</code></returns>
		public override bool InitObjectItems()
		{
			// This maps the generic group lookup onto the digital input group. The base class is
			// given only the group, and the output class passes its own group the same way.
			return InitObjectItems(EFunctionsGroups.DigitalInput);
		}
	}

	/// <summary>
	/// DigitalOutput functions: See <see cref="IDigitalOutputFunctions"/>
	/// </summary>
	public sealed class DigitalOutputFunctions : DigitalFunctions<DigitalOutputFunction>, IDigitalOutputFunctions
	{
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="valueItemHelper"><see cref="ValueItemHelper"/> instance</param>
		/// <param name="topConIo"><see cref="ITopConIo"/> instance for read and write access to the device object directory.</param>
		/// <param name="deviceType">Device type</param>
		/// <param name="deviceId">Device id</param>
		/// <param name="boardId">Board id</param>
		public DigitalOutputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType,
			ushort deviceId, ushort boardId) : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
		{
			// This mirrors the input class. Construction resolves the object items at once, and a
			// false result is ignored.
			InitObjectItems();
		}

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="valueItemHelper"><see cref="ValueItemHelper "/> instance.</param>
		/// <param name="topConIo"><see cref="ITopConIo"/> instance for read and write access to the device object directory.</param>
		/// <param name="device">IDevice (from power supply).</param>
		public DigitalOutputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
			: this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
		{
		}

		/// <summary>
		/// See <see cref="DigitalFunctions{T}"/>
		/// </summary>
		/// <returns>Returns <code>true</code> on success, else <code>false</code></returns>
		public override bool InitObjectItems()
		{
			// Only the group differs from DigitalInputFunctions. Passing the wrong group here
			// would make this class read the input function items.
			return InitObjectItems(EFunctionsGroups.DigitalOutput);
		}
	}

	#endregion
}
