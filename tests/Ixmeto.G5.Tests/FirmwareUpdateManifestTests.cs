using System.IO;
using System.IO.Compression;
using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.Common.FirmwareUpdateManifest.FwUpdate;
using Xunit;

namespace Ixmeto.G5.Tests
{
    public class FirmwareUpdateManifestTests
    {
        /// <summary>
        /// One Dsp firmware entry, shared by the manifests below.
        /// </summary>
        private const string Firmware =
            "<FirmwareType><Name>Dsp</Name><FlashRegion>Update</FlashRegion><OrderNr>1</OrderNr>" +
            "<FirmwareVersion>V1.02.03</FirmwareVersion><RelativePath>ctr.bin</RelativePath><Reboot>Software</Reboot></FirmwareType>";

        /// <summary>
        /// The package holds only manifest.xml, without the ctr.bin that RelativePath names.
        /// Reading and validating the manifest need no firmware file.
        /// </summary>
        private static string Package(string manifestBody)
        {
            string zipPath = Path.Combine(Path.GetTempPath(), "g5test" + Path.GetRandomFileName() + ".fwp");
            // The writer is disposed before the archive, so the entry is flushed before the zip is
            // closed and the path returned.
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("manifest.xml").Open()))
            {
                writer.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><FwUpdateManifest>" + manifestBody + "</FwUpdateManifest>");
            }
            return zipPath;
        }

        [Fact]
        public void PackageManifestIsExtractedValidatedAndRead()
        {
            string zipPath = Package("<Version>1.00.00</Version><FileCultureInfo>en-US</FileCultureInfo><Target>G5</Target>" +
                                     "<SubboardType><Name>ControllerBoard</Name>" + Firmware + "</SubboardType>");
            using var updater = new ManifestUpdater();
            FwUpdateManifest manifest = updater.DeserializeAndValidateManifestUpdaterFirmwarePackage(zipPath);

            Assert.NotNull(manifest);
            Assert.Equal(EnumFirmwareType.Dsp, manifest.SubboardType[0].FirmwareType[0].TryParseFwType());
            File.Delete(zipPath);
        }

        [Fact]
        public void ManifestAgainstTheSchemaOrItsChecksIsRefused()
        {
            using var updater = new ManifestUpdater();
            // no Target: the schema refuses it, and no manifest comes back
            string noTarget = Package("<Version>1.00.00</Version><FileCultureInfo>en-US</FileCultureInfo>" +
                                      "<SubboardType><Name>ControllerBoard</Name>" + Firmware + "</SubboardType>");
            // A schema violation yields null rather than an exception.
            Assert.Null(updater.DeserializeAndValidateManifestUpdaterFirmwarePackage(noTarget));

            // valid by the schema, but for another device
            string otherTarget = Package("<Version>1.00.00</Version><FileCultureInfo>en-US</FileCultureInfo><Target>G10</Target>" +
                                         "<SubboardType><Name>ControllerBoard</Name>" + Firmware + "</SubboardType>");
            // A manifest that passes the schema but names another target throws instead, so
            // callers must handle both outcomes.
            var e = Assert.Throws<FwUpdateException>(() => updater.DeserializeAndValidateManifestUpdaterFirmwarePackage(otherTarget));
            Assert.StartsWith("XmlTargetErrorMessage", e.Message);
            File.Delete(noTarget);
            File.Delete(otherTarget);
        }

        [Fact]
        public void CompactVersionWithoutMainVersionIsRead()
        {
            // With two parts, "V23.28" reads as minor 23 and build 28, with major and revision 0.
            Assert.Equal(new System.Version(0, 23, 28, 0), ManifestHelper.GetVersionFromVersionString("V23.28"));
        }
    }
}
