/*
 * Declares the firmware package steps: extracting the zip, finding, schema-checking, deserializing
 * and validating the manifest, removing the temporary folder, and one call that runs them in
 * order.
 */
using System;
using Ixmeto.Common.FirmwareUpdateManifest.FwUpdate;

namespace Ixmeto.Common.FirmwareUpdateManifest
{
    public interface IManifestUpdater : IDisposable
    {
        string ExtractZipManifestToTempLocation(string zipFilePath);
        void ValidateXmlManifest(FwUpdateManifest fwManifestData, string deviceType);
        bool ValidateXmlAgainstXsdFilesInAssembly(string xmlFilePath);
        string GetXmlManifestPathFromExtractionPath(string extractionPath);
        FwUpdateManifest DeserializeFirmwareManifestData(string xmlManifestPath);
        bool RemoveTemporaryFirmwareUpdateDirectory();
        FwUpdateManifest DeserializeAndValidateManifestUpdaterFirmwarePackage(string actualFirmwareFilePath);
    }
}
