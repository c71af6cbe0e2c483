/*
 * Extracts a zipped firmware package into a uniquely named folder under the system temp path,
 * finds its XML manifest, checks it against XSD schemas embedded in this assembly, deserializes it
 * and checks the required fields. DeserializeAndValidateManifestUpdaterFirmwarePackage runs these
 * steps in that order. The extraction folder is held in one field that extraction sets and that
 * removal and Dispose delete. Each instance therefore tracks one extracted package at a time.
 */
using System;
using Ixmeto.Common.FirmwareUpdateManifest.FwUpdate;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security;
using Ch.Ixmeto.Common.Utilities;
using Ch.Ixmeto.Common.XmlValidation;

namespace Ixmeto.Common.FirmwareUpdateManifest
{
    public class ManifestUpdater : IManifestUpdater
    {
        /// <summary>
        /// Contains a temporary directory path for the purpose of extraction (removal afterwards)
        /// </summary>
        private string _temporaryExtractionPath;

        #region Firmware Update (FWP)-process. Event order: access firmware path => local Temp extraction => determination of xml extraction path
        /// <summary>
        /// Takes the zip-containing firmware file in the "temp"-folder of Windows.
        /// Is beeing used prior to reading and verifying the <see cref="FwUpdateManifest"/> object
        /// </summary>
        /// <param name="zipFilePath">The path of the actual firmware file</param>
        /// <returns>The temporary extraction path</returns>
        public string ExtractZipManifestToTempLocation(string zipFilePath)
        {
            string extractionPath;

            try
            {
                // This FwUpdateException is not in the catch lists below, so the final throw
                // rethrows it unchanged.
                if (string.IsNullOrEmpty(zipFilePath))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.ExtractionPathError);
                }

