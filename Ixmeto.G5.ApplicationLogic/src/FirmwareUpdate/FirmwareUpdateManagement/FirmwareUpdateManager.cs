/*
 * Builds and owns three firmware update handlers (system wide, device wide and single board) from
 * one shared set of dependencies. It re-raises their two progress notifications as its own events,
 * so listeners subscribe in one place. The constructor takes an ISystem out of the wrapper and
 * checks every dependency for null. It then stores the package id helper and power cycle
 * information, creates each handler with the same arguments, and hooks the two forwarders onto
 * that handler's event source. Forwarded events carry this manager as sender and a fresh copy of
 * the arguments. Disposing unhooks the forwarders from each handler and then disposes that
 * handler; until then those subscriptions hold delegates that reference this manager.
 */
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;
using System;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// class for all firmware update related stuff
    /// the manager contains additional firmware updater managers
    /// SystemWideFirmwareUpdateManager
    /// DeviceFirmwareWideFirmwareUpdateManager
    /// SingleBoardFirmwareUpdateManager
    /// the actual firmware update is then routed to the selected FirmwareUpdateManager
    /// </summary>
    public class FirmwareUpdateManager : IFirmwareUpdateManager, IFirmwareUpdateEventHandling, IDisposable
    {
        #region Members

        /// <summary>
        /// Set after the first successful Dispose call so later calls do nothing; the finalizer
        /// does not read it.
        /// </summary>
        private bool _disposed;

        #endregion Members

        #region Events

        /// <summary>
        /// Raised with this manager as sender whenever any of the three handlers' event sources
        /// reports a last broadcast firmware type.
        /// </summary>
        public event EventHandler<LastFirmwareLoaderUpdateTypeEventArgs>? LastFirmwareLoaderUpdateTypeChanged;

        /// <summary>
        /// Raised with this manager as sender whenever any of the three handlers' event sources
        /// reports new running update text.
        /// </summary>
        public event EventHandler<FirmwareUpdateDataInformationChangedEventArgs>? FirmwareUpdateDataInformationChanged;

        #endregion

        #region Properties

        /// <summary>
        /// These handler properties are set once during construction and the setters are private,
        /// so callers cannot swap a handler after the forwarders were hooked to it.
        /// </summary>
        public ISystemWideFirmwareUpdate SystemWideFirmwareUpdate { get; private set; }
        public IDeviceFirmwareUpdate DeviceFirmwareUpdate { get; private set; }
        public ISingleBoardFirmwareUpdate SingleBoardFirmwareUpdate { get; private set; }
        /// <summary>
        /// FirmwarePackageIdHelper and PowerCycleInformation are assigned before the handlers are
        /// built because each handler constructor receives them through these properties, not
        /// through the parameters.
        /// </summary>
        public IFirmwarePackageIdHelper FirmwarePackageIdHelper { get; private set; }
        public IFirmwareUpdatePowerCycleInformation PowerCycleInformation { get; private set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// constructor of firmware update manager
        /// used when running application version firmware update
        /// </summary>
        /// <param name="commonSystemWrapper"></param>
        /// <param name="g5ManifestUpdater"></param>
        /// <param name="firmwareLoaderFactory"></param>
        /// <param name="firmwareUpdateRelatedEvents"></param>
        /// <param name="firmwarePackageIdHelper"></param>
        /// <param name="powerCycleInformation"></param>
        public FirmwareUpdateManager(ICommonSystemWrapper commonSystemWrapper, IG5ManifestUpdater g5ManifestUpdater,
                                            IFirmwareLoaderFactory firmwareLoaderFactory, IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents,
                                            IFirmwarePackageIdHelper firmwarePackageIdHelper,
                                            IFirmwareUpdatePowerCycleInformation powerCycleInformation)
        {
            // The pattern fails both when CommonSystem is null and when it is an object that does
            // not implement ISystem; either case is reported as a missing system argument, so the
            // wrapper must carry an ISystem.
            if ((commonSystemWrapper.CommonSystem as ISystem) is not { } system)
            {
                throw new ArgumentNullException(nameof(system));
            }
            // Construction work is delegated here; nothing else calls this method, so it runs
            // exactly once per instance.
            InitializeFirmwareUpdateManagerComponents(g5ManifestUpdater, firmwareLoaderFactory,
                                                        firmwareUpdateRelatedEvents, system, firmwarePackageIdHelper,
                                                        powerCycleInformation);
        }

        /// <summary>
        /// is basically containing the former constuctor
        /// </summary>
        /// <param name="g5ManifestUpdater"></param>
        /// <param name="firmwareLoaderFactory"></param>
        /// <param name="firmwareUpdateRelatedEvents"></param>
        /// <param name="system"></param>
        /// <param name="firmwarePackageIdHelper"></param>
        /// <param name="powerCycleChecker"></param>
        private void InitializeFirmwareUpdateManagerComponents(IG5ManifestUpdater g5ManifestUpdater,
                                                               IFirmwareLoaderFactory firmwareLoaderFactory,
                                                               IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents,
                                                               Base.System.ISystem system,
                                                               IFirmwarePackageIdHelper firmwarePackageIdHelper,
                                                               IFirmwareUpdatePowerCycleInformation powerCycleChecker)
        {
            // Validation runs before any handler is created, so a null dependency throws before
            // any subscription is made.
            ValidateInputParameters(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents,
                                    firmwarePackageIdHelper, powerCycleChecker);

            FirmwarePackageIdHelper = firmwarePackageIdHelper;
            PowerCycleInformation = powerCycleChecker;

            // init System Wide Firmware manager
            SystemWideFirmwareUpdate = new SystemWideFirmwareUpdate(system, g5ManifestUpdater, firmwareLoaderFactory,
                                                                    firmwareUpdateRelatedEvents, FirmwarePackageIdHelper,
                                                                    PowerCycleInformation);

            // reroute events
            SystemWideFirmwareUpdate.FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged +=
                                    FirmwareUpdateDataInformationChangedEventArgsForwarder;
            // Each handler gets both forwarders, and ReleaseEvents removes exactly these pairs; a
            // new handler added here needs a matching unsubscribe and dispose block there.
            SystemWideFirmwareUpdate.FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged +=
                                    LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;

            // init Device Wide firmware manager
            DeviceFirmwareUpdate = new DeviceFirmwareUpdate(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents,
                                                                    FirmwarePackageIdHelper, PowerCycleInformation);

            // reroute events
            DeviceFirmwareUpdate.FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged +=
                                    FirmwareUpdateDataInformationChangedEventArgsForwarder;
            // Same two forwarders as for the system wide handler, so listeners cannot tell from
            // the manager's events which handler reported.
            DeviceFirmwareUpdate.FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged +=
                                    LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;

            // init SingleBoardFirmwareUpdateManager
            SingleBoardFirmwareUpdate = new SingleBoardFirmwareUpdate(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents,
                                                                    FirmwarePackageIdHelper, PowerCycleInformation);

            // reroute events
            SingleBoardFirmwareUpdate.FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged +=
                                    FirmwareUpdateDataInformationChangedEventArgsForwarder;
            // Last of the three handlers; after this line all properties are non-null.
            SingleBoardFirmwareUpdate.FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged +=
                                    LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;
        }

        /// <summary>
        /// checks if needed input paraneters are not null
        /// </summary>
        /// <param name="system"></param>
        /// <param name="g5ManifestUpdater"></param>
        /// <param name="firmwareLoaderFactory"></param>
        /// <param name="firmwareUpdateRelatedEvents"></param>
        /// <param name="firmwarePackageIdHelper"></param>
        /// <param name="powerCycleChecker"></param>
        /// <exception cref="ArgumentNullException"></exception>
        private void ValidateInputParameters(Base.System.ISystem system, IG5ManifestUpdater g5ManifestUpdater,
                                                               IFirmwareLoaderFactory firmwareLoaderFactory,
                                                               IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents,
                                                               IFirmwarePackageIdHelper firmwarePackageIdHelper,
                                                               IFirmwareUpdatePowerCycleInformation powerCycleChecker)
        {
            // Checks run in parameter order, so when several arguments are null only the first one
            // is named in the exception.
            if (system == null)
            {
                throw new ArgumentNullException(nameof(system));
            }
            if (g5ManifestUpdater == null)
            {
                throw new ArgumentNullException(nameof(g5ManifestUpdater));
            }
            if (firmwareLoaderFactory == null)
            {
                throw new ArgumentNullException(nameof(firmwareLoaderFactory));
            }
            if (firmwareUpdateRelatedEvents == null)
            {
                throw new ArgumentNullException(nameof(firmwareUpdateRelatedEvents));
            }
            if (firmwarePackageIdHelper == null)
            {
                throw new ArgumentNullException(nameof(firmwarePackageIdHelper));
            }
            if (powerCycleChecker == null)
            {
                throw new ArgumentNullException(nameof(powerCycleChecker));
            }
        }

        #endregion Constructor

        /// <summary>
        /// A null argument object is dropped silently; otherwise new arguments are built from the
        /// two values, so listeners get a separate instance and see this manager, not the handler,
        /// as sender.
        /// </summary>
        private void FirmwareUpdateDataInformationChangedEventArgsForwarder(object? sender,
                                                                            FirmwareUpdateDataInformationChangedEventArgs e)
        {
            if (e != null)
            {
                FirmwareUpdateDataInformationChanged?.Invoke(this, new FirmwareUpdateDataInformationChangedEventArgs(e.CurrentlyRunningFirmwareUpdateString,
                                                                                                                    e.AdditionalUpdateInformationText));
            }
        }

        /// <summary>
        /// Same forwarding rule for the broadcast firmware type: null arguments are ignored and a
        /// copy is raised with this manager as sender.
        /// </summary>
        private void LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder(object? sender, LastFirmwareLoaderUpdateTypeEventArgs e)
        {
            if (e != null)
            {
                LastFirmwareLoaderUpdateTypeChanged?.Invoke(this, new LastFirmwareLoaderUpdateTypeEventArgs() { LastBroadcastFirmwareType = e.LastBroadcastFirmwareType });
            }
        }

        /// <summary>
        /// Dispose Methode for dispoing of currently used objects
        /// </summary>
        /// <param name="calledFromDispose"></param>
        private void Dispose(bool calledFromDispose)
        {
            // Only the explicit Dispose path touches the handlers; when called from the finalizer
            // with false nothing is done, because other managed objects may already have been
            // finalized by then.
            if (calledFromDispose)
            {
                ReleaseEvents();
            }
        }

        /// <summary>
        /// Releases needed events
        /// </summary>
        private void ReleaseEvents()
        {
            // Each block unhooks both forwarders before disposing its handler, so the disposed
            // handler's event source no longer calls into this manager.
            if (SystemWideFirmwareUpdate != null)
            {
                SystemWideFirmwareUpdate.FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged
                                                                                -= FirmwareUpdateDataInformationChangedEventArgsForwarder;
                SystemWideFirmwareUpdate.FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged
                                                                                -= LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;
                SystemWideFirmwareUpdate.Dispose();
            }

            if (DeviceFirmwareUpdate != null)
            {
                DeviceFirmwareUpdate.FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged
                                                                                -= FirmwareUpdateDataInformationChangedEventArgsForwarder;
                DeviceFirmwareUpdate.FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged
                                                                                -= LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;
                DeviceFirmwareUpdate.Dispose();
            }

            if (SingleBoardFirmwareUpdate != null)
            {
                SingleBoardFirmwareUpdate.FirmwareUpdateRelatedEvents.FirmwareUpdateDataInformationChanged
                                                                                -= FirmwareUpdateDataInformationChangedEventArgsForwarder;
                SingleBoardFirmwareUpdate.FirmwareUpdateRelatedEvents.LastFirmwareLoaderUpdateTypeChanged
                                                                                -= LastFirmwareLoaderUpdateTypeChangedChangedEventArgsForwarder;
                SingleBoardFirmwareUpdate.Dispose();
            }
        }

        /// <summary>
        /// Dispose Pattern
        /// </summary>
        public void Dispose()
        {
            // Repeat calls are no-ops; _disposed is set only after ReleaseEvents returns, so if a
            // handler's Dispose throws, a later call runs ReleaseEvents again.
            if (!_disposed)
            {
                Dispose(true);
                // Keeps the runtime from running the finalizer, which would otherwise call
                // Dispose(false) later.
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called; it passes false and so leaves the handlers and
        /// subscriptions untouched.
        /// </summary>
        ~FirmwareUpdateManager()
        {
            Dispose(false);
        }
    }
}
