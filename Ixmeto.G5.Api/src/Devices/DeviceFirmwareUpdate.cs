using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Common;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    ///     This class performs the firmware update in device's controller and converter boards.
    /// </summary>
    public class DeviceFirmwareUpdate : BroadcastFirmwareUpdate
    {
        protected internal IDevice Device { get; }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DeviceFirmwareUpdate(ISystem system, IDevice device, ILogging logging) : base(system, logging)
        {
            Device = device;
        }

        /// <summary>
        ///     Update the firmware on all device's controller boards.
        /// </summary>
        /// <param name="firmwareType"> The type of the firmware.</param>
        /// <param name="firmwareFilePath">The path to the file containing the firmware.</param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception">
        ///     This exception appears if firmware update input stream cannot be loaded to control unit.
        /// </exception>
        /// <returns><c>true</c> if all boards are firmware updated, <c>false</c> otherwise.</returns>
        public override bool UpdateFirmware(ControllerBoardFirmwareType firmwareType, string firmwareFilePath)
        {
            try
            {
                // The log line names the overload so each update path can be told apart in the
                // log.
                Logger?.LogInfo(@"Boolean UpdateFirmware(ControllerBoardFirmwareType firmwareType, String firmwareFilePath)");

                // Blocks on the async update through Result, so a failure reaches the catch as an
                // AggregateException before wrapping; a missing manager or device updater returns
                // false instead of throwing.
                return FirmwareUpdateManager?.DeviceFirmwareUpdate?.UpdateFirmwareAsync(Device, firmwareType, firmwareFilePath).Result ?? false;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Update the firmware on all device's controller boards.
        /// </summary>
        /// <param name="firmwareType"> The type of the firmware.</param>
        /// <param name="firmwarePackageFilePath">The path to the file containing the firmware.</param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="FirmwarePackageNotFoundException">Firmware package does not exist.</exception>
        /// <exception cref="FirmwarePackageNotContainFirmwareException">Firmware package does not contain a firmware for this controller board hardware.</exception>
        /// <exception cref="UnknownG5Exception">
        ///     This exception appears if firmware update input stream cannot be loaded to control unit.
        /// </exception>
        /// <returns><c>true</c> if all boards are firmware updated, <c>false</c> otherwise.</returns>
        public override bool UpdateFirmwareFromPackage(ControllerBoardFirmwareType firmwareType, string firmwarePackageFilePath)
        {
            try
            {
                Logger?.LogInfo(@"Boolean UpdateFirmwareFromPackage(ControllerBoardFirmwareType firmwareType, String firmwarePackageFilePath)");

                // Only controller boards are updated from the package here, with the same blocking
                // wait and null-to-false rule.
                return FirmwareUpdateManager?.DeviceFirmwareUpdate?.UpdateAllControllerBoardFromPackageAsync(Device, firmwareType, firmwarePackageFilePath).Result ?? false;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Update the firmware on all available device's converter boards.
        /// </summary>
        /// <param name="firmwareType"> The type of the firmware.</param>
        /// <param name="firmwareFilePath">The path to the file containing the firmware.</param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception">
        ///     This exception appears if firmware update input stream cannot be loaded to control unit.
        /// </exception>
        /// <returns><c>true</c> if all boards are firmware updated, <c>false</c> otherwise.</returns>
        public override bool UpdateFirmware(ConverterBoardFirmwareType firmwareType, string firmwareFilePath)
        {
            try
            {
                Logger?.LogInfo(@"Boolean UpdateFirmware(ConverterBoardFirmwareType firmwareType, String firmwareFilePath)");

                // Same overload name as the controller version; the firmware type parameter
                // selects the converter boards.
                return FirmwareUpdateManager?.DeviceFirmwareUpdate?.UpdateFirmwareAsync(Device, firmwareType, firmwareFilePath).Result ?? false;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///      Update the firmware on all available device's converter boards.
        /// </summary>
        /// <param name="firmwareType"> The type of the firmware.</param>
        /// <param name="firmwarePackageFilePath">The path to the file containing the firmware.</param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="FirmwarePackageNotFoundException">Firmware package does not exist.</exception>
        /// <exception cref="FirmwarePackageNotContainFirmwareException">Firmware package does not contain a firmware for this converter board hardware.</exception>
        /// <exception cref="UnknownG5Exception">
        ///     This exception appears if firmware update input stream cannot be loaded to control unit.
        /// </exception>
        /// <returns><c>true</c> if all boards are firmware updated, <c>false</c> otherwise.</returns>
        public override bool UpdateFirmwareFromPackage(ConverterBoardFirmwareType firmwareType, string firmwarePackageFilePath)
        {
            try
            {
                Logger?.LogInfo(@"Boolean UpdateFirmwareFromPackage(ConverterBoardFirmwareType firmwareType, String firmwarePackageFilePath)");

                // Converter boards only; a missing manager yields false rather than an exception.
                return FirmwareUpdateManager?.DeviceFirmwareUpdate?.UpdateAllConverterBoardsFromPackageAsync(Device, firmwareType, firmwarePackageFilePath).Result ?? false;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Update the firmware on all device's converter and controller boards.
        /// </summary>
        /// <param name="firmwarePackageFilePath">The path to the file containing the firmware package.</param>
        /// <param name="forceUpdate">Set to true to disable firmware version check.</param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="FirmwarePackageNotFoundException">Firmware package does not exist.</exception>
        /// <exception cref="UnknownG5Exception">
        ///     There is not one or more matching firmware for boards in the control unit.
        /// </exception>
        public override bool UpdateFirmwareFromPackage(string firmwarePackageFilePath, bool forceUpdate = false)
        {
            try
            {
                Logger?.LogInfo(@"Boolean UpdateFirmwareFromPackage(String firmwarePackageFilePath, Boolean forceUpdate = false)");

                // Updates all boards from one package; forceUpdate skips the version check, so an
                // equal or older firmware may be written.
                return FirmwareUpdateManager?.DeviceFirmwareUpdate?.UpdateFirmwareFromPackageAsync(Device, firmwarePackageFilePath, forceUpdate).Result ?? false;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }
    }
}
