/*
 * Raises the two firmware update notifications, the running update text and the last broadcast
 * firmware type, to current subscribers, building the argument objects from plain values. Each
 * call copies the subscriber list into a local and raises at once; nothing is stored between
 * calls. Dispose only sets a flag.
 */
using System;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement;


namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Firmware Relatd Events
    /// </summary>
    public class FirmwareUpdateRelatedEvents : IFirmwareUpdateRelatedEvents, IFirmwareUpdateEventHandling, IDisposable
    {
        #region Members

        private bool _disposed;

        #endregion Members

        #region Events

        public event EventHandler<LastFirmwareLoaderUpdateTypeEventArgs>? LastFirmwareLoaderUpdateTypeChanged;
        public event EventHandler<FirmwareUpdateDataInformationChangedEventArgs>? FirmwareUpdateDataInformationChanged;

        #endregion Events

        #region Methods

        public void UpdateDataChanged(string currentlyRunningFirmwareUpdateString, string? additionalUpdateInformationText = null)
        {
            EventHandler<FirmwareUpdateDataInformationChangedEventArgs>? handler = FirmwareUpdateDataInformationChanged;
            FirmwareUpdateDataInformationChangedEventArgs? eventArgs = null;

            // A null or empty running update string throws before any event is raised, so the
            // checks below always see a non-empty string.
            if (string.IsNullOrEmpty(currentlyRunningFirmwareUpdateString))
            {
                throw new ArgumentException("No additional update information available");
            }

            // Text counts as missing when null or empty: ("Board 3", "") and ("Board 3") both take
            // the one-argument constructor, while ("Board 3", "step 2") takes the two-argument
            // one.
            if ((!string.IsNullOrEmpty(currentlyRunningFirmwareUpdateString))
                && (!string.IsNullOrEmpty(additionalUpdateInformationText)))
            {
                // General update Data plus additional update information
                eventArgs = new FirmwareUpdateDataInformationChangedEventArgs(currentlyRunningFirmwareUpdateString, additionalUpdateInformationText);
            }
            else if ((!string.IsNullOrEmpty(currentlyRunningFirmwareUpdateString))
                    && (string.IsNullOrEmpty(additionalUpdateInformationText)))
            {
                // --> No additional Update information available
                eventArgs = new FirmwareUpdateDataInformationChangedEventArgs(currentlyRunningFirmwareUpdateString);
            }

            // The handler was copied at the top, so a subscriber leaving between that copy and
            // this call cannot cause a null invocation.
            handler?.Invoke(this, eventArgs);
        }

        public void SetLastFirmwareLoaderUpdateType(BroadcastFirmwareType lastFirmwareLoaderUpdateType)
        {
            EventHandler<LastFirmwareLoaderUpdateTypeEventArgs>? handler = LastFirmwareLoaderUpdateTypeChanged;
            // Raised on every call, even when the type equals the previous one; no last value is
            // kept here.
            handler?.Invoke(this, new LastFirmwareLoaderUpdateTypeEventArgs() { LastBroadcastFirmwareType = lastFirmwareLoaderUpdateType });
        }

        private void Dispose(bool calledFromDispose)
        {
        }

        public void Dispose()
        {
            // Dispose(true) has no work, so disposing changes only the flag and suppresses the
            // finalizer.
            if (!_disposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        ~FirmwareUpdateRelatedEvents()
        {
            Dispose(false);
        }

        #endregion Methods
    }
}
