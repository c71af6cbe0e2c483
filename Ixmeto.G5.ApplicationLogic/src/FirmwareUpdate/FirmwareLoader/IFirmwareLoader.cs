using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader
{
    /// <summary>
    /// Describes the operation of firmware loader implementations.
    /// The firmware loader steps to handle:
    /// * Calculate the firmware image checksum
    /// * Write the firmware
    /// * Reset and reboot the system to the boot loader
    /// * Erase the flash memory
    /// * Program the flash memory sector(s)
    /// * Write firmware image checksum
    /// * Reset and reboot the system with the new firmware
    /// </summary>
    public interface IFirmwareLoader
    {
        /// <summary>
        /// Perform the complete firmware loading operation as asynchronous method with default timeout.
        /// </summary>
        /// <remarks>
        /// Will throw an exception when at least one argument is not valid.
        /// </remarks>
        /// <param name="firmwareStream">Stream with firmware content to write.</param>
        /// <param name="token">The System.Threading.CancellationToken to observe.</param>
        /// <param name="progress">The progress status.</param>
        /// <returns>void</returns>
        Task<bool> WriteFirmwareAsync(Stream firmwareStream, CancellationToken token, IProgress<IFirmwareOperationProgress> progress);

        /// <summary>
        /// Perform the complete firmware loading operation with specified firmware image and setting timeout for firmware loader executing operations as asynchronous method.
        /// </summary>
        /// <remarks>
        /// Will throw an exception when at least one argument is not valid.
        /// </remarks>
        /// <param name="firmwareStream">Stream with firmware content to write.</param>
        /// <param name="timeOut">Processing timeout for firmware operation in milliseconds.</param>
        /// <param name="token">The System.Threading.CancellationToken to observe.</param>
        /// <param name="progress">The progress status.</param>
        /// <returns>void</returns>
        Task<bool> WriteFirmwareAsync(Stream firmwareStream, long timeOut, CancellationToken token, IProgress<IFirmwareOperationProgress> progress);
    }
}
