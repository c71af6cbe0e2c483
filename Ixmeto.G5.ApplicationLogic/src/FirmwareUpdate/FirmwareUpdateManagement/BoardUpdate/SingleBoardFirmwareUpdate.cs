/*
 * Collects the dependencies needed to update one board's firmware and builds a converter-board
 * updater and a controller-board updater that share the same system, manifest updater, loader
 * factory, events and logging helper. It subscribes to the system's change event when constructed
 * and copies the connection state into IsConnected on each reported change. Dispose detaches that
 * handler and disposes both sub-updaters.
 */
using System;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate
{
    public class SingleBoardFirmwareUpdate : ISingleBoardFirmwareUpdate, IFirmwareUpdateEventGeneration, IDisposable
    {
        /// <summary>
        /// Set after the first Dispose call, so the unsubscribe and sub-updater disposal run at
        /// most once.
        /// </summary>
        private bool _disposed = false;
        protected internal readonly ISystem System;
        protected internal readonly IFirmwareLoaderFactory FirmwareLoaderFactory;
        protected internal IG5ManifestUpdater G5ManifestUpdater { get; set; }
        protected internal bool IsConnected { get; set; }
        public IFirmwareUpdateRelatedEvents FirmwareUpdateRelatedEvents { get; }
        public ISingleConverterBoardFirmwareUpdate SingleConverterBoardFirmwareUpdate { get; }
        public ISingleControllerBoardFirmwareUpdate SingleControllerBoardFirmwareUpdate { get; }
        public IFirmwareUpdateLoggingHelper LogHelper { get; }
        /// <summary>
        /// Get FirmwarePackageId and embedded FirmwarePackageIdAsString (e.g. C1).
        /// </summary>
        protected internal IFirmwarePackageIdHelper FirmwarePackageIdHelper { get; }
        /// <summary>
        /// Get Information, if a Power Cycle is necessary to set the inverter in a state, so firmware update can be executed.
        /// </summary>
        protected internal IFirmwareUpdatePowerCycleInformation PowerCycleInformation { get; }

        public SingleBoardFirmwareUpdate(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory, IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwarePackageIdHelper firmwarePackageIdHelper, IFirmwareUpdatePowerCycleInformation powerCycleInformation)
        {
            this.System = system ?? throw new ArgumentNullException(nameof(system));
            // The handler only reacts to later changes, so the next line reads the current
            // connection state directly.
            this.System.OnSystemChanged += OnSystemChanged_Handler;
            IsConnected = this.System.IsConnected;
            this.G5ManifestUpdater = g5ManifestUpdater;
            this.FirmwareLoaderFactory = firmwareLoaderFactory;
            this.FirmwareUpdateRelatedEvents = firmwareUpdateRelatedEvents;
            this.FirmwarePackageIdHelper = firmwarePackageIdHelper;
            this.PowerCycleInformation = powerCycleInformation;
            // The logging helper is built here instead of being passed in, and the same instance
            // goes to both sub-updaters.
            var logging = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;
            this.LogHelper = new FirmwareUpdateLoggingHelper(logging);
            SingleConverterBoardFirmwareUpdate = new SingleConverterBoardFirmwareUpdate(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, LogHelper);
            SingleControllerBoardFirmwareUpdate = new SingleControllerBoardFirmwareUpdate(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, LogHelper);
        }

        private void OnSystemChanged_Handler(ICommonSystem system)
        {
            // A null system in the event leaves IsConnected at its previous value.
            if (system != null)
                IsConnected = system.IsConnected;
        }

        private void Dispose(bool calledFromDispose)
        {
            // Only the Dispose path touches other objects, because during finalization they may
            // already have been collected. On the finalizer path nothing is released.
            if (calledFromDispose)
            {
                if (System != null)
                    System.OnSystemChanged -= OnSystemChanged_Handler;
                SingleConverterBoardFirmwareUpdate?.Dispose();
                SingleControllerBoardFirmwareUpdate?.Dispose();
            }
        }

        #region Dispose

        public void Dispose()
        {
            if (!_disposed)
            {
                Dispose(true);
                // Cleanup is already done at this point, so the finalizer is suppressed.
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        ~SingleBoardFirmwareUpdate()
        {
            // With false, this call does no work; the event handler and sub-updaters are not
            // touched here.
            Dispose(false);
        }

        #endregion
    }
}
