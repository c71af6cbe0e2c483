using System;
using System.Reflection;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Class for getting G5 API information.
    /// </summary>
    public static class ApiInformation
    {
        /// <summary>
        /// object representing the current assembly
        /// </summary>
        static AssemblyName _assemblyName;

        /// <summary>
        /// Gets the current assembly version.
        /// </summary>
        /// <returns>Current assembly version.</returns>
        public static Version GetVersion()
        {
            // The assembly name is read once and cached, so later calls reuse the same value.
            return AssemblyName.Version;
        }

        /// <summary>
        /// Gets the current assembly name
        /// </summary>
        public static string GetName()
        {
            return AssemblyName.Name;
        }

        /// <summary>
        /// Gets name of the current assembly containing version info and other metadata
        /// </summary>
        static AssemblyName AssemblyName
        {
            get
            {
                // Lazy cache without a lock: two threads may both call GetName on first use, but
                // they store equal values, so the result is the same.
                return _assemblyName ?? (_assemblyName = typeof(ApiInformation).Assembly.GetName());
            }
        }
    }
}
