/*
 * Runs an HMI firmware update on a worker task and reports its progress while it runs.
 * WriteFirmwareAsync hands the work to DoTheUpdate, which starts the manager's update and then
 * polls the manager's progress at a fixed interval until the update task completes. While the
 * manager still reports zero, a stopwatch-based estimate of the upload phase is reported instead.
 * A single Error or Finish report follows the loop. The stopwatch belongs to the instance and is
 * reset at the start of each update.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Hmi;

namespace Ixmeto.G5.ApplicationLogic
{
    public class HmiFirmwareLoader : IHmiFirmwareLoader
    {
        private readonly Stopwatch _stopWatch;
        /// <summary>
        /// Assumed length of the upload phase, 210 s; over this time the upload estimate rises
        /// linearly from 0 to 50 and then stays at 50.
        /// </summary>
        private const int AverageFileUploadTimeMs = 210000;
        private const int DefaultProgressUpdateIntervalMs = 1000;
        private IPAddress _hmIpAddress;
        public IHmiManager HmiManager { get; set; }



        public int ProgressUpdateIntervalMs { get; set; }

        public IPAddress HmiIpAddress
        {
            get => _hmIpAddress;
            // The address is also forwarded to HmiManager.TargetIp, so HmiManager must be non-null
            // when this is set, and a manager assigned later does not receive the stored address.
            set
            {
                _hmIpAddress = value;
                HmiManager.TargetIp = _hmIpAddress;
            }
        }

        private ILogging _logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        public HmiFirmwareLoader()
        {
            HmiManager = new HmiManager();
            _stopWatch = new Stopwatch();
            ProgressUpdateIntervalMs = DefaultProgressUpdateIntervalMs;
        }

        public Task<bool> WriteFirmwareAsync(FileInfo fileInfo, CancellationToken token, IProgress<IHmiUpdateProgress> progress)
        {
            // The token is given only to Task.Run, so it can stop the work from starting but is
            // not passed into DoTheUpdate; once polling has begun it runs until the update task
            // completes.
            return Task.Run(() => { return DoTheUpdate(fileInfo, progress); }, token);
        }
        private async Task<bool> DoTheUpdate(FileInfo fileInfo, IProgress<IHmiUpdateProgress> progress)
        {
            _stopWatch.Reset();
            _stopWatch.Start(); 
            var updateTask = HmiManager.PerformTheUpdateAsync(fileInfo);
            _logger.LogInfo("DoTheUpdate. started the update");
            // Each pass awaits the manager's progress first and only then delays, so the first
            // report comes without waiting a full interval.
            while (!updateTask.IsCompleted)
            {     
                var progressValue = await HmiManager.GetProgressAsync();

                int progressTotal;
                HmiUpdateState updateState;
                // Example for the upload estimate: after 105000 ms the value is 105000*50/210000 =
                // 25. Any nonzero manager value is passed through unchanged as the install
                // progress.
                if (progressValue == 0) // HMI not started to process the update RAUC
                {
                    progressTotal = CalculateFileUploadProgress(); //progress from file upload
                    updateState = HmiUpdateState.FileUpload;
                }
                else
                {
                    progressTotal = progressValue; //progress within RAUC, to be displayed on HMI  
                    updateState = HmiUpdateState.RaucInstall;
                }

                _logger.LogInfo($"DoTheUpdate. report Progress: {progressValue}");
                progress.Report(new HmiUpdateProgress(progressTotal, true, updateState));

                await Task.Delay(ProgressUpdateIntervalMs);
            }

            _logger.LogInfo($"DoTheUpdate. Update Task ended with Status: {updateTask.Status}");

            // The cancelled and faulted checks come first, so Result is read only from a task that
            // finished normally. A description is attached only when the update ran but reported
            // failure; a cancelled or faulted task gives an empty one.
            if (updateTask.IsCanceled || updateTask.IsFaulted || !updateTask.Result.success)
            {
                var errorDescription = updateTask.IsCompletedSuccessfully ? updateTask.Result.problemDescription : string.Empty;
                progress.Report(new HmiUpdateProgress(0, true, HmiUpdateState.Error, errorDescription));
                _logger.LogInfo("DoTheUpdate. Report Error");
            }
            else
            {
                progress.Report(new HmiUpdateProgress(100, true, HmiUpdateState.Finish, updateTask.Result.problemDescription));
            }
            // Reaching this point returns true, whether the update succeeded or failed; the
            // outcome is conveyed only by the final report.
            return true;
        }
        private int CalculateFileUploadProgress()
        {
            var elapsedMilliseconds = (int)_stopWatch.ElapsedMilliseconds;

            // Integer division truncates the result, and the cap keeps the upload phase at or
            // below 50. At the 210000 ms boundary the product is 10,500,000, which is well within
            // int range.
            var progress = elapsedMilliseconds > AverageFileUploadTimeMs ? 50 : (elapsedMilliseconds * 50) / AverageFileUploadTimeMs;

            return progress;
        }
    }
}
