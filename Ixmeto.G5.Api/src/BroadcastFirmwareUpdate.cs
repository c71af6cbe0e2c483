using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.Common.Logging;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.Common;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Class BroadcastFirmwareUpdate
    /// Implements the <see cref="Ixmeto.G5.Api.Internals.ApiBase" />
    /// </summary>
    /// <seealso cref="Ixmeto.G5.Api.Internals.ApiBase" />
    public abstract class BroadcastFirmwareUpdate : ApiBase
    {
        /// <summary>
        /// Updates the controller firmware.
        /// </summary>
        /// <param name="firmwareType">Firmware-Type</param>
        /// <param name="firmwareFilePath">Path to firmware file.</param>
        /// <returns><CODE>true</CODE> on success, otherwise false.</returns>
        public abstract bool UpdateFirmware(ControllerBoardFirmwareType firmwareType, string firmwareFilePath);

        /// <summary>
        /// Updates the controller firmware by a firmware package.
        /// </summary>
        /// <param name="firmwareType">Firmware-Type</param>
        /// <param name="firmwarePackageFilePath">Path to firmware package file.</param>
        /// <returns><CODE>true</CODE> on success, otherwise false.</returns>
        public abstract bool UpdateFirmwareFromPackage(ControllerBoardFirmwareType firmwareType, string firmwarePackageFilePath);

        /// <summary>
        /// Updates the converter firmware.
        /// </summary>
        /// <param name="firmwareType">Firmware-Type</param>
        /// <param name="firmwareFilePath">Path to firmware file.</param>
        /// <returns><CODE>true</CODE> on success, otherwise false.</returns>
        public abstract bool UpdateFirmware(ConverterBoardFirmwareType firmwareType, string firmwareFilePath);

        /// <summary>
        /// Updates the converter firmware by a firmware package.
        /// </summary>
        /// <param name="firmwareType">Firmware-Type</param>
        /// <param name="firmwarePackageFilePath">Path to firmware package file.</param>
        /// <returns><CODE>true</CODE> on success, otherwise false.</returns>
        public abstract bool UpdateFirmwareFromPackage(ConverterBoardFirmwareType firmwareType, string firmwarePackageFilePath);

        /// <summary>
        /// Broadcasts firmware update via stand alone update.
        /// </summary>
        /// <param name="firmwarePackageFilePath">Path of the firmware package file.</param>
        /// <param name="forceUpdate">Force firmware update. No compatibility check. No start criteria check.</param>
        /// <returns><CODE>true</CODE> on success, otherwise false.</returns>
        public abstract bool UpdateFirmwareFromPackage(string firmwarePackageFilePath, bool forceUpdate = false);

        /// <summary>
        /// Created once in the constructor and read-only, so every FirmwareUpdateManager built on
        /// reconnect shares the same wrapper around the system.
        /// </summary>
        protected internal ICommonSystemWrapper CommonSystemWrapper { get; }

        /// <summary>
        /// Gets or sets the firmware update manager.
        /// </summary>
        /// <value>The firmware update manager.</value>
        protected internal IFirmwareUpdateManager FirmwareUpdateManager { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BroadcastFirmwareUpdate"/> class.
        /// </summary>
        /// <param name="system">The system.</param>
        /// <param name="logger">The logger.</param>
        protected BroadcastFirmwareUpdate(ApplicationLogic.Base.System.ISystem system, ILogging logger) : base(logger)
        {
            // The wrapper adapts the given system to the common system interface that the firmware
            // update manager expects.
            CommonSystemWrapper = new ApplicationLogic.Base.System.SystemWrapper(system);
        }

        /// <summary>
        /// Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller identifier is stored before Initialized so that it is already set once
            // the object counts as connected.
            CallerId = callerId;
            Initialized = connected;

            // Each connect builds a new manager. A disconnect disposes the current one but keeps
            // the reference, so the property still holds a disposed object until the next connect.
            if (Initialized)
            {
                // All of the manager's collaborators are created fresh here and are not shared
                // with other instances.
                FirmwareUpdateManager = new FirmwareUpdateManager(
                    CommonSystemWrapper, new G5ManifestUpdater(), 
                    new FirmwareLoaderFactory(), new FirmwareUpdateRelatedEvents(), 
                    new FirmwarePackageIdHelper(), new FirmwareUpdatePowerCycleInformation()
                    );
            }
            else
            {
                // The null-conditional operator covers a disconnect that arrives before any
                // connect, when no manager exists yet.
                FirmwareUpdateManager?.Dispose();
            }
        }
    }
}
