/*
 * Groups the system-wide, per-device and single-board updaters with the package-ID helper and the
 * power-cycle check. It also offers the update events and disposal.
 */
using System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Gives access to the firmware management and firmware update events.
    /// </summary>
    public interface IFirmwareUpdateManager : IFirmwareUpdateEventHandling, IDisposable
    {
        ISystemWideFirmwareUpdate SystemWideFirmwareUpdate { get; }
        IDeviceFirmwareUpdate DeviceFirmwareUpdate { get; }
        ISingleBoardFirmwareUpdate SingleBoardFirmwareUpdate { get; }
        IFirmwarePackageIdHelper FirmwarePackageIdHelper { get; }
        /// <summary>
        /// These properties have getters only, so callers can use the parts but cannot replace
        /// them.
        /// </summary>
        IFirmwareUpdatePowerCycleInformation PowerCycleInformation { get; }
    }
}
