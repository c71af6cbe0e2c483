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
    /// <summary>An interface for debug output objects.</summary>
    public partial interface IDebugOutput : IDataExchange
    {
        /// <summary>Enables the console output.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool EnableConsoleOutput(byte callerId = 0);

        /// <summary>Disables the console output.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool DisableConsoleOutput(byte callerId = 0);

        /// <summary>Determines whether [is console output enabled].</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// <c>true</c> if [is console output enabled]; otherwise, <c>false</c>.</returns>
        bool IsConsoleOutputEnabled(byte callerId = 0);


        /// <summary>Gets the time stamp format.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        TimeStampFormat GetTimeStampFormat(byte callerId = 0);

        /// <summary>Sets the time stamp format.</summary>
        /// <param name="timeStampFormat">The time stamp format.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetTimeStampFormat(TimeStampFormat timeStampFormat, byte callerId = 0);


        /// <summary>Gets the time stamp precision.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        TimeStampPrecision GetTimeStampPrecision(byte callerId = 0);

        /// <summary>Sets the time stamp precision.</summary>
        /// <param name="timeStampPrecision">The time stamp precision.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetTimeStampPrecision(TimeStampPrecision timeStampPrecision, byte callerId = 0);


        /// <summary>Gets the debug output.</summary>
        /// <param name="numberOfLines">The number of lines.</param>
        /// <param name="cancellationToken">Notification that operation(s) should be canceled.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        IList<string> GetDebugOutput(uint numberOfLines, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>Gets the debug output.</summary>
        /// <param name="cancellationToken">Notification that operation(s) should be canceled.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        IList<string> GetDebugOutput(CancellationToken cancellationToken, byte callerId = 0);
    }

    /// <summary>Debug output of the controller board.</summary>
    public class DebugOutput : DataExchange, IDebugOutput
    {
        /// <summary>
        /// Device object items are looked up once from the repository in the constructor and are
        /// null after ResetObjectItems until InitObjectItems runs again.
        /// </summary>
        private IDeviceObjectItem _enableConsoleOutput;
        private IDeviceObjectItem _timeStampFormat;
        private IDeviceObjectItem _timeStampPrecision;
        private IDeviceObjectItem _debugOutputObjectItem;

        /// <summary>Initializes a new instance of the <see cref="DebugOutput"/> class.</summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The device IO.</param>
        /// <param name="board">The board.</param>
        public DebugOutput(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            // Object items must be resolved before any read or write, since every public method
            // passes these fields straight to ReadValue or WriteValue.
            InitObjectItems();
        }

        public bool EnableConsoleOutput(byte callerId)
        {
            return EnableConsoleOutput(true, callerId);
        }

        public bool DisableConsoleOutput(byte callerId)
        {
            return EnableConsoleOutput(false, callerId);
        }

        /// <summary>
        /// Any non-zero register value counts as enabled, not only the 1 written by
        /// EnableConsoleOutput.
        /// </summary>
        public bool IsConsoleOutputEnabled(byte callerId)
        {
            ushort value = 0;
            this.ReadValue<ushort>(_enableConsoleOutput, ref value, callerId);
            return value != 0;
        }

        /// <summary>
        /// A raw value outside TimeStampFormat falls back to DateAndTime instead of failing.
        /// </summary>
        public TimeStampFormat GetTimeStampFormat(byte callerId)
        {
            ushort value = 0;
            this.ReadValue<ushort>(_timeStampFormat, ref value, callerId);
            return EnumParser.ParseEnum<TimeStampFormat>(value, TimeStampFormat.DateAndTime);
        }

        /// <summary>
        /// Always returns true; whether the write took effect is not checked here.
        /// </summary>
        public bool SetTimeStampFormat(TimeStampFormat timeStampFormat, byte callerId)
        {
            this.WriteValue<ushort>(_timeStampFormat, (ushort)timeStampFormat, callerId);
            return true;
        }

        /// <summary>
        /// A raw value outside TimeStampPrecision falls back to Seconds.
        /// </summary>
        public TimeStampPrecision GetTimeStampPrecision(byte callerId)
        {
            ushort value = 0;
            this.ReadValue<ushort>(_timeStampPrecision, ref value, callerId);
            return EnumParser.ParseEnum<TimeStampPrecision>(value, TimeStampPrecision.Seconds);
        }

        public bool SetTimeStampPrecision(TimeStampPrecision timeStampPrecision, byte callerId)
        {
            this.WriteValue<ushort>(_timeStampPrecision, (ushort)timeStampPrecision, callerId);
            return true;
        }

        /// <summary>
        /// Reads at most numberOfLines lines, one device read per line. Zero returns an empty list
        /// without touching the device.
        /// </summary>
        public IList<string> GetDebugOutput(uint numberOfLines, CancellationToken cancellationToken, byte callerId)
        {
            var lines = new List<string>();
            for (uint lineIndex = 0; lineIndex < numberOfLines; lineIndex++)
            {
                var line = GetDebugOutputLine(callerId);
                // A null or empty line means the buffer is drained, so the loop stops early and
                // may return fewer lines than asked for.
                if (string.IsNullOrEmpty(line))
                {
                    break;
                }

                lines.Add(line);
                // Cancellation is checked only after a line is stored, so a line already read is
                // never lost; cancelling returns the lines gathered so far.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
            }

            return lines;
        }

        /// <summary>
        /// Reads until the device returns a null or empty line, so the number of device reads is
        /// unbounded while output keeps arriving; only cancellation can stop it sooner.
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

        /// <summary>
        /// All four items come from the DebugOutput group for this board's device type.
        /// </summary>
        public override bool InitObjectItems()
        {
            var repository = DeviceObjectItemRepository.Instance;
            var group = EFunctionsGroups.DebugOutput;

            _enableConsoleOutput = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.DebugOutputEnableConsoleOutput);
            _timeStampFormat = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.DebugOutputTimeStampFormat);
            _timeStampPrecision = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.DebugOutputTimeStampPrecision);
            _debugOutputObjectItem = repository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.DebugOutputLine);
            return true;
        }

        public override void ResetObjectItems()
        {
            _enableConsoleOutput = null;
            _timeStampFormat = null;
            _timeStampPrecision = null;
            _debugOutputObjectItem = null;
        }

        /// <summary>
        /// Encodes the flag as 1 or 0 in a ushort register; always returns true.
        /// </summary>
        private bool EnableConsoleOutput(bool enable, byte callerId)
        {
            ushort value = (ushort)(enable ? 1 : 0);
            this.WriteValue<ushort>(_enableConsoleOutput, value, callerId);
            return true;
        }

        /// <summary>
        /// Starts from an empty string so a read that leaves the value untouched reads as end of
        /// output.
        /// </summary>
        private string GetDebugOutputLine(byte callerId)
        {
            var line = string.Empty;
            this.ReadValue<string>(_debugOutputObjectItem, ref line, callerId);
            return line;
        }
    }
}
