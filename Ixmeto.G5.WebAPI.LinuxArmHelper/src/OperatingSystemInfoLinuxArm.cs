/*
 * Reads the os-release file into a key/value table and returns PRETTY_NAME, else NAME with
 * VERSION_ID appended when present, else (false, "N/A").
 */
using System;
using System.IO;
using System.Linq;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.LinuxArmHelper.Files;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper
{
    /// <summary>
    /// Operating system version from /etc/os-release (PRETTY_NAME, else NAME and VERSION_ID).
    /// </summary>
    public class OperatingSystemInfoLinuxArm : IOperatingSystemInfo
    {
        public (bool, string) GetOsVersion()
        {
            try
            {
                // Each line is split at its first '=' only, lines without '=' are dropped, the
                // first of duplicate keys wins and surrounding quotes are trimmed; NAME="Foo" and
                // VERSION_ID="2" give "Foo 2".
                var values = File.ReadAllLines(LinuxArmSpecificFilePaths.OsRelease)
                    .Select(l => l.Split('=', 2))
                    .Where(p => p.Length == 2)
                    .GroupBy(p => p[0])
                    .ToDictionary(g => g.Key, g => g.First()[1].Trim('"'));
                if (values.TryGetValue("PRETTY_NAME", out string pretty))
                {
                    return (true, pretty);
                }
                if (values.TryGetValue("NAME", out string name))
                {
                    return (true, values.TryGetValue("VERSION_ID", out string id) ? $"{name} {id}" : name);
                }
            }
            catch (Exception)
            {
            }
            return (false, "N/A");
        }
    }
}