                // The archive stays open until the method returns, including during extraction;
                // its entries are only checked for at least one name ending in ".xml".
                using var zip = ZipFile.OpenRead(zipFilePath);
                if (!zip.Entries.Any(e => e.Name.EndsWith(".xml")))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.FirmwarePackageWithoutXmlError);
                }

                // The package name without extension is followed directly by a new GUID, e.g.
                // "pkg.fwp" gives "<temp>\pkg" plus the GUID text, so repeated extractions of one
                // package get different folders.
                extractionPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(zipFilePath) + Guid.NewGuid());

                // Removes any folder already using this name, so extraction starts with an empty
                // target.
                if (Directory.Exists(extractionPath))
                {
                    Directory.Delete(extractionPath, true);
                }

                // Extracts the .fwp blob into an subfolder named with the current guid
                ZipFile.ExtractToDirectory(zipFilePath, extractionPath);
            }
            catch (Exception e)
            {
                // Listed file-system, argument, permission and security errors are wrapped in a
                // general extraction error that keeps the original as inner exception.
                if (e is PathTooLongException
                    || e is FileNotFoundException
                    || e is DirectoryNotFoundException
                    || e is ArgumentNullException
                    || e is ArgumentException
                    || e is IOException
                    || e is InvalidOperationException
                    || e is UnauthorizedAccessException
                    || e is NotSupportedException
                    || e is SecurityException)
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.GeneralFirmwarePackageExtractionProcessError, e);
                }
                else if (e is InvalidDataException)
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.ErroneousFwpZipFormat, e);
                }

                // Every other exception, including the FwUpdateExceptions thrown above, propagates
                // unchanged.
                throw;
            }

            // The field is set only after a successful extraction, so a failed run leaves the
            // previous path in place for removal.
            _temporaryExtractionPath = extractionPath;
            return extractionPath;
        }

        /// <summary>
        /// Check if the submitted xml file is valid or not
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <returns><code>true</code> or <code>false</code></returns>
        public bool ValidateXmlAgainstXsdFilesInAssembly(string xmlFilePath)
        {
            // GetExecutingAssembly returns this library's assembly, so the XSD files are looked up
            // there and not in the caller's assembly.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            IXmlValidationHelper xmlValidationHelper = new XmlValidationHelper();
            return xmlValidationHelper.ValidateXmlAgainstXsdFilesInAssembly(xmlFilePath, executingAssembly);
        }

        /// <summary>
        /// Retrieves the path of the manifest file in the subfolder <code>_temporaryExtractionPath</code>
        /// </summary>
        /// <param name="extractionPath"></param>
        /// <returns></returns>
        public string GetXmlManifestPathFromExtractionPath(string extractionPath)
        {
            try
            {
                // Only files directly inside the extraction folder are searched, so an XML file
                // inside a subfolder of the zip is not found.
                if (!Directory.GetFiles(extractionPath).Any(f => f.EndsWith(".xml")))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.ExtractedFirmwarePackageWithoutXmlError);
                }

                // When there are several XML files, the first one Directory.GetFiles returns is
                // used.
                var manifestfile = Directory.GetFiles(extractionPath).First(f => f.Contains(".xml"));

                var xmlManifestPath = Path.Combine(extractionPath, Path.GetFileName(manifestfile));

                return xmlManifestPath;
            }
            catch (Exception e)
            {
                if (e is PathTooLongException
                    || e is DirectoryNotFoundException
                    || e is ArgumentNullException
                    || e is ArgumentException
                    || e is IOException
                    || e is InvalidOperationException
                    || e is UnauthorizedAccessException)
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.GeneralManifestPathError, e);
                }

                throw;
            }
        }


        public FwUpdateManifest DeserializeFirmwareManifestData(string xmlManifestPath)
        {
            if (!File.Exists(xmlManifestPath))
            {
                throw new FileNotFoundException("Path \"" + xmlManifestPath + "\" not found." + FirmwareUpdateManifestResources.DeserializationFileNotFoundError);
            }

            FwUpdateManifest manifest;
            try
            {
                manifest = (FwUpdateManifest)XmlFileHelper.DeserializeFromXmlFile(xmlManifestPath, typeof(FwUpdateManifest), global::System.Text.Encoding.UTF8, out _);
            }
            catch (Exception e)
            {
                // An InvalidOperationException gets a "UserMessage" entry in its Data and is
                // rethrown with its original stack trace; other exceptions pass through unchanged.
                if (e is InvalidOperationException)
                {
                    e.Data.Add("UserMessage", "The xml content of the manifest file is invalid."); 
                    throw;
                }
                throw;
            }

            // The cast already rejects unrelated types, so this rejects only an instance of a type
            // derived from FwUpdateManifest.
            if (manifest is not null && manifest.GetType() != typeof(FwUpdateManifest))
            {
                throw new FwUpdate.TypeArgumentException($"{FirmwareUpdateManifestResources.DeserializationTypeArgumentError}:\nInfo: \"{manifest.GetType()}\"");
            }

            if (manifest is not null)
            {
                var path = Path.GetDirectoryName(xmlManifestPath);
                // FolderRootPath is not read from the XML; it stores the folder holding the
                // manifest, which is the extraction folder in the package flow.
                manifest.FolderRootPath = path;
            }

            return manifest;
        }

        public bool RemoveTemporaryFirmwareUpdateDirectory()
        {
            var returnVal = false;
            // Only an existing folder whose path contains the system temp path is deleted. The
            // field is not cleared, so later calls return false because the folder is gone.
            if (!string.IsNullOrEmpty(_temporaryExtractionPath)
                && Directory.Exists(_temporaryExtractionPath)
                && _temporaryExtractionPath.Contains(Path.GetTempPath()))
            {
                Directory.Delete(_temporaryExtractionPath, true);
                returnVal = true;
            }

            return returnVal;
        }

        /// <summary>
        /// First deletes any folder left by an earlier run on this instance, then extracts,
        /// locates, schema-checks, deserializes and validates. The new folder stays until the next
        /// call, a removal or Dispose.
        /// </summary>
        public FwUpdateManifest DeserializeAndValidateManifestUpdaterFirmwarePackage(string actualFirmwareFilePath)
        {
            //Always delete existing "firmware update temp path" leftovers previously
            RemoveTemporaryFirmwareUpdateDirectory();

            //Extract file archive to a "firmware update temp path" and set the property
            var zipExtractionPath = ExtractZipManifestToTempLocation(actualFirmwareFilePath);

            //Find xml file of "firmware update temp path" and generate a path
            var xmlManifestPath = GetXmlManifestPathFromExtractionPath(zipExtractionPath);

            bool xmlFileIsValid;
            try
            {
                //Validate the manifest-xml against the xsd files attached in the assembly
                xmlFileIsValid = ValidateXmlAgainstXsdFilesInAssembly(xmlManifestPath);
            }
            catch (Exception e)
            {
                // Missing files or folders during schema validation become a FwUpdateException;
                // the ?? supplies an empty message if the resource string is null.
                if (e is FileNotFoundException
                    || e is DirectoryNotFoundException)
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.FirmwarePackageDirectoryOrFileMissing ?? "", e);
                }
                throw;
            }

            // If the schema check fails, the manifest stays null and ValidateXmlManifest skips
            // null, so the method returns null instead of throwing.
            FwUpdateManifest manifest = null;
            if (xmlFileIsValid)
            {
                //Deserialize the xml file verified
                manifest = DeserializeFirmwareManifestData(xmlManifestPath);
            }

            // The device type is fixed to "G5", so a package for any other target fails the target
            // check.
            ValidateXmlManifest(manifest, "G5");
            return manifest;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure with a FwUpdateException:
        /// culture, target, schema version, subboard names, then flash region, order number,
        /// firmware version and reboot for each firmware entry. A null manifest passes without any
        /// check.
        /// </summary>
        public void ValidateXmlManifest(FwUpdateManifest fwManifestData, string deviceType)
        {
            CultureInfo enCulture = new CultureInfo("en-us");

            var manifest = fwManifestData;
            if (manifest is not null)
            {
                // CultureInfo.ToString returns the culture name, so FileCultureInfo must equal
                // "en-US" ignoring case.
                if (manifest.FileCultureInfo.ToLower().Equals(enCulture.ToString().ToLower()) == false)
                {
                    throw new FwUpdateException($"{FirmwareUpdateManifestResources.XmlFileCultureInfoErrorMessage} {FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage}\nInfo: {manifest.FileCultureInfo.ToLower()}");
                }

                var xmlManifest = manifest;
                // Each string must contain the other, so they must be equal ignoring case: "g5"
                // matches "G5", but "G50" does not.
                if (!(xmlManifest.Target.ToLower().Contains(deviceType.ToLower()) && deviceType.ToLower().Contains(xmlManifest.Target.ToLower())))
                {
                    throw new FwUpdateException($"{FirmwareUpdateManifestResources.XmlTargetErrorMessage} {FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage}\nexpected: {deviceType}, received: {xmlManifest.Target}");
                }

                var xmlVersion = manifest;
                // This is a substring test, so any Version text that contains "1.00.00" passes.
                if (!xmlVersion.Version.Contains("1.00.00"))
                {
                    throw new FwUpdateException($"{FirmwareUpdateManifestResources.XmlManifestErrorMessage} {FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage}\nexpected: 1.00.00, received: {xmlVersion.Version}");
                }

                var xmlSubboardTypeName = manifest;
                if (xmlSubboardTypeName.SubboardType.Any(s => string.IsNullOrEmpty(s.Name)))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.XmlSubboardTypeNameErroMessage + " " + FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage);
                }

                var xmlFlashRegion = manifest;
                if (xmlFlashRegion.SubboardType.Any(s => s.FirmwareType.Any(t => string.IsNullOrEmpty(t.FlashRegion))))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.XmlFirmwareFlashRegionErrorMessage + " " + FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage);
                }

                var xmlOrderNr = manifest;
                // OrderNr is nullable, so this catches a firmware entry that has no OrderNr
                // element.
                if (xmlOrderNr.SubboardType.Any(s => s.FirmwareType.Any(t => !t.OrderNr.HasValue)))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.XmlFirmwareTpyeOrderNrErrorMessage + " " + FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage);
                }

                var xmlFirmwareVersion = manifest;
                if (xmlFirmwareVersion.SubboardType.Any(s => s.FirmwareType.Any(t => string.IsNullOrEmpty(t.FirmwareVersion))))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.XmlFirmwareTpyeFirmwareVersionErrorMessage + " " + FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage);
                }

                var xmlReboot = manifest;
                // The check covers the Reboot value of each firmware entry, not the Reboot value
                // of the manifest.
                if (xmlReboot.SubboardType.Any(s => s.FirmwareType.Any(t => string.IsNullOrEmpty(t.Reboot))))
                {
                    throw new FwUpdateException(FirmwareUpdateManifestResources.XmlRebootErrorMessage + " " + FirmwareUpdateManifestResources.PleaseUseValidFirmwarePackage);
                }
            }
        }

        private bool _disposed = false;

        /// <summary>
        /// The flag turns repeated Dispose calls into no-ops; cleanup runs only on the first call
        /// with calledFromDispose true.
        /// </summary>
        private void Dispose(bool calledFromDispose)
        {
            if (this._disposed)
                return;

            if (calledFromDispose)
            {
                // Nothing needs to be called by the user, even no explicit RemoveTemporaryFirmwareUpdateDirectory, as it is triggered hereafter
                RemoveTemporaryFirmwareUpdateDirectory();
            }

            this._disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    #endregion
}
