using System;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Gives access to raise the events related to firmware update.
    /// </summary>
    public interface IFirmwareUpdateRelatedEvents : IFirmwareUpdateEventHandling, IDisposable
    {
        /// <summary>
        /// Sets the last firmware loader update type.
        /// (Triggers <see cref="IFirmwareUpdateEventHandling.LastFirmwareLoaderUpdateTypeChanged"/> event.)
        /// </summary>
        /// <param name="lastFirmwareLoaderUpdateType"></param>
        void SetLastFirmwareLoaderUpdateType(BroadcastFirmwareType lastFirmwareLoaderUpdateType);

        /// <summary>
        /// Notify that the firmware update data changed.
        /// (Triggers <see cref="IFirmwareUpdateEventHandling.FirmwareUpdateDataInformationChanged"/> event.)
        /// </summary>
        /// <param name="currentlyRunningFirmwareUpdateString"> Describes the current proccessing of the firmware update.</param>
        /// <param name="additionalUpdateInformationText">Additional update information currently processing or at other events.</param>
        void UpdateDataChanged(string currentlyRunningFirmwareUpdateString, string additionalUpdateInformationText = null);
    }
}
