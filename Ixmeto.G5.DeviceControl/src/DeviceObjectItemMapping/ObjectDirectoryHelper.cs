/*
 * Loads the controller board and converter board object directories from resources embedded in
 * this assembly when an instance is created. The private GetStream picks the resource name for a
 * device type. For a type it does not know, or when an exception is thrown, it logs a fatal error
 * and returns null. The constructor discards the error message GetStream returns.
 */
namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    using System;
    using System.IO;
    using System.Reflection;
    using Ixmeto.Common;
    using Ixmeto.Common.Logging;
    using Ixmeto.Common.ObjectDirectory;

    public class ObjectDirectoryHelper
    {
        private const string OriginalControllerConfigurationName = "ObjectDirectory_CTR.TC5.g5obd";
        private const string OriginalDcDcConfigurationName = "ObjectDirectory_CTR.TC5DCDC.g5obd";

        /// <summary>
        /// Taken from the assembly's logging singleton when each instance is constructed.
        /// </summary>
        private readonly ILogging _logger = TopControl5DeviceControlLogging.Instance.AssemblyLogger;

        public ObjectDirectoryHelper()
        {
            // The stream is disposed right after loading, so the returned directory is not tied to
            // it.
            using (Stream stream = this.GetStream(G5DeviceType.ControllerBoard, out _))
            {
                this.ControllerBoardObjectDirectory = DeviceObjectDirectoryFile.Load(stream);
            }

            using (Stream stream = this.GetStream(G5DeviceType.ConverterBoard, out _))
            {
                this.ConverterBoardObjectDirectory = DeviceObjectDirectoryFile.Load(stream);
            }
        }

        public IDeviceObjectDirectory ControllerBoardObjectDirectory { get; }
        public IDeviceObjectDirectory ConverterBoardObjectDirectory { get; }

        private Stream GetStream(G5DeviceType deviceType, out string errorMessage)
        {
            // Locking on the instance serializes GetStream calls made on the same helper.
            lock (this)
            {
                errorMessage = string.Empty;
                string configurationName = string.Empty;
                try
                {
                    switch (deviceType)
                    {
                        case G5DeviceType.ControllerBoard:
                            configurationName = OriginalControllerConfigurationName;
                            break;
                        case G5DeviceType.ConverterBoard:
                            configurationName = OriginalDcDcConfigurationName;
                            break;
                        // Any device type other than the two boards gives no resource name, so the
                        // method falls through and returns null.
                        default:
                            errorMessage = "Board type no exist";
                            this._logger.LogFatal(errorMessage);
                            break;
                    }

                    if (!string.IsNullOrEmpty(configurationName))
                    {
                        // The name is the assembly's resource prefix plus the file name.
                        // GetManifestResourceStream returns null when no resource has that name.
                        return Assembly.GetExecutingAssembly().GetManifestResourceStream("Ixmeto.G5.DeviceControl.Resources." + configurationName);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are logged and swallowed. The out message holds the exception
                    // text and the method returns null.
                    errorMessage = e.Message;
                    this._logger.LogFatal(errorMessage);
                }
            }

            return null;
        }
    }
}
