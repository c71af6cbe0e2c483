using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Describes the test mode control of the converter board.
    /// </summary>
    public interface IConverterBoardTestControl : IConverterBoardTestControlMonitoring
    {
        /// <summary>
        /// Enables the independent control.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool EnableIndependentControl(byte callerId);

        /// <summary>
        /// Disables the independent control.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool DisableIndependentControl(byte callerId);

        /// <summary>
        /// Determines whether the independent control is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the independent control is enabled; otherwise, <see langword="false"/>.</returns>
        bool IsIndependentControlEnabled(byte callerId);

        /// <summary>
        /// Enables the DC level.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool EnableDcLevel(byte callerId);

        /// <summary>
        /// Disables the DC level.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool DisableDcLevel(byte callerId);

        /// <summary>
        /// Determines whether the DC level is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the DC level is enabled; otherwise, <see langword="false"/>.</returns>
        bool IsDcLevelEnabled(byte callerId);

        /// <summary>
        /// Connects the power board.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool ConnectPowerBoard(byte callerId = 0);

        /// <summary>
        /// Disconnects the power board.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool DisconnectPowerBoard(byte callerId = 0);

        /// <summary>
        /// Determines whether the power board is connected.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the power board is connected; otherwise, <see langword="false"/>.</returns>
        bool IsPowerBoardConnected(byte callerId = 0);

        /// <summary>
        /// Switches the output on.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool VoltageOn(byte callerId);

        /// <summary>
        /// Switches the output off.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool VoltageOff(byte callerId);

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The state.</returns>
        G5.Common.G5State GetState(byte callerId);

        /// <summary>
        /// Enables the test mode.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool EnableTestMode(byte callerId = 0);

        /// <summary>
        /// Disables the test mode.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool DisableTestMode(byte callerId = 0);

        /// <summary>
        /// Determines whether the test mode is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the test mode is enabled; otherwise, <see langword="false"/>.</returns>
        bool IsTestModeEnabled(byte callerId = 0);
    }

#if TWIN_DECLARATION // stays out of the build: IConverterBoardTestControlMonitoring.cs declares this interface with the same members
    /// <summary>
    /// Describes the test mode control monitoring of the converter board.
    /// </summary>
    public interface IConverterBoardTestControlMonitoring : IMonitoring
    {
        /// <summary>
        /// Gets the value item for IsIndependentControlEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetIndependentControlValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item for IsDcLevelEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetDcLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item for IsPowerBoardConnected operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetPowerBoardValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item for VoltageOn operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item for VoltageOff operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetVoltageOffValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item for GetState operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value item for IsTestModeEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetEnableTestModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
#endif
}
