using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Provides methods for read/write/erase flash from/to devices.
    /// </summary>
    public interface IFlashLoader
    {
        /// <summary>
        /// Reads data from the flash.
        /// </summary>
        /// <param name="firmwareStream">
        /// The (memory) stream to which the bytes shall be written.
        /// </param>
        /// <param name="dataLength">Size of the flash part.</param>
        /// <param name="flashStartAddress">The address of the part in the flash.</param>
        /// <param name="token">The token used to abort the operation.</param>
        /// <param name="progress">Reader instance which provides progress of flash operation.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task ReadFlash(Stream firmwareStream, long dataLength, uint flashStartAddress, CancellationToken token, IProgress<IFlashOperationProgress> progress);

        /// <summary>
        /// Writes data to the flash.
        /// </summary>
        /// <param name="firmwareStream">Stream with the bytes to be written.</param>
        /// <param name="flashStartAddress">The address of the part in the flash.</param>
        /// <param name="token">The token used to abort the operation.</param>
        /// <param name="progress">Reader instance which provides progress of flash operation.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task WriteFlash(Stream firmwareStream, uint flashStartAddress, CancellationToken token, IProgress<IFlashOperationProgress> progress);

        /// <summary>
        /// Writes all file content to flash.
        /// </summary>
        /// <param name="firmwareStream">Stream with the bytes to be written.</param>
        /// <param name="flashStartAddress">The start address in the flash memory.</param>
        /// <param name="timeOut">The write command response timeout.</param>
        /// <param name="token">The token used to abort the operation.</param>
        /// <param name="progress">Reader instance which provides progress of flash operation.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task WriteFlash(Stream firmwareStream, uint flashStartAddress, long timeOut, CancellationToken token, IProgress<IFlashOperationProgress> progress);

        /// <summary>
        /// Erases the specified memory area.
        /// </summary>
        /// <param name="dataLength">Size of the flash part.</param>
        /// <param name="flashStartAddress">Address of the flash part.</param>
        /// <param name="timeOut">The erase command response timeout.</param>
        /// <param name="token">The token used to abort the operation.</param>
        /// <param name="progress">Reader instance which provides progress of flash operation</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task EraseFlash(long dataLength, uint flashStartAddress, long timeOut, CancellationToken token, IProgress<IFlashOperationProgress> progress);

        /// <summary>
        /// Erases the specified memory area.
        /// </summary>
        /// <param name="dataLength">Size of the flash part.</param>
        /// <param name="flashStartAddress">Address of the flash part.</param>
        /// <param name="token">The token used to abort the operation.</param>
        /// <param name="progress">Reader instance which provides progress of flash operation</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        Task EraseFlash(long dataLength, uint flashStartAddress, CancellationToken token, IProgress<IFlashOperationProgress> progress);
    }

    /// <summary>
    /// Defines the progress and state of an erase/read/write flash operation.
    /// </summary>
    public interface IFlashOperationProgress
    {
        /// <summary>
        /// Progress value of an erase/read/write flash operation.
        /// </summary>
        double Progress { get; set; }

        /// <summary>
        /// State of an erase/read/write flash operation.
        /// </summary>
        FlashOperationState State { get; set; }
    }
}
