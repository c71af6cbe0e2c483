using System.Reflection;
using Ixmeto.Common.Utilities.Reflection;

namespace Ixmeto.Common.Utilities.Versioning
{
    /// <summary>
    /// Version texts of an assembly in three levels of detail.
    /// </summary>
    public class VersionInformation
    {
        public VersionInformation(Assembly assembly)
        {
            System.Version version = assembly.GetName().Version ?? new System.Version(0, 0, 0, 0);
            Version = version.ToString(3);
            DetailedVersion = new AssemblyInformation(assembly).AssemblyFileVersion;
            string informational = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            ExtendedDescriptionVersion = string.IsNullOrEmpty(informational) ? DetailedVersion : $"{DetailedVersion} ({informational})";
        }

        /// <summary>
        /// "major.minor.build".
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// The file version, "major.minor.build.revision".
        /// </summary>
        public string DetailedVersion { get; }

        /// <summary>
        /// The file version followed by the informational version in brackets, when there is one.
        /// </summary>
        public string ExtendedDescriptionVersion { get; }
    }
}
