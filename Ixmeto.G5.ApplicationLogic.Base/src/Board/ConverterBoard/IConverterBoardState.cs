using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Describes the state of a converter board.
    /// </summary>
    public interface IConverterBoardState : IState, IConverterBoardStateMonitoring
    {
        /// <summary>
        /// Determines whether the output is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the output is enabled; otherwise, <see langword="false"/>.</returns>
        bool IsOutputEnabled(byte callerId);

        /// <summary>
        /// Determines whether the board has PFC.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the board has PFC; otherwise, <see langword="false"/>.</returns>
        bool HasPfc(byte callerId);

        /// <summary>
        /// Determines whether the board has another module beside the primary one.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the board has another module beside the primary one; otherwise, <see langword="false"/>.</returns>
        bool HasSecondModule(byte callerId);

        /// <summary>
        /// Determines whether the board is initialized.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the board is initialized; otherwise, <see langword="false"/>.</returns>
        bool IsInitialized(byte callerId);

        /// <summary>
        /// Gets the value item for IsOutputEnabled operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetIsOutputEnabledValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId);

        /// <summary>
        /// Gets the value item for HasPfc operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetHasPfcValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId);

        /// <summary>
        /// Gets the value item for HasSecondModule operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetHasSecondModuleValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId);

        /// <summary>
        /// Gets the value item for IsInitialized operation.
        /// </summary>
        /// <param name="updateFrequency">The update frequency of this <see cref="ValueItem"/>.</param>
        /// <param name="callerId">The Id of the entity that executes the operation.</param>
        /// <returns>The <see cref="ValueItem"/> for this operation.</returns>
        ValueItem GetIsInitializedValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId);
    }
}
