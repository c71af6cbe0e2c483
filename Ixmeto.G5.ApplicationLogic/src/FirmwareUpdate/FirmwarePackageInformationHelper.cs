/*
 * Reads the version of one controller-board or converter-board firmware from a firmware package.
 * It asks the injected manifest updater to check the package and build update entries from its
 * manifest, then picks the entry whose device type and firmware type match. The helper disposes
 * that updater when it is disposed, so it takes ownership of the instance it is given.
 */
using Ixmeto.G5.Common;
using System;
using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    public class FirmwarePackageInformationHelper : IFirmwarePackageInformationHelper, IDisposable
    {
        private const string EmptyFilePathNotAllowedString = "Empty file path not allowed!";

        private readonly IG5ManifestUpdater _g5ManifestUpdater;

        private bool _disposed = false;

        public FirmwarePackageInformationHelper(IG5ManifestUpdater g5ManifestUpdater)
        {
            _g5ManifestUpdater = g5ManifestUpdater ?? throw new ArgumentNullException(nameof(g5ManifestUpdater));
        }

        public Version GetControllerBoardFirmwareVersionFromFirmwarePackage(ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwarePackageFilePath)
        {
            if (firmwarePackageFilePath is null)
            {
                throw new ArgumentNullException(nameof(firmwarePackageFilePath));
            }

            // Only a zero-length path is rejected here, so a whitespace-only path is passed on to
            // the manifest updater.
            if (firmwarePackageFilePath.Length == 0)
            {
                throw new ArgumentException(EmptyFilePathNotAllowedString, nameof(firmwarePackageFilePath));
            }

            // SingleOrDefault gives null when no entry matches, and ?.Version then returns null,
            // but it throws if two entries match. The package is checked and parsed again on every
            // call.
            return _g5ManifestUpdater.CheckFirmwarePackageAndCreateUpdateInformationFromManifest(firmwarePackageFilePath).SingleOrDefault(i => i.G5DeviceType == G5DeviceTypeName.Controller && i.FirmwareType == FirmwareTypeConverter.ToEnumFirmwareType(controllerBoardFirmwareType))?.Version;
        }

        public Version GetConverterBoardFirmwareVersionFromFirmwarePackage(ConverterBoardFirmwareType converterBoardFirmwareType, string firmwarePackageFilePath)
        {
            if (firmwarePackageFilePath is null)
            {
                throw new ArgumentNullException(nameof(firmwarePackageFilePath));
            }

            if (firmwarePackageFilePath.Length == 0)
            {
                throw new ArgumentException(EmptyFilePathNotAllowedString, nameof(firmwarePackageFilePath));
            }

            // Converter boards are matched by the CFront device type, with the same null and
            // duplicate behaviour as the controller lookup.
            return _g5ManifestUpdater.CheckFirmwarePackageAndCreateUpdateInformationFromManifest(firmwarePackageFilePath).SingleOrDefault(i => i.G5DeviceType == G5DeviceTypeName.CFront && i.FirmwareType == FirmwareTypeConverter.ToEnumFirmwareType(converterBoardFirmwareType))?.Version;
        }

        private void Dispose(bool calledFromDispose)
        {
            // The flag makes repeated Dispose calls return early, so the manifest updater is
            // disposed at most once.
            if (_disposed)
            {
                return;
            }

            if (calledFromDispose)
            {
                _g5ManifestUpdater.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers. 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
