/*
 * Runs a firmware update as a polling loop. After a Reset command, it reads the device's update
 * state over and over and acts on each one. The first Ready sends the firmware type, data length
 * and start commands, WaitForData writes the image in chunks sized by the device buffer, and a
 * later Ready ends with success. Subclasses supply only SetFirmwareType. Each poll's state and
 * progress go through one reporting helper, which feeds a no-progress watchdog, the transition log
 * helpers and the caller's IProgress; these helpers share the previous state, the previous
 * progress and three log flags in instance fields that persist between calls.
 */
using System;
using System.Diagnostics;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources;
using System.Text;
using StringResources = Ixmeto.G5.Resources.Resources.StringResources;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader
{
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Firmware Loader implementation.
    /// </summary>
    public abstract class FirmwareLoader : IFirmwareLoader
    {
        /// <summary>
        /// This is the watchdog default in milliseconds, used by the overload without a timeOut.
        /// The update fails if the whole-number progress stays the same for longer than this.
        /// </summary>
        private const long DefaultMaxProgressExpirationTimeOut = 10000; //10 seconds

        /// <summary>
        /// These three flags are set and cleared only by the Log helpers so that each phase message
        /// is written once; they do not steer the update.
        /// </summary>
        private bool IsWriteDataInProgress { get; set; }

        private bool IsPrepareRunning { get; set; }

        private bool IsFinishing { get; set; }

        /// <summary>
        /// Holds the progress read at the previous reported poll; the watchdog compares it with the
        /// new reading.
        /// </summary>
        private double _actualProgressValue;

        /// <summary>
        /// Set only on the final Ready; the loop has no other normal exit.
        /// </summary>
        private bool _escapeStateMachine;

        private readonly IFirmwareUpdate _firmwareUpdate;

        private readonly ILogging _logger;

        /// <summary>
        /// Holds the state from the previous reported poll; the log helpers compare it with the new
        /// state to detect transitions.
        /// </summary>
        private FirmwareUpdateState _actualState;

        /// <summary>
        /// Sets the firmware type on the device.
        /// </summary>
        /// <returns>true if the firmware type was set</returns>
        protected abstract bool SetFirmwareType();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="firmwareUpdate">Firmware update object.</param>
        protected FirmwareLoader(IFirmwareUpdate firmwareUpdate, ILogging logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _firmwareUpdate = firmwareUpdate ?? throw new ArgumentNullException(nameof(firmwareUpdate));
            _actualProgressValue = 0.0;
        }

        public async Task<bool> WriteFirmwareAsync(Stream firmwareStream, CancellationToken token, IProgress<IFirmwareOperationProgress> progress)
        {
            // The state machine runs synchronously on a pool thread. The token only keeps the task
            // from starting, because the loop never reads it, so once running it ends only on the
            // final Ready or by an exception.
            return await Task.Run(() =>
            {
                return FirmwareUpdateStateMachineAsync(firmwareStream, progress, DefaultMaxProgressExpirationTimeOut, token);

            }, token).ConfigureAwait(false);
        }

        /// <returns>true if firmware update was successful</returns>
        public async Task<bool> WriteFirmwareAsync(Stream firmwareStream,
            long timeOut, 
            CancellationToken token, 
            IProgress<IFirmwareOperationProgress> progress)
        {
            return await Task.Run(() =>
            {
                return FirmwareUpdateStateMachineAsync(firmwareStream, progress, timeOut, token);

            }, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns true when the device reaches the completing Ready. It throws
        /// FirmwareUpdateException on a device Error, a failed setup command or a watchdog timeout,
        /// each after a Reset has been sent.
        /// </summary>
        private bool FirmwareUpdateStateMachineAsync(Stream firmwareStream, IProgress<IFirmwareOperationProgress> progress, long timeOut, CancellationToken token)
        {
            try
            {
                StringBuilder exceptionMessageDetails = new();
                // Cleared on every call, because a previous successful run on the same instance
                // left it true.
                _escapeStateMachine = false;
                bool returnStatus = false;
                // Marks that the setup commands were sent or that Finish was seen, so the next
                // Ready counts as completion rather than as the start.
                bool firstRun = false;

                // Disposing the BinaryReader also closes firmwareStream, because the reader is
                // created without leaveOpen.
                using (BinaryReader firmwareBodyReader = new(firmwareStream))
                {
                    Stopwatch progressBarStopwatch = new();
                    progressBarStopwatch.Start();

                    // A Reset goes out before the first state read. Its result is only logged, so
                    // a failed reset does not stop the update.
                    SetFirmwareUpdateResetCommand(_firmwareUpdate);
                    while (_escapeStateMachine == false)
                    {
                        FirmwareUpdateState actualState = _firmwareUpdate.GetState(0);
                        switch (actualState)
                        {
                            case FirmwareUpdateState.Error:
                                // Error bypasses the progress helper. A Reset is sent here with
                                // the failure text, and then the throw reaches the catch below,
                                // which logs it and sends Reset a second time.
                                exceptionMessageDetails.Append($"{StringResources.FirmwareUpdateFailed}");
                                SetFirmwareUpdateResetCommand(_firmwareUpdate, exceptionMessageDetails);
                                throw new FirmwareUpdateException($"{exceptionMessageDetails}");
                            case FirmwareUpdateState.Ready:
                                if (firstRun)
                                {
                                    // Reset stops the stopwatch and zeroes it before the final
                                    // report, so the watchdog sees zero elapsed time and cannot
                                    // fire on the success path with a non-negative timeOut.
                                    progressBarStopwatch.Reset();

                                    firstRun = false;
                                    _escapeStateMachine = true;
                                    returnStatus = true;

                                    ProcessProgressBarStateAndLogging(actualState, progress, timeOut, progressBarStopwatch, stateReadyAfterFinished: true);
                                }
                                else
                                {
                                    // Setup runs in a fixed order: type, length, start. The first
                                    // failing step throws with its own message, and a null
                                    // resource text gives an empty message.
                                    if (!SetFirmwareTypeCommand())
                                    {
                                        throw new FirmwareUpdateException(StringResources.SetFirmwareTypeCommandError ?? "");
                                    }

                                    if (!SetDataLengthCommand(firmwareStream))
                                    {
                                        throw new FirmwareUpdateException(StringResources.SetDataLengthCommandError ?? "");
                                    }

                                    if (!SetStartCommand())
                                    {
                                        throw new FirmwareUpdateException(StringResources.SetStartCommandError ?? "");
                                    }

                                    firstRun = true;
                                }
                                break;
                            case FirmwareUpdateState.WaitForData:
                                ProcessProgressBarStateAndLogging(actualState, progress, timeOut, progressBarStopwatch);

                                // ReadBytes returns fewer bytes than requested at the end of the
                                // stream, and an empty array after that. Example: a 1,000-byte
                                // image with a 256-byte buffer goes out as 256, 256, 256 and 232.
                                // Convert.ToInt32 throws OverflowException for a buffer size above
                                // int.MaxValue.
                                uint dataLength = _firmwareUpdate.GetDataBufferSize(0);

                                //Limit the read access to top controls firmware buffer size
                                byte[] data = firmwareBodyReader.ReadBytes(Convert.ToInt32(dataLength));

                                _firmwareUpdate.WriteData(data, 0);
                                _logger?.LogInfo($"{StringResources.WritingData}: {data.Length} {StringResources.Bytes}");
                                break;
                            case FirmwareUpdateState.Prepare:
                                ProcessProgressBarStateAndLogging(actualState, progress, timeOut, progressBarStopwatch);
                                break;
                            case FirmwareUpdateState.Busy:
                                ProcessProgressBarStateAndLogging(actualState, progress, timeOut, progressBarStopwatch);
                                break;
                            case FirmwareUpdateState.Finish:
                                // Finish arms firstRun so that the Ready which follows ends the
                                // loop as a success.
                                firstRun = true;
                                ProcessProgressBarStateAndLogging(actualState, progress, timeOut, progressBarStopwatch);
                                break;
                        }
                    }

                    progressBarStopwatch.Reset();
                }

                if (!returnStatus)
                {
                    _logger?.LogInfo(GlobalResources.GetEnglishString("FirmwareUpdateNotSuccessful"));
                }

                return returnStatus;
            }
            catch (FirmwareUpdateException fuException)
            {
                // Only FirmwareUpdateException is caught. Any other exception, such as an
                // OverflowException from the conversions, leaves without this Reset. The caught
                // exception is rethrown unchanged.
                _logger?.LogError(fuException.Message ?? "");
                StringBuilder exceptionMessageDetails = new(fuException.Message ?? "");
                SetFirmwareUpdateResetCommand(_firmwareUpdate, exceptionMessageDetails);
                throw;
            }
        }

        /// <summary>
        /// Sends Reset and logs the result, prefixing errorMessage when it has text. Example: with
        /// message E and a successful reset, the info line is E, a space, then the success text. A
        /// failed reset is logged as an error and is never thrown.
        /// </summary>
        private void SetFirmwareUpdateResetCommand(IFirmwareUpdate firmwareUpdate, StringBuilder errorMessage = null)
        {
            string loggingString;

            if (!firmwareUpdate.SetCommand(FirmwareCommand.Reset, 0))
            {
                loggingString = string.IsNullOrEmpty(errorMessage?.ToString()) 
                    ? StringResources.FirmwareSetCommandNotSuccessful ?? "" 
                    : $"{errorMessage} {StringResources.FirmwareSetCommandNotSuccessful}";

                _logger?.LogError(loggingString);
            }
            else
            {
                loggingString = string.IsNullOrEmpty(errorMessage?.ToString()) 
                    ? StringResources.FirmwareSetCommandSuccessful ?? "" 
                    : $"{errorMessage} {StringResources.FirmwareSetCommandSuccessful}";

                _logger?.LogInfo(loggingString);
            }
        }

        private bool SetStartCommand()
        {
            if (!_firmwareUpdate.SetCommand(FirmwareCommand.Start, 0))
            {
                return false;
            }

            return true;
        }

        private bool SetDataLengthCommand(Stream firmwareStream)
        {
            _logger?.LogDebug($"{StringResources.SetDataLengthCommand}: {firmwareStream.Length}");

            // Convert.ToUInt32 throws OverflowException for a stream longer than uint.MaxValue,
            // and reading Length needs a stream that supports seeking.
            if (!_firmwareUpdate.SetDataLength(Convert.ToUInt32(firmwareStream.Length), 0))
            {
                return false;
            }

            return true;
        }

        private bool SetFirmwareTypeCommand()
        {
            return SetFirmwareType();
        }

        /// <summary>
        /// Reads progress, swaps in the new state, runs the watchdog, logs and reports, in that
        /// order. The log helpers rely on _actualState already holding the new state while the old
        /// one is kept in a local.
        /// </summary>
        private void ProcessProgressBarStateAndLogging(FirmwareUpdateState state, IProgress<IFirmwareOperationProgress> progress, long timeOut, Stopwatch progressBarStopwatch, bool stateReadyAfterFinished = false)
        {
            double oldProgressValue = _actualProgressValue;
            _actualProgressValue = _firmwareUpdate.GetProgress(0);

            FirmwareUpdateState oldState = _actualState;
            _actualState = state;

            if (_actualState != FirmwareUpdateState.Error)
            {
                ValidateProgressBarTimeoutWatchdog(oldProgressValue, _actualProgressValue, progressBarStopwatch, timeOut, _actualState);
            }

            LogFirmwareStatesAndActions(oldState, _actualState);

            progress?.Report(new FirmwareOperationProgress(_actualProgressValue, _actualState, stateReadyAfterFinished));
        }

        private void ValidateProgressBarTimeoutWatchdog(double oldProgressValue, double newProgressValue, 
            Stopwatch progressBarWatchdog, long maxTimeOut, FirmwareUpdateState firmwareState)
        {
            // Progress is compared as a truncated whole percent. Example: 42.3 then 42.9 both give
            // 42, so the stopwatch keeps running; 42.9 then 43.1 restarts it.
            if ((int)oldProgressValue == (int)newProgressValue)
            {
                CheckIfTimeElapsedWithoutProgress(progressBarWatchdog, maxTimeOut, firmwareState, (int)newProgressValue);
            }
            else
            {
                progressBarWatchdog.Reset();
                progressBarWatchdog.Start();
            }
        }

        private void CheckIfTimeElapsedWithoutProgress(Stopwatch progressBarWatchdog, long maxTimeOut, FirmwareUpdateState firmwareState, int progressValue)
        {
            // The comparison is strict. Example: with the 10000 ms default, 10001 ms elapsed
            // throws, while exactly 10000 does not.
            if (progressBarWatchdog.ElapsedMilliseconds > maxTimeOut)
            {
                long timeOut = progressBarWatchdog.ElapsedMilliseconds;
                StringBuilder exceptionMessageDetails = new($"{StringResources.FirmwareUpdateTimeoutOccured}: '{firmwareState}' {StringResources.At} {progressValue} % {StringResources.After} {StringResources.ElapsedTime} = {timeOut} {StringResources.UnitMilliSecond}");

                _logger?.LogError($"{StringResources.ElapsedTime} = {timeOut} {StringResources.UnitMilliSecond}");
                _logger?.LogError($"{StringResources.ExpirationTime} = {maxTimeOut} {StringResources.UnitMilliSecond}");

                progressBarWatchdog.Reset();

                throw new FirmwareUpdateException($"{exceptionMessageDetails}");
            }
        }

        /// <summary>
        /// Trace for Prepare, WaitForData, Busy, WaitForData, Finish, Ready: Prepare is logged
        /// once, and Prepare to WaitForData starts the write phase. Finish ends the write phase and
        /// sets IsFinishing, and the last Ready logs completion through LogFinishingFirmware and
        /// clears the flags.
        /// </summary>
        private void LogFirmwareStatesAndActions(FirmwareUpdateState oldState, FirmwareUpdateState actualState)
        {
            if (oldState == actualState)
            {
                LogFirmwareUpdateInit(actualState);
            }

            if (oldState != actualState)
            {
                LogPrepareData(actualState);

                LogWritingData(oldState, actualState);
            }

            LogFinishingFirmware(actualState);
        }

        private void LogFirmwareUpdateInit(FirmwareUpdateState actualState)
        {
            // Logs a Ready reported twice in a row, unless IsFinishing is set.
            if (actualState == FirmwareUpdateState.Ready && !IsFinishing)
            {
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.ActualState} = {actualState}");
            }
        }

        private void LogPrepareData(FirmwareUpdateState actualState)
        {
            if (actualState == FirmwareUpdateState.Prepare && !IsPrepareRunning)
            {
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.ActualState} = {actualState}");
                // Keeps further Prepare polls from logging again; the start of the write phase
                // clears it.
                IsPrepareRunning = true;
            }
        }

        private void LogWritingData(FirmwareUpdateState oldState, FirmwareUpdateState actualState)
        {
            if (IsWriteDataInProgress == false)
            {
                LogWritingDataIsNotInProgress(oldState, actualState);
            }

            // This runs after the first check, which may just have set the flag. The state is then
            // Busy or WaitForData, so this branch does nothing on that same call.
            if (IsWriteDataInProgress == true)
            {
                LogWritingDataIsInProgress(actualState);
            }
        }

        private void LogFinishingFirmware(FirmwareUpdateState actualState)
        {
            if (IsFinishing && actualState == FirmwareUpdateState.Ready)
            {
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.ActualState} = {actualState}");
                IsFinishing = false;
                IsPrepareRunning = false;
            }
        }

        private void LogWritingDataIsNotInProgress(FirmwareUpdateState oldState, FirmwareUpdateState actualState)
        {
            if (IsTransitionWaitForDataToBusy(oldState, actualState) || 
                IsTransitionPrepareToWaitForData(oldState, actualState) ||
                IsTransitionReadyToWaitForData(oldState, actualState))
            {
                IsWriteDataInProgress = true;
                IsPrepareRunning = false;
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.ActualState} = {actualState}");
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.WritingFirmwareData}");
            }
        }

        private void LogWritingDataIsInProgress(FirmwareUpdateState actualState)
        {
            // Ready while writing means no Finish was reported, since Finish would have cleared
            // the write flag. IsFinishing stays cleared, so LogFinishingFirmware adds no second
            // line.
            if (actualState == FirmwareUpdateState.Ready)
            {
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.ActualState} = {actualState}");
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.WritingFirmwareDataFinished}.");

                IsWriteDataInProgress = false;
                IsFinishing = false;
            }
            else if (_actualState == FirmwareUpdateState.Finish)
            {
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.ActualState} = {actualState}");
                _logger?.LogInfo($"{StringResources.FirmwareUpdateStateMachine}: {StringResources.FirmwareIsFinishing}");

                // Finish ends the write phase and sets IsFinishing, so the Ready that follows is
                // logged by LogFinishingFirmware.
                IsWriteDataInProgress = false;
                IsFinishing = true;
            }
        }

        private bool IsTransitionWaitForDataToBusy(FirmwareUpdateState oldState, FirmwareUpdateState actualState)
        {
            return oldState == FirmwareUpdateState.WaitForData && actualState == FirmwareUpdateState.Busy;
        }

        private bool IsTransitionPrepareToWaitForData(FirmwareUpdateState oldState, FirmwareUpdateState actualState)
        {
            return oldState == FirmwareUpdateState.Prepare && actualState == FirmwareUpdateState.WaitForData;
        }

        private bool IsTransitionReadyToWaitForData(FirmwareUpdateState oldState, FirmwareUpdateState actualState)
        {
            return oldState == FirmwareUpdateState.Ready && actualState == FirmwareUpdateState.WaitForData;
        }
    }
}
