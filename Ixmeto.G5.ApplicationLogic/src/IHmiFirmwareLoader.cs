using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Provides methods to read/write firmware from/to the HMI device.
    /// </summary>
    public interface IHmiFirmwareLoader
    {
        /// <summary>
        /// Interval of getting the update-progress of the HMI (in milliseconds).
        /// </summary>
        int ProgressUpdateIntervalMs { get; }

        /// <summary>
        /// Address of the HMI.
        /// </summary>
        IPAddress HmiIpAddress { get; set; }

        /// <summary>
        /// Writes the firmware on the HMI device.
        /// </summary>
        /// <param name="fileInfo">Metadata about hmi update swu file.</param>
        /// <param name="token">Token for cancellation.</param>
        /// <param name="progress">Interface for progress of the write-process.</param>
        /// <returns>True if HMI firmware is completely written.</returns>
        Task<bool> WriteFirmwareAsync(FileInfo fileInfo, CancellationToken token, IProgress<IHmiUpdateProgress> progress);
    }

    /// <summary>
    /// Progress report for an HMI firmware update, sent through IProgress while the write runs.
    /// UpdateState gives the phase, and ErrorDetail carries text for the Error state.
    /// </summary>
    public interface IHmiUpdateProgress
    {
        /// <summary>
        /// Progress of the HMI firmware update.
        /// </summary>
        float Progress { get; set; }

        /// <summary>
        /// Status of the update process.
        /// </summary>
        bool UpdateOngoing { get; set; }

        /// <summary>
        /// Enum used to see up the information the current state of the HMI Firmware Update.
        /// </summary>
        HmiUpdateState UpdateState { get; set; }

        /// <summary>
        /// Detail information about the error.
        /// </summary>
        string ErrorDetail { get; set; }
    }
}
