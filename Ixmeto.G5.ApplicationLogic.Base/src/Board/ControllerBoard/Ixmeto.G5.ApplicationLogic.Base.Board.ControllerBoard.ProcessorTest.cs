using System.Collections.Generic;
using System.Threading;

using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.DeviceControl.ValueItems;

using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;


using Ixmeto.Common.Utilities.Generics;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    /// <summary>Interface for a processor test.</summary>
    public partial interface IProcessorTest : IDataExchange
    {
        /// <summary>Enables the object debugging. This function is a pure technical function.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool EnableObjectDebugging(byte callerId = 0);

        /// <summary>Disables the object debugging. This function is a pure technical function.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool DisableObjectDebugging(byte callerId = 0);

        /// <summary>Determines whether [is object debugging enabled]. This function is a pure technical function.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// <c>true</c> if [is object debugging enabled]; otherwise, <c>false</c>.</returns>
        bool IsObjectDebuggingEnabled(byte callerId = 0);
    }

    /// <summary>Base class for processor tests.</summary>
    public abstract class ProcessorTest : DataExchange, IProcessorTest
    {
        /// <summary>
        /// Protected so derived tests can use it; it is set only through
        /// InitObjectItems(EFunctionsGroups) with the derived class's group.
        /// </summary>
        protected IDeviceObjectItem EnableObjectDebuggingObjectItem;

        /// <summary>Initializes a new instance of the <see cref="ProcessorTest"/> class.</summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The device IO.</param>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="boardId">The board identifier.</param>
        protected ProcessorTest(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, G5DeviceType.ControllerBoard, deviceId, boardId)
        {
        }

        /// <summary>
        /// Any non-zero read counts as enabled, while enabling writes exactly 1.
        /// </summary>
        public bool EnableObjectDebugging(byte callerId)
        {
            return EnableObjectDebugging(true, callerId);
        }

        public bool DisableObjectDebugging(byte callerId)
        {
            return EnableObjectDebugging(false, callerId);
        }

        /// <summary>
        /// Treats any non-zero register value as enabled.
        /// </summary>
        public bool IsObjectDebuggingEnabled(byte callerId)
        {
            ushort value = 0;
            this.ReadValue<ushort>(EnableObjectDebuggingObjectItem, ref value, callerId);
            return value != 0;
        }

        /// <summary>
        /// Derived classes must call this base reset so the shared item is cleared as well.
        /// </summary>
        public override void ResetObjectItems()
        {
            EnableObjectDebuggingObjectItem = null;
        }

        /// <summary>Initializes the object items common to all processor tests.</summary>
        /// <param name="objectGroup">The object group of the processor test.</param>
        /// <returns></returns>
        protected virtual bool InitObjectItems(EFunctionsGroups objectGroup)
        {
            // The shared item is looked up in the caller's object group, so each processor test
            // addresses its own instance of it.
            var repository = DeviceObjectItemRepository.Instance;
            EnableObjectDebuggingObjectItem = repository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.ProcessorTestEnableObjectDebugging);
            return true;
        }

        /// <summary>
        /// Writes 1 or 0 and always returns true.
        /// </summary>
        private bool EnableObjectDebugging(bool enable, byte callerId)
        {
            ushort value = (ushort)(enable ? 1 : 0);
            this.WriteValue<ushort>(EnableObjectDebuggingObjectItem, value, callerId);
            return true;
        }
    }

    /// <summary>Processor test of the A15 processor.</summary>
    public sealed class ProcessorTestA15 : ProcessorTest, IProcessorTestA15, IProcessorTest
    {
        /// <summary>
        /// Resolved in the ProcessorTestA15 group.
        /// </summary>
        private IDeviceObjectItem _debugOutputObjectItem;

        /// <summary>Initializes a new instance of the <see cref="ProcessorTestA15"/> class.</summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The device IO.</param>
        /// <param name="board">The board.</param>
        public ProcessorTestA15(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            // Resolves the shared and A15 items before any method can use them.
            InitObjectItems();
        }

        /// <summary>
        /// Reads until a null or empty line comes back. Cancellation is checked after each stored
        /// line, so the lines read so far are returned.
        /// </summary>
        public IList<string> GetDebugOutput(CancellationToken cancellationToken, byte callerId)
        {
            var lines = new List<string>();
            var line = GetDebugOutputLine(callerId);
            while (!string.IsNullOrEmpty(line))
            {
                lines.Add(line);
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                line = GetDebugOutputLine(callerId);
            }

            return lines;
        }

        public override bool InitObjectItems()
        {
            var repository = DeviceObjectItemRepository.Instance;
            var group = EFunctionsGroups.ProcessorTestA15;

            // The base items must be set up with this group first. Without this call
            // EnableObjectDebuggingObjectItem stays unset.
            InitObjectItems(group);
            _debugOutputObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.ProcessorTestA15DebugOutput);
            return true;
        }

        public override void ResetObjectItems()
        {
            base.ResetObjectItems();
            _debugOutputObjectItem = null;
        }

        /// <summary>
        /// Starts from an empty string so an untouched read ends the GetDebugOutput loop.
        /// </summary>
        private string GetDebugOutputLine(byte callerId)
        {
            var line = string.Empty;
            this.ReadValue<string>(_debugOutputObjectItem, ref line, callerId);
            return line;
        }
    }

    /// <summary>Processor test of the C66 processor.</summary>
    public sealed class ProcessorTestC66 : ProcessorTest, IProcessorTestC66, IProcessorTest
    {
        private IDeviceObjectItem _voltageOffTimeStampObjectItem;
        private IDeviceObjectItem _voltageOnTimeStampObjectItem;

        /// <summary>Initializes a new instance of the <see cref="ProcessorTestC66"/> class.</summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The device IO.</param>
        /// <param name="board">The board.</param>
        public ProcessorTestC66(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            // Resolves the shared and C66 items before any getter runs.
            InitObjectItems();
        }

        /// <summary>
        /// Returns the raw 64-bit time stamp without conversion; it is 0 if the read leaves the
        /// value untouched.
        /// </summary>
        public ulong GetVoltageOffTimeStamp(byte callerId)
        {
            ulong value = 0;
            this.ReadValue<ulong>(_voltageOffTimeStampObjectItem, ref value, callerId);
            return value;
        }

        public ulong GetVoltageOnTimeStamp(byte callerId)
        {
            ulong value = 0;
            this.ReadValue<ulong>(_voltageOnTimeStampObjectItem, ref value, callerId);
            return value;
        }

        public override bool InitObjectItems()
        {
            var group = EFunctionsGroups.ProcessorTestC66;
            var repository = DeviceObjectItemRepository.Instance;

            // The base items must be set up with this group as well, or the object debugging
            // methods would use a null item.
            InitObjectItems(group);
            _voltageOffTimeStampObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.ProcessorTestC66VoltageOffTimeStamp);
            _voltageOnTimeStampObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.ProcessorTestC66VoltageOnTimeStamp);
            return true;
        }

        public override void ResetObjectItems()
        {
            base.ResetObjectItems();
            _voltageOffTimeStampObjectItem = null;
            _voltageOnTimeStampObjectItem = null;
        }
    }
}
