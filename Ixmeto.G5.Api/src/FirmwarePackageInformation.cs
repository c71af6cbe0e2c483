using Ixmeto.G5.ApplicationLogic.FirmwareUpdate;
using Ixmeto.G5.Common;
using System;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Gets Firmware Versions from Firmware Packages 
    /// </summary>
    public class FirmwarePackageInformation : Internals.ApiBase, IDisposable
    { 
        #region Fields

        private readonly IFirmwarePackageInformationHelper _firmwarePackageInformationHelper;
        private bool _disposed;

        #endregion

        #region Methods
        /// <summary>
        /// Gets the controller board firmware version from the G5 package
        /// </summary>
        /// <param name="controllerBoardFirmwareType">The .cntr type</param>
        /// <param name="firmwarePackageFilePath">The firmware package file path.</param>
        public static Version GetControllerBoardFirmwareVersion(ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwarePackageFilePath)
        {
            // Each call builds and disposes its own instance and helper, so calls share no state.
            using (FirmwarePackageInformation api = new FirmwarePackageInformation())
            {
                Version firmwareVersion = null;
                try
                {
                    firmwareVersion = api.GetControllerBoardFirmwareVersionFromG5FirmwarePackage(controllerBoardFirmwareType, firmwarePackageFilePath);
                    return firmwareVersion;
                }
                catch (Exception e)
                {
                    // The throw leaves the using block, so LogAndWrapException runs before api is
                    // disposed. Callers get the returned exception, not the original one.
                    throw api.LogAndWrapException(e);
                }
            }
        }

        /// <summary>
        /// Gets the converter board firmware version from the G5 package
        /// </summary>
        /// <param name="converterBoardFirmwareType">The .cvbdf type</param>
        /// <param name="firmwarePackageFilePath">The firmware package file path.</param>
        public static Version GetConverterBoardFirmwareVersion(ConverterBoardFirmwareType converterBoardFirmwareType, string firmwarePackageFilePath)
        {
            using (FirmwarePackageInformation api = new FirmwarePackageInformation())
            {
                Version firmwareVersion = null;
                try
                {
                    firmwareVersion = api.GetConverterBoardFirmwareVersionFromG5FirmwarePackage(converterBoardFirmwareType, firmwarePackageFilePath);
                    return firmwareVersion;
                }
                catch (Exception e)
                {
                    // Same order as the controller board path: log and wrap first, then dispose.
                    throw api.LogAndWrapException(e);
                }
            }
        }

        #region Constructor and helpers

        /// <summary>
        /// Constructor
        /// </summary>
        public FirmwarePackageInformation()
        {
            // This is the only assignment of the readonly field, which Dispose relies on.
            _firmwarePackageInformationHelper = new FirmwarePackageInformationHelper(new G5ManifestUpdater());
        }

        /// <summary>
        /// Gets the controller board firmware version from the G5 firmware package
        /// </summary>
        /// <param name="controllerBoardFirmwareType">The .cntr firmware type.</param>
        /// <param name="firmwarePackageFilePath">The firmware package file path.</param>
        private Version GetControllerBoardFirmwareVersionFromG5FirmwarePackage(ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwarePackageFilePath)
        {
            return _firmwarePackageInformationHelper.GetControllerBoardFirmwareVersionFromFirmwarePackage(controllerBoardFirmwareType, firmwarePackageFilePath);
        }

        /// <summary>
        /// Gets the Converter board firmware version from the G5 firmware package
        /// </summary>
        /// <param name="converterBoardFirmwareType">The .cvbfw firmware type.</param>
        /// <param name="firmwarePackageFilePath">The firmware package file path.</param>
        private Version GetConverterBoardFirmwareVersionFromG5FirmwarePackage(ConverterBoardFirmwareType converterBoardFirmwareType, string firmwarePackageFilePath)
        {
            return _firmwarePackageInformationHelper.GetConverterBoardFirmwareVersionFromFirmwarePackage(converterBoardFirmwareType, firmwarePackageFilePath);
        }
        #endregion
        #region IApiBase

        /// <summary>
        /// Set the Connection to the device
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            //not implemented in this class workflows
        }
        #endregion
        #region IDisposable
        /// <summary>
        /// The helper is released only when calledFromDispose is true; the shown code only ever
        /// passes true.
        /// </summary>
        void Dispose(bool calledFromDispose)
        {
            // A second Dispose call returns here, so the helper is disposed at most once.
            if (_disposed) return;

            // The field is only ever set in the constructor to a FirmwarePackageInformationHelper,
            // so this cast matches it; any other implementation assigned there would make the cast
            // give null and this call throw.
            if (calledFromDispose && _firmwarePackageInformationHelper != null)
            {
                (_firmwarePackageInformationHelper as FirmwarePackageInformationHelper).Dispose();
            }
            _disposed = true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // No finalizer is needed for this object once Dispose has run.
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
