using System;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    /// <summary>
    /// Holds info about the serialization attempt regarding the justification of what Version could be read
    /// </summary>
    public class SerializeFileVersionInfo
    {
        private static string UninitializedVersionString = "9.9.9.9";
        public Version FoundVersion { get; set; } = new Version(UninitializedVersionString);
        public Version UninitializedVersion { get; set; } = new Version(UninitializedVersionString);

        public bool GetFileVersionOperationSuccessful { get; set; } = false;
        public bool IsLatestVersion { get; set; } = false;
        public bool VersionAvailableInFile { get; set; } = false;
    }
}
