/*
 * Performs system-wide firmware updates by forwarding each overload to the
 * SystemWideFirmwareUpdate component reached through the inherited FirmwareUpdateManager. Every
 * method follows the same path: log its own signature, start the asynchronous update, block on its
 * Result, and reduce the nullable outcome to a plain bool. The controller-board and
 * converter-board overloads differ only in the enum type they pass on, and that type selects the
 * overload of the called method. Any exception is passed to LogAndWrapException, and the exception
 * it returns is thrown in its place.
 */
using System;

namespace Ixmeto.G5.Api.System
{
    /// <inheritdoc cref="Ixmeto.G5.Api.System.ISystemFirmwareUpdate" />
    public class SystemFirmwareUpdate : BroadcastFirmwareUpdate
    {
        #region // ISystemFirmwareUpate

        /// <inheritdoc cref="ISystemFirmwareUpdate.UpdateFirmware(ControllerBoardFirmwareType, String)" />
        public override bool UpdateFirmware(Common.ControllerBoardFirmwareType firmwareType, string firmwareFilePath)
        {
            // Stays null when FirmwareUpdateManager or SystemWideFirmwareUpdate is null, because
            // the null-conditional chain then yields null without starting any update.
            bool? success = null;
            try
            {
                Logger?.LogInfo("Boolean UpdateFirmware(ControllerBoardFirmwareType firmwareType, String firmwareFilePath)");
                // Reading Result makes the call synchronous, and a fault inside the task surfaces
                // as an AggregateException that reaches the catch below. The third argument is
                // passed as null.
                success = FirmwareUpdateManager?.SystemWideFirmwareUpdate?.SystemFirmwareUpdateModuleBroadcastAsync(firmwareType, firmwareFilePath, null).Result;
            }
            catch (Exception ex)
            {
                // Throws whatever LogAndWrapException returns rather than rethrowing ex, so
                // callers receive that returned exception instead of the original.
                throw LogAndWrapException(ex);
            }
            // Only an explicit true returns true. Null and false both end as false, so a null
            // FirmwareUpdateManager gives success null and then false.
            if (success == true)
            {
                return true;
            }
            else
            {
                return false;
            };
        }
        /// <inheritdoc cref="ISystemFirmwareUpdate.UpdateFirmwareFromPackage(ControllerBoardFirmwareType, String)" />
        public override bool UpdateFirmwareFromPackage(Common.ControllerBoardFirmwareType firmwareType, string firmwarePackageFilePath)
        {
            bool? success = null;
            try
            {
                Logger?.LogInfo("Boolean UpdateFirmwareFromPackage(ControllerBoardFirmwareType firmwareType, String firmwarePackageFilePath)");
                // Passes the firmware type together with the package path, leaving it to the
                // called method how that type is taken from the package.
                success = FirmwareUpdateManager?.SystemWideFirmwareUpdate?.SystemFirmwareUpdateSpecificTypeFromPackageAsync(firmwareType, firmwarePackageFilePath).Result;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
            if (success == true)
            {
                return true;
            }
            else
            {
                return false;
            }
            ;
        }

#endregion // ISystemFirmwareUpate

        #region // IPowerBoardFirmwareUpate

        /// <inheritdoc cref="IPowerBoardFirmwareUpdate.UpdateFirmware(ConverterBoardFirmwareType, String)" />
        public override bool UpdateFirmware(Common.ConverterBoardFirmwareType firmwareType, string firmwareFilePath)
        {
            bool? success = null;
            try
            {
                Logger?.LogInfo("Boolean UpdateFirmware(ConverterBoardFirmwareType firmwareType, String firmwareFilePath)");
                // Same call as the controller-board overload, but the ConverterBoardFirmwareType
                // argument binds it to the matching overload of the broadcast method.
                success = FirmwareUpdateManager?.SystemWideFirmwareUpdate?.SystemFirmwareUpdateModuleBroadcastAsync(firmwareType, firmwareFilePath, null).Result;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
            if (success == true)
            {
                return true;
            }
            else
            {
                return false;
            };
        }
        /// <inheritdoc cref="IPowerBoardFirmwareUpdate.UpdateFirmwareFromPackage(ConverterBoardFirmwareType, String)" />
        public override bool UpdateFirmwareFromPackage(Common.ConverterBoardFirmwareType firmwareType, string firmwarePackageFilePath)
        {
            bool? success = null;
            try
            {
                Logger?.LogInfo("Boolean UpdateFirmwareFromPackage(ConverterBoardFirmwareType firmwareType, String firmwarePackageFilePath)");
                // Same as the controller-board package overload, with the converter-board enum
                // choosing the called overload.
                success = FirmwareUpdateManager?.SystemWideFirmwareUpdate?.SystemFirmwareUpdateSpecificTypeFromPackageAsync(firmwareType, firmwarePackageFilePath).Result;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
            // Applies the same rule: null and false both return false.
            if (success == true)
            {
                return true;
            }
            else
            {
                return false;
            }
            ;
        }

        #endregion // IPowerBoardFirmwareUpate

        #region // Common

        /// <inheritdoc cref="BroadcastFirmwareUpdate.UpdateFirmwareFromPackage(String, Boolean)" />
        public override bool UpdateFirmwareFromPackage(string firmwarePackageFilePath, bool forceUpdate = false)
        {
            bool? success = null;
            try
            {
                Logger?.LogInfo("Boolean UpdateFirmwareFromPackage(String firmwarePackageFilePath, Boolean forceUpdate = false)");
                // Passes no firmware type, so the called method decides what the package updates.
                // forceUpdate is forwarded unchanged and defaults to false.
                success = FirmwareUpdateManager?.SystemWideFirmwareUpdate?.SystemFirmwareUpdateFromPackageAsync(firmwarePackageFilePath, forceUpdate).Result;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
            // As in the other overloads, a null chain or a false result both return false.
            if (success == true)
            {
                return true;
            }
            else
            {
                return false;
            }
            ;
        }

        #endregion // Common

        /// <summary>
        /// Creates a new instance of type SystemFirmwareUpdate.
        /// </summary>
        /// <param name="system"><see cref="SystemBase"/>, <see cref="GeneratorSystem"/>.</param>
        /// <param name="logger">Logger instance.</param>
        public SystemFirmwareUpdate(ApplicationLogic.Base.System.ISystem system, Ixmeto.Common.Logging.ILogging logger)
            : base(system, logger)
        {
        }
    }
}
