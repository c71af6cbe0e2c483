/*
 * Reads, writes and erases device flash in chunks through IFlashAccess, each on a background task
 * that reports fractional progress. Every public method sets the flash start address on the
 * caller's thread, along with emptying the target stream for reads or resetting the data buffer
 * for writes. A ValueItemException there is printed and rethrown directly. Each loop checks the
 * token, reports Running on every second chunk, handles one chunk, polls the device state for
 * writes and erases, and pauses before the next chunk. Cancellation, device errors and timeouts
 * end the task without an exception; success ends with progress 1 and Idle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <inheritdoc cref="IFlashLoader"/>
    public class FlashLoader : IFlashLoader
    {
        #region Constants

        /// <summary>
        /// Milliseconds allowed per write or erase chunk. The stopwatch restarts for every chunk,
        /// so a whole operation may take far longer.
        /// </summary>
        private const long FlashOperationTimeOut = 10000;
        /// <summary>
        /// Milliseconds used both as the state polling period and as the pause after each chunk.
        /// </summary>
        private const ushort FlashOperationStatePollingIntervall = 10;
        #endregion

        #region Fields

        private readonly IFlashAccess _flashAccess;
        #endregion

        #region Construction/Destruction
        /// <inheritdoc />
        public FlashLoader(IFlashAccess flashAccess)
        {
            _flashAccess = flashAccess ?? throw new ArgumentNullException(nameof(flashAccess));
            }
        #endregion

        #region Public Methods

        /// <inheritdoc />
        public Task ReadFlash(Stream firmwareStream, long dataLength, uint flashStartAddress, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            try
            {
                _flashAccess.SetStartAddress(flashStartAddress);
                // The target stream is emptied before the task starts, so bytes left from an
                // earlier use cannot remain past the new data.
                firmwareStream.SetLength(0);

                // Because the token is also passed to StartNew, a token cancelled before the task
                // runs cancels the task without calling ReadFirmware, so no Canceled progress is
                // reported in that case.
                return Task.Factory.StartNew(() => ReadFirmware(firmwareStream, dataLength, token, progress), token);
            }
            catch (ValueItemException e)
            {
                Console.WriteLine(e);

                throw;
            }
        }

        /// <inheritdoc />
        public Task WriteFlash(Stream firmwareStream, uint flashStartAddress, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            return WriteFlash(firmwareStream, flashStartAddress, FlashOperationTimeOut, token, progress);
        }

        /// <inheritdoc />
        public Task WriteFlash(Stream firmwareStream, uint flashStartAddress, long timeOut, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            try
            {
                _flashAccess.SetStartAddress(flashStartAddress);
                _flashAccess.ResetDataBuffer();

                return Task.Factory.StartNew(() => WriteFirmware(firmwareStream, timeOut, token, progress), token);
            }
            catch (ValueItemException e)
            {
                Console.WriteLine(e);

                throw;
            }
        }

        /// <inheritdoc />
        public Task EraseFlash(long dataLength, uint flashStartAddress, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            return EraseFlash(dataLength, flashStartAddress, FlashOperationTimeOut, token, progress);
        }

        /// <inheritdoc />
        public Task EraseFlash(long dataLength, uint flashStartAddress, long timeOut, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            try
            {
                _flashAccess.SetStartAddress(flashStartAddress);

                return Task.Factory.StartNew(() => EraseFirmware(dataLength, timeOut, token, progress), token);
            }
            catch (ValueItemException e)
            {
                Console.WriteLine(e);

                throw;
            }
        }

        #endregion

        #region Read device flash

        /// <summary>
        /// Example: dataLength 2500 and buffer size 1024 give chunks of 1024, 1024 and 452 bytes.
        /// Running is reported before chunks 0 and 2 as 0 and 0.8192, then 1 with Idle. A
        /// dataLength of 0 skips the loop and reports completion at once. Reads need no state
        /// polling, since the bytes come back from ReadData directly.
        /// </summary>
        private void ReadFirmware(Stream stream, long dataLength, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            //Read until lastDataLength is reached
            uint bufferSize = _flashAccess.GetDataBufferSize();

            stream.Position = 0;

            var currentDataLength = ((long)0);
            ulong loopCount = 0;

            while (currentDataLength < dataLength)
            {
                if (token.IsCancellationRequested)
                {
                    progress?.Report(new FlashOperationProgress(currentDataLength / (double) dataLength, FlashOperationState.Canceled));
                    
                    return;
                }

                if (loopCount % 2 == 0)
                {
                    progress?.Report(new FlashOperationProgress(currentDataLength / (double) dataLength, FlashOperationState.Running));
                }

                var uploadLength = bufferSize;
                var lastDataLength = dataLength - currentDataLength;

                if (lastDataLength < bufferSize)
                {
                    // The last chunk shrinks to the remainder, so no more than dataLength bytes
                    // are requested.
                    uploadLength = (uint) lastDataLength;
                }

                byte[] dataCompleted = _flashAccess.ReadData(uploadLength);

                // The array returned by ReadData must hold at least uploadLength bytes, otherwise
                // Stream.Write throws and the task faults.
                stream.Write(dataCompleted, 0, (int)uploadLength);

                currentDataLength += uploadLength;
                loopCount++;
                Thread.Sleep(FlashOperationStatePollingIntervall);
            }

            progress?.Report(new FlashOperationProgress(1, FlashOperationState.Idle));
        }
        #endregion

        #region Write device flash

        private void WriteFirmware(Stream stream, long timeOut, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            uint bufferSize = _flashAccess.GetDataBufferSize();

            // One buffer is reused for every chunk. Only its first bytesRead bytes are passed to
            // the device, so leftovers from the previous chunk are never sent.
            var writeBuffer = new byte[bufferSize];

            stream.Position = 0;

            // Progress is measured against the whole stream length; an empty stream skips the loop
            // and reports completion immediately.
            long streamLength = stream.Length;
            var currentDataLength = ((long)0);
            ulong loopCount = 0;

            while (currentDataLength < streamLength)
            {
                if (token.IsCancellationRequested)
                {
                    progress?.Report(new FlashOperationProgress(currentDataLength / (double) streamLength, FlashOperationState.Canceled));

                    return;
                }

                if (loopCount % 2 == 0)
                {
                    progress?.Report(new FlashOperationProgress(currentDataLength / (double) streamLength, FlashOperationState.Running));
                }

                // The stream may return fewer bytes than requested; progress advances by the count
                // actually read.
                int bytesRead = stream.Read(writeBuffer, 0, (int)bufferSize);

                _flashAccess.WriteData(writeBuffer, (uint)bytesRead);

                // Each chunk is programmed separately and must reach Idle before the next one is
                // read.
                _flashAccess.StartProgramming();

                Stopwatch watch = new Stopwatch();
                watch.Start();

                bool operationCompleted = false;
                while (!operationCompleted)
                {
                    Thread.Sleep(FlashOperationStatePollingIntervall);

                    // Any state other than Idle or Error keeps the loop polling until the timeout
                    // check below ends it.
                    switch (_flashAccess.GetFlashWriteState())
                    {
                        case Base.Board.FlashOperationState.Idle:
                            operationCompleted = true;
                            break;
                        case Base.Board.FlashOperationState.Error:
                            // The device error is cleared before reporting, and the remaining
                            // chunks are abandoned.
                            _flashAccess.ResetWriteError();

                            progress?.Report(new FlashOperationProgress(currentDataLength / (double) streamLength, FlashOperationState.Error));
                            operationCompleted = true;

                            return;
                    }

                    // Example: with the default 10000 ms, a chunk that is still neither Idle nor
                    // Error after more than 10 s ends the write with a Timeout report at the
                    // progress reached so far.
                    if (watch.ElapsedMilliseconds > timeOut)
                    {
                        progress?.Report(new FlashOperationProgress(currentDataLength / (double) streamLength, FlashOperationState.Timeout));
                        operationCompleted = true;

                        return;
                    }
                }

                // Counted only after the device confirmed the chunk, so an Error or Timeout report
                // shows the fraction completed before the failing chunk.
                currentDataLength += bytesRead;
                loopCount++;
                Thread.Sleep(FlashOperationStatePollingIntervall);
            }

            progress?.Report(new FlashOperationProgress(1, FlashOperationState.Idle));
        }

        #endregion

        #region Erase device flash

        /// <summary>
        /// Erases one block per EraseData call, counting blockSize bytes each time until dataLength
        /// is covered. Example: dataLength 10000 and block size 4096 give three erase calls,
        /// counted as 4096, 4096 and 1808 bytes. The last count is trimmed so that the total ends
        /// exactly at dataLength.
        /// </summary>
        private void EraseFirmware(long dataLength, long timeOut, CancellationToken token, IProgress<IFlashOperationProgress> progress)
        {
            uint blockSize = _flashAccess.GetBlockSize();
            var currentDataLength = ((long)0);
            ulong loopCount = 0;

            while (currentDataLength < dataLength)
            {
                if (token.IsCancellationRequested)
                {
                    progress?.Report(new FlashOperationProgress(currentDataLength / (double) dataLength, FlashOperationState.Canceled));

                    return;
                }

                if (loopCount % 2 == 0)
                {
                    progress?.Report(new FlashOperationProgress(currentDataLength / (double) dataLength, FlashOperationState.Running));
                }

                _flashAccess.EraseData();

                Stopwatch watch = new Stopwatch();
                watch.Start();

                bool operationCompleted = false;
                while (!operationCompleted)
                {
                    Thread.Sleep(FlashOperationStatePollingIntervall);

                    // Polled like the write state: Idle moves on to the next block, Error resets
                    // and stops, and any other state waits for the timeout.
                    switch (_flashAccess.GetFlashEraseState())
                    {
                        case Base.Board.FlashOperationState.Idle:
                            operationCompleted = true;
                            break;
                        case Base.Board.FlashOperationState.Error:
                            _flashAccess.ResetEraseError();

                            progress?.Report(new FlashOperationProgress(currentDataLength / (double) dataLength, FlashOperationState.Error));
                            operationCompleted = true;

                            return;
                    }

                    if (watch.ElapsedMilliseconds > timeOut)
                    {
                        progress?.Report(new FlashOperationProgress(currentDataLength / (double) dataLength, FlashOperationState.Timeout));
                        operationCompleted = true;

                        return;
                    }
                }

                var lastSize = dataLength - currentDataLength;
                if (lastSize < blockSize)
                {
                    // LastBlock
                    currentDataLength += lastSize;
                }
                else
                {
                    currentDataLength += blockSize;
                }
                loopCount++;
                Thread.Sleep(FlashOperationStatePollingIntervall);
            }

            // Reached only when every block finished without cancellation, error or timeout.
            progress?.Report(new FlashOperationProgress(1, FlashOperationState.Idle));
        }

        #endregion
    }
}
