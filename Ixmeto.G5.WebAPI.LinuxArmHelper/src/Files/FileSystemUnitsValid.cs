using System;
using System.IO;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper.Files
{
    /// <summary>
    /// Tells whether the HMI module's data file system is set up: the Ixmeto folder exists and
    /// its log folder can be written.
    /// </summary>
    public static class FileSystemUnitsValid
    {
        public static bool IsFileSystemValid()
        {
            try
            {
                if (!Directory.Exists(LinuxArmSpecificFilePaths.IxmetoDir))
                {
                    return false;
                }
                Directory.CreateDirectory(LinuxArmSpecificFilePaths.LogSubFolder);
                string probe = Path.Combine(LinuxArmSpecificFilePaths.LogSubFolder, ".probe");
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
