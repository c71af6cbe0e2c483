namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Describes the generic hardware identification that can be found on every board.
    /// </summary>
    public interface IConverterBoardHardwareIdentification : IHardwareIdentification
    {
        /// <summary>
        /// Gets the Buck Converter hardware id.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The Buck Converter hardware id.</returns>
        ushort GetBuckHardwareIdentifier(byte callerId);

        /// <summary>
        /// Gets the DAB Converter hardware id.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The DAB Converter hardware id.</returns>
        ushort GetDabHardwareIdentifier(byte callerId);

        /// <summary>
        /// Gets the PFC Converter hardware id.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns>The PFC Converter hardware id.</returns>
        ushort GetPfcHardwareIdentifier(byte callerId);

        /// <summary>
        /// Determines whether the hardware is low voltage.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the hardware is low voltage; otherwise, <see langword="false"/>.</returns>
        bool IsHardwareLowVoltage(byte callerId);

        /// <summary>
        /// Enables the variant id check.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool EnableVariantIdCheck(byte callerId);

        /// <summary>
        /// Disables the variant id check.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the operation succeeded; otherwise, <see langword="false"/>.</returns>
        bool DisableVariantIdCheck(byte callerId);

        /// <summary>
        /// Determines whether the variant id check is enabled.
        /// </summary>
        /// <param name="callerId">The id of the entity that executes the operation.</param>
        /// <returns><see langword="true"/> if the variant id check is enabled; otherwise, <see langword="false"/>.</returns>
        bool IsVariantIdCheckEnabled(byte callerId);
    }
}
