using System;
using System.Reflection;

namespace Ixmeto.Common.Utilities.Reflection
{
    /// <summary>
    /// Build information read from an assembly's attributes.
    /// </summary>
    public class AssemblyInformation
    {
        public AssemblyInformation(Assembly assembly)
        {
            // The build configuration (e.g. "Release", "Debug") names the build type.
            string configuration = assembly.GetCustomAttribute<AssemblyConfigurationAttribute>()?.Configuration;
            AssemblyBuildType = Enum.TryParse(configuration, true, out AssemblyBuildType buildType) ? buildType : AssemblyBuildType.Undefined;
            AssemblyBuildTypeDescription = assembly.GetCustomAttribute<AssemblyBuildTypeDescriptionAttribute>()?.Description;
            AssemblyFileVersion = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version
                ?? assembly.GetName().Version?.ToString() ?? "0.0.0.0";
        }

        public AssemblyBuildType AssemblyBuildType { get; }

        public string AssemblyBuildTypeDescription { get; }

        /// <summary>
        /// The file version, "major.minor.build.revision".
        /// </summary>
        public string AssemblyFileVersion { get; }
    }
}
