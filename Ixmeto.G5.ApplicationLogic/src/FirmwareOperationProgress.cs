/*
 * Immutable progress report for a firmware operation: the constructor sets all three values once,
 * performs no range check on the progress figure, and leaves IsReadyAfterFinish false unless it is
 * passed.
 */
using System;
using Ixmeto.G5.ApplicationLogic.Base;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <inheritdoc cref="IFirmwareOperationProgress"/>
    public class FirmwareOperationProgress : IFirmwareOperationProgress
    {
        #region Construction/Destruction

        /// <inheritdoc />
        public FirmwareOperationProgress(double progress, FirmwareUpdateState state, bool isReadyAfterFinish = false)
        {
            Progress = progress;
            State = state;
            IsReadyAfterFinish = isReadyAfterFinish;
        }
        #endregion

        #region IFirmwareOperationProgress Members

        /// <inheritdoc />
        public double Progress { get; }

        /// <inheritdoc />
        public FirmwareUpdateState State { get; }

        /// <inheritdoc />
        public bool IsReadyAfterFinish { get; }
        #endregion
    }
}
