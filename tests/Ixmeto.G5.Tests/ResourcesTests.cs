using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.G5.IncidentResources;
using Ixmeto.G5.Resources;
using Xunit;

namespace Ixmeto.G5.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EachResourceClassAnswersFromItsEmbeddedResx()
        {
            // StringResources, through the lookup by key that 011 uses
            Assert.Equal("Fans - Speed 2", GlobalResources.GetString("BoardStateFansSpeed2"));
            Assert.Equal("Starting", GlobalResources.GetEnglishString("Starting"));

            // Incidents, through the incident texts of the Web API
            var incidents = new GlobalIncidentResources();
            Assert.Equal(" Up to {0} errors missed", incidents.GetIncidentGroup(0x20));
            Assert.Equal("Key, peer or session mismatch detected or otherwise damaged network data",
                incidents.GetIncidentInternalInformation(0x28, 0x03));

            // FirmwareUpdateManifestResources, through the message of a rejected package path
            using var updater = new ManifestUpdater();
            var e = Assert.Throws<FwUpdateException>(() => updater.ExtractZipManifestToTempLocation(""));
            Assert.Equal("ExtractionPathError", e.Message);
        }
    }
}
