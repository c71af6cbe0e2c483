using Ixmeto.G5.ApplicationLogic.Base;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Defines the progress and state of a firmware operation.
    /// </summary>
    public interface IFirmwareOperationProgress
    {
        /// <summary>
        /// Progress value of the firmware operation.
        /// </summary>
        double Progress { get; }

        /// <summary>
        /// State of the firmware operation.
        /// </summary>
        FirmwareUpdateState State { get; }

        /// <summary>
        /// Gets a value indicating whether the device is ready after the operation has finished.
        /// </summary>
        bool IsReadyAfterFinish { get; }
    }
}
