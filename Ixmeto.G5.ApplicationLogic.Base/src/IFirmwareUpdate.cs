
// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>The firmware update interface.</summary>
    public partial interface IFirmwareUpdate
    {
        /// <summary>Gets the length of the data.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        uint GetDataLength(byte callerId = 0);

        /// <summary>Sets the length of the data.</summary>
        /// <param name="length">The length.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetDataLength(uint length, byte callerId = 0);

        /// <summary>Sets the command.</summary>
        /// <param name="command">The command.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SetCommand(FirmwareCommand command, byte callerId = 0);

        /// <summary>Writes the data.</summary>
        /// <param name="data">The data.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool WriteData(byte[] data, byte callerId = 0);

        /// <summary>Gets the size of the data buffer.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        uint GetDataBufferSize(byte callerId = 0);

        /// <summary>Gets the progress.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ushort GetProgress(byte callerId = 0);

        /// <summary>Gets the state.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        FirmwareUpdateState GetState(byte callerId = 0);
    }
}
