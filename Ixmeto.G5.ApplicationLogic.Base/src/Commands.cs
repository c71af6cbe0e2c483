using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Provides access to commands.
    /// </summary>
    public abstract class Commands : DataExchange, ICommands
    {
        /// <summary>
        /// Object item for voltage on command.
        /// </summary>
        private IDeviceObjectItem _voltageOnObjectItem;

        /// <summary>
        /// Object item for voltage off command.
        /// </summary>
        private IDeviceObjectItem _voltageOffObjectItem;

        /// <summary>
        /// Object item for clear incidents command.
        /// </summary>
        private IDeviceObjectItem _clearIncidentsObjectItem;

        /// <summary>
        /// Object item for board reset.
        /// </summary>
        private IDeviceObjectItem _resetObjectItem;

        /// <summary>
        /// Object item for saving to non volatile memory.
        /// </summary>
        private IDeviceObjectItem _saveSettingsObjectItem;

        /// <summary>
        /// Object item for start test mode.
        /// </summary>
        private IDeviceObjectItem _startTestModeObjectItem;

        /// <summary>
        /// Object item for stop test mode.
        /// </summary>
        private IDeviceObjectItem _stopTestModeObjectItem;

        #region Constructors and Destructors

        /// <summary>
        /// Basic constructor for class <see cref="Commands" />.
        /// </summary>
        /// <param name="valueItemHelper">Needed to get the value item helper when value items are received through monitoring.</param>
        /// <param name="topConIo">Reference to TopCon5 IO (TopCon device access).</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="deviceId">ID of the corresponding device.</param>
        /// <param name="boardId">ID of the corresponding board.</param>
        private Commands(
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId,
            ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
            {
            }

        /// <summary>
        /// Constructor for commands for board functions.
        /// </summary>
        /// <param name="valueItemHelper">Needed to get the value item helper when value items are received through monitoring.</param>
        /// <param name="topConIo">Reference to TopCon5 IO (connector layer).</param>
        /// <param name="board">Parent board (for initializing internal fields).</param>
        public Commands(
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IBoard board) :
            this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        /// <summary>
        /// Constructor for commands for device functions.
        /// </summary>
        /// <param name="valueItemHelper">Needed to get the value item helper when value items are received through monitoring.</param>
        /// <param name="topConIo">Reference to TopCon5 IO (connector layer).</param>
        /// <param name="device">Parent device (for initializing internal fields).</param>
        public Commands(
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device) :
            this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId,
                device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Constructor for system commands.
        /// </summary>
        /// <param name="valueItemHelper">Needed to get the value item helper when value items are received through monitoring.</param>
        /// <param name="topConIo">Reference to TopCon5 IO (connector layer).</param>
        /// <param name="system">Parent system (for initializing internal fields).</param>
        public Commands(
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            ISystem system) :
            this(valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

#endregion Constructors and Destructors
#region Interface ICommands
        /// <summary>
        /// Method to switch voltage control to ON.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool VoltageOn(byte callerId)
        {
            // The command is triggered by writing 1 to its object item; the result is always true,
            // as nothing here checks the write.
            WriteValue(_voltageOnObjectItem, (ushort) 1, callerId);
            return true;
        }
#endregion

            #region Virtual Methods

        /// <inheritdoc />
        public override bool InitObjectItems()
        {
            // Commands always use the board functions group, unlike ActualControlValues, where the
            // group is passed in.
            var repository = DeviceObjectItemRepository.Instance;
            const EFunctionsGroups functionsGroup = EFunctionsGroups.FCT_GROUP_BOARD_FUNCTION;
            Exception exception = null;
            try
            {
                _voltageOnObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.BRD_COMMAND_VOLTAGE_ON);
                _voltageOffObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.BRD_COMMAND_VOLTAGE_OFF);
                _clearIncidentsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.BRD_COMMAND_CLEAR_INCIDENTS);
                _resetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.BRD_COMMAND_RESET);
                _saveSettingsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.BRD_COMMAND_SAVE_SETTINGS);
                _startTestModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.BRD_COMMAND_START_TEST_MODE);
                _stopTestModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.BRD_COMMAND_STOP_TEST_MODE);
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException and ValueItemException are caught; any other exception
                // from the lookup propagates.
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            if (exception != null)
            {
                // Clears all command items, including those already assigned before the failing
                // lookup, so none are left partly initialized.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            _voltageOnObjectItem = null;
            _voltageOffObjectItem = null;
            _clearIncidentsObjectItem = null;
            _resetObjectItem = null;
            _saveSettingsObjectItem = null;
            _startTestModeObjectItem = null;
            _stopTestModeObjectItem = null;
        }
#endregion

#region Interface ICommands
        /// <summary>
        /// Method to switch voltage control to OFF.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool VoltageOff(byte callerId)
        {
            // Off has its own object item; writing 1 triggers it, it does not reuse the on item
            // with 0.
            WriteValue(_voltageOffObjectItem, (ushort) 1, callerId);
            return true;
        }

        /// <summary>
        /// Method to clear all errors.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool ClearErrors(byte callerId)
        {
            // 1 selects errors only, 2 warnings only, and 3 both, in the same object item.
            return ClearIncidents(1, callerId);
        }

        /// <summary>
        /// Method to clear all warnings.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool ClearWarnings(byte callerId)
        {
            return ClearIncidents(2, callerId);
        }

        /// <summary>
        /// Method to clear all incidents.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool ClearIncidents(byte callerId)
        {
            return ClearIncidents(3, callerId);
        }

        /// <summary>
        /// Method to reset the board.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool Reset(byte callerId)
        {
            // Reset is triggered only by this specific ushort value, not by 1 like the other
            // commands; keep the value unchanged.
            WriteValue(_resetObjectItem, (ushort) 0x55AA, callerId);
            return true;
        }

        /// <summary>
        /// Method to save all parameters to non volatile memory.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool SaveSettings(byte callerId)
        {
            // Writing 1 triggers saving the parameters to non volatile memory; always reports
            // true.
            WriteValue(_saveSettingsObjectItem, (ushort) 1, callerId);
            return true;
        }

        /// <summary>
        /// Method to start the testmode.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool StartTestMode(byte callerId)
        {
            WriteValue(_startTestModeObjectItem, (ushort) 1, callerId);
            return true;
        }

        /// <summary>
        /// Method to stop the testmode.
        /// </summary>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        public bool StopTestMode(byte callerId)
        {
            WriteValue(_stopTestModeObjectItem, (ushort) 1, callerId);
            return true;
        }
#endregion

#region Helper methods

        /// <summary>
        /// Private method to start the clear incidents.
        /// </summary>
        /// <param name="value">Clear all or only warnings or errors.</param>
        /// <param name="callerId">Caller ID.</param>
        /// <returns>True on success or false on failure.</returns>
        private bool ClearIncidents(ushort value, byte callerId)
        {
            // The value chooses what is cleared; the return is always true regardless of the
            // write.
            WriteValue(_clearIncidentsObjectItem, value, callerId);
            return true;
        }
#endregion
    }
}
