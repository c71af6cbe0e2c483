using Ixmeto.Common.Utilities.Reflection;
using Ixmeto.Common.Utilities.Versioning;

namespace Ixmeto.Common.SimpleHelper
{
    /// <summary>
    /// Static class to hold some small utility functions.
    /// </summary>
    public static class VersionStringHelper
    {
        /// <summary>
        /// Returns the corresponding version string dependent on the buildtype.
        /// </summary>
        /// <param name="assemblyInformation"></param>
        /// <param name="versionInformation"></param>
        /// <returns></returns>
        public static string GetVersionString(AssemblyInformation assemblyInformation, VersionInformation versionInformation)
        {
            string version;
            // Only Release and Debug have their own strings; every other build type falls through
            // to DetailedVersion.
            if (assemblyInformation.AssemblyBuildType == AssemblyBuildType.Release)
            {
                version = versionInformation.Version; // show normal productnummer for release version
            }
            else if (assemblyInformation.AssemblyBuildType == AssemblyBuildType.Debug)
            {
                version = versionInformation.ExtendedDescriptionVersion; // for debug, show extddesc version
            }
            else
            {
                version = versionInformation.DetailedVersion; // for Unknown, or ObfuscatedBy.. fallback -> show detailed version
            }

            return version;
        }
    }
}
