/*
 * Abstract base for firmware update components that keeps a connection flag in step with a system
 * object and re-raises two firmware-update events from an injected event source, with this
 * instance as sender. The constructor hooks handlers onto the system and the event source. Dispose
 * unhooks them and disposes the event source. Subclasses reach the system, loader factory,
 * manifest updater and log helper through protected members.
 */
using System;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    public abstract class FirmwareUpdateBase : IFirmwareUpdateEventHandling, IFirmwareUpdateEventGeneration, IDisposable
    {
        /// <summary>
        /// Guards the public Dispose so that unsubscribing and disposing the event source happen at
        /// most once.
        /// </summary>
        private bool _disposed;
        
        protected internal readonly ISystem System;
        protected internal readonly IFirmwareLoaderFactory FirmwareLoaderFactory;
        
        public event EventHandler<LastFirmwareLoaderUpdateTypeEventArgs> LastFirmwareLoaderUpdateTypeChanged;
        public event EventHandler<FirmwareUpdateDataInformationChangedEventArgs> FirmwareUpdateDataInformationChanged;
        
        public IFirmwareUpdateRelatedEvents FirmwareUpdateRelatedEvents { get; }
        
        /// <summary>
        /// Seeded from the system at construction and refreshed by OnSystemChanged_Handler. Because
        /// it is settable, another caller can overwrite it, and the value holds until the next
        /// change notification.
        /// </summary>
        public bool IsConnected { get; set; }
        
        protected internal IG5ManifestUpdater G5ManifestUpdater { get; set; }
        
        protected internal IFirmwareUpdateLoggingHelper LogHelper { get; }

        protected FirmwareUpdateBase(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory, IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwareUpdateLoggingHelper logHelper)
        {
            // Only the system is null-checked; the other dependencies are stored as given.
            System = system ?? throw new ArgumentNullException(nameof(system));
            System.OnSystemChanged += OnSystemChanged_Handler;
            IsConnected = System.IsConnected;
            FirmwareLoaderFactory = firmwareLoaderFactory;
            G5ManifestUpdater = g5ManifestUpdater;
            LogHelper = logHelper;
            FirmwareUpdateRelatedEvents = firmwareUpdateRelatedEvents;
            FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged += FirmwareUpdateDataInformationChangedEventArgsForwarder;
            FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged += LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;
        }

        /// <summary>
        /// A change notification with a null system is ignored, so IsConnected keeps its previous
        /// value.
        /// </summary>
        private void OnSystemChanged_Handler(ICommonSystem system)
        {
            if (system != null)
            {
                IsConnected = system.IsConnected;
            }
        }

        private void FirmwareUpdateDataInformationChangedEventArgsForwarder(object sender, FirmwareUpdateDataInformationChangedEventArgs e)
        {
            if (e != null)
            {
                // Builds new args instead of passing e through, so subscribers see this instance
                // as the sender; null args are dropped.
                FirmwareUpdateDataInformationChanged?.Invoke(this, new FirmwareUpdateDataInformationChangedEventArgs(e.CurrentlyRunningFirmwareUpdateString, e.AdditionalUpdateInformationText));
            }
        }

        private void LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder(object sender, LastFirmwareLoaderUpdateTypeEventArgs e)
        {
            if (e != null)
            {
                // Only LastBroadcastFirmwareType is copied into the new args.
                LastFirmwareLoaderUpdateTypeChanged?.Invoke(this, new LastFirmwareLoaderUpdateTypeEventArgs {LastBroadcastFirmwareType = e.LastBroadcastFirmwareType});
            }
        }
        
        /// <summary>
        /// With false, as called from the finalizer, nothing is released, because managed
        /// references may already have been finalized.
        /// </summary>
        private void Dispose(bool calledFromDispose)
        {
            if (calledFromDispose)
            {
                if (System != null)
                {
                    System.OnSystemChanged -= OnSystemChanged_Handler;
                }
                
                if (FirmwareUpdateRelatedEvents != null)
                {
                    FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged -= FirmwareUpdateDataInformationChangedEventArgsForwarder;
                    FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged -= LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;
                    // The event source is disposed along with this object, after both forwarders
                    // have been detached from it.
                    FirmwareUpdateRelatedEvents.Dispose();
                }
            }
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                Dispose(true);
                // Cleanup has already run, so the finalizer is no longer needed.
                GC.SuppressFinalize(this);

                _disposed = true;
            }
        }

        ~FirmwareUpdateBase()
        {
            Dispose(false);
        }
    }
}
