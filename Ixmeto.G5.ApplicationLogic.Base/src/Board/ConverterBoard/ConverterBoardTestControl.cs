using System;

using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Contains methods to control the test mode of a converter board.
    /// </summary>
    public sealed class ConverterBoardTestControl : DataMonitoring, IConverterBoardTestControl
    {
        #region Object Item Members

        /// <summary>
        /// The DC level and power board items store inverted flags: 1 means disabled or
        /// disconnected. The other flags here use 1 for enabled.
        /// </summary>
        private IDeviceObjectItem _independentControlObjectItem;
        private IDeviceObjectItem _disableDcLevelObjectItem;
        private IDeviceObjectItem _disconnectPowerBoardObjectItem;
        private IDeviceObjectItem _voltageOnObjectItem;
        private IDeviceObjectItem _voltageOffObjectItem;
        private IDeviceObjectItem _stateObjectItem;
        private IDeviceObjectItem _enableTestModeObjectItem;

        #endregion Object Item Members

        #region Construction and Destruction

        /// <summary>
        /// The base class takes the device type and ids directly from the board. The items are
        /// resolved at construction.
        /// </summary>
        public ConverterBoardTestControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            InitObjectItems();
        }

        #endregion Construction and Destruction

        #region Methods

        /// <summary>
        /// Enables the independent control.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool EnableIndependentControl(byte callerId)
        {
            return EnableIndependentControl(true, callerId);
        }

        /// <summary>
        /// Disables the independent control.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool DisableIndependentControl(byte callerId)
        {
            return EnableIndependentControl(false, callerId);
        }

        /// <summary>
        /// Determines whether the independent control is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the independent control is enabled; otherwise, <see langword="false"/>.</returns>
        public bool IsIndependentControlEnabled(byte callerId)
        {
            // The value starts at 0, so a read that leaves it unchanged reports independent
            // control as disabled.
            ushort enable = 0;

            ReadValue(_independentControlObjectItem, ref enable, callerId);

            return enable == 1;
        }

        /// <summary>
        /// Enables the DC level.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool EnableDcLevel(byte callerId)
        {
            return EnableDcLevel(true, callerId);
        }

        /// <summary>
        /// Disables the DC level.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool DisableDcLevel(byte callerId)
        {
            return EnableDcLevel(false, callerId);
        }

        /// <summary>
        /// Determines whether the DC level is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the DC level is enabled; otherwise, <see langword="false"/>.</returns>
        public bool IsDcLevelEnabled(byte callerId)
        {
            // The value starts at 1 because the item is a disable flag. A read that leaves it
            // unchanged therefore reports the DC level as disabled.
            ushort enable = 1;

            ReadValue(_disableDcLevelObjectItem, ref enable, callerId);

            // Only 0 means enabled. Every nonzero value reports the DC level as disabled.
            return enable == 0;
        }

        /// <summary>
        /// Connects the power board.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool ConnectPowerBoard(byte callerId = 0)
        {
            return ConnectPowerBoard(true, callerId);
        }

        /// <summary>
        /// Disconnects the power board.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool DisconnectPowerBoard(byte callerId = 0)
        {
            return ConnectPowerBoard(false, callerId);
        }

        /// <summary>
        /// Determines whether the power board is connected.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the power board is connected; otherwise, <see langword="false"/>.</returns>
        public bool IsPowerBoardConnected(byte callerId = 0)
        {
            // The value starts at 1 on the disconnect flag, so a read that leaves it unchanged
            // reports the power board as disconnected.
            ushort disconnect = 1;

            ReadValue(_disconnectPowerBoardObjectItem, ref disconnect, callerId);

            // Only 0 means connected.
            return disconnect == 0;
        }

        /// <summary>
        /// Switches the output on.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool VoltageOn(byte callerId)
        {
            // On and off are separate items. Each is triggered by writing 1 to its own item, never
            // 0.
            WriteValue(_voltageOnObjectItem, (ushort)1, callerId);

            // This always returns true. The result of the write is not looked at here.
            return true;
        }

        /// <summary>
        /// Switches the output off.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool VoltageOff(byte callerId)
        {
            // Writing 1 to the off item is the off command. Writing 0 to the on item does not
            // switch the output off.
            WriteValue(_voltageOffObjectItem, (ushort)1, callerId);

            return true;
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The state.</returns>
        public G5State GetState(byte callerId)
        {
            // The state is read as a signed 16-bit value.
            short state = 0;

            ReadValue(_stateObjectItem, ref state, callerId);

            // G5State.Undefined is passed as the fallback for the parsed value.
            return EnumParser.ParseEnum(state, G5State.Undefined);
        }

        /// <summary>
        /// Enables the test mode.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool EnableTestMode(byte callerId = 0)
        {
            return EnableTestMode(true, callerId);
        }

        /// <summary>
        /// Disables the test mode.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        public bool DisableTestMode(byte callerId = 0)
        {
            return EnableTestMode(false, callerId);
        }

        /// <summary>
        /// Determines whether the test mode is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the test mode is enabled; otherwise, <see langword="false"/>.</returns>
        public bool IsTestModeEnabled(byte callerId = 0)
        {
            // The value starts at 0, so a read that leaves it unchanged reports test mode as
            // disabled.
            ushort enable = 0;

            ReadValue(_enableTestModeObjectItem, ref enable, callerId);

            return enable == 1;
        }

        /// <summary>
        /// Gets the value item for IsIndependentControlEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetIndependentControlValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_independentControlObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for IsDcLevelEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetDcLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // This item carries the inverted disable flag, so monitors see 1 when the DC level is
            // disabled.
            return GetValueItem(_disableDcLevelObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for IsPowerBoardConnected operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetPowerBoardValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            // This item carries the inverted disconnect flag, so monitors see 1 when the power
            // board is disconnected.
            return GetValueItem(_disconnectPowerBoardObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for VoltageOn operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_voltageOnObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for VoltageOff operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetVoltageOffValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_voltageOffObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for GetState operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the value item for IsTestModeEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        public ValueItem GetEnableTestModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_enableTestModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Only the ISOTestModeControl items are resolved here. There is no call to a base
        /// InitObjectItems.
        /// </summary>
        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository dir = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionGroup = EFunctionsGroups.ISOTestModeControl;

            // A failed lookup of any of the seven items resets them all and returns false.
            Exception exception = null;

            try
            {
                _independentControlObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.IosTestIndependentControl);
                _disableDcLevelObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.IosTestDisableDcLevel);
                _disconnectPowerBoardObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.IosTestDisconnectPowerBoard);
                _voltageOnObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.IosTestVoltageOn);
                _voltageOffObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.IosTestVoltageOff);
                _stateObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.IosTestState);
                _enableTestModeObjectItem = dir.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.IosTestModeEnable);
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
                ResetObjectItems();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the fields of this class are cleared. There is no base ResetObjectItems call here.
        /// </summary>
        public override void ResetObjectItems()
        {
            _independentControlObjectItem = null;
            _disableDcLevelObjectItem = null;
            _voltageOnObjectItem = null;
            _voltageOffObjectItem = null;
            _stateObjectItem = null;
            _enableTestModeObjectItem = null;
        }

        private bool EnableIndependentControl(bool enable, byte callerId)
        {
            // This is a direct mapping: enable writes 1 and disable writes 0.
            ushort ikt = (ushort)(enable == true ? 1 : 0);

            WriteValue(_independentControlObjectItem, ikt, callerId);

            return true;
        }

        private bool EnableDcLevel(bool enable, byte callerId)
        {
            // This is an inverted mapping onto the disable flag: enable writes 0 and disable
            // writes 1, matching IsDcLevelEnabled.
            ushort dc = (ushort)(enable == true ? 0 : 1);

            WriteValue(_disableDcLevelObjectItem, dc, callerId);

            return true;
        }

        private bool ConnectPowerBoard(bool connect, byte callerId)
        {
            // This is an inverted mapping onto the disconnect flag: connect writes 0 and
            // disconnect writes 1, matching IsPowerBoardConnected.
            ushort disconnect = (ushort)(connect == true ? 0 : 1);

            WriteValue(_disconnectPowerBoardObjectItem, disconnect, callerId);

            return true;
        }

        private bool EnableTestMode(bool enable, byte callerId)
        {
            // This is a direct mapping: enable writes 1 and disable writes 0, matching
            // IsTestModeEnabled.
            ushort input = (ushort)(enable == true ? 1 : 0);

            WriteValue(_enableTestModeObjectItem, input, callerId);

            return true;
        }

        #endregion Methods
    }
}
