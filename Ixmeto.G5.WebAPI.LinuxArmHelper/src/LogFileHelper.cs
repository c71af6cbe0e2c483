/*
 * Goes through the files of the log folder whose names contain console and empties any larger than
 * MaxLogFileSize bytes, so each such file keeps its name but loses its content.
 */
using System;
using System.IO;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.LinuxArmHelper.Files;

namespace Ixmeto.G5.WebAPI.LinuxArmHelper
{
    /// <summary>
    /// Keeps the console logs in the log folder from filling the disk: a file above the
    /// maximum size is truncated.
    /// </summary>
    public class LogFileHelper
    {
        public const long MaxLogFileSize = 52428800;

        private readonly ILogging Log;

        public LogFileHelper(ILogging log)
        {
            Log = log;
        }

        public void SanitizeLogFiles()
        {
            if (!Directory.Exists(LinuxArmSpecificFilePaths.LogSubFolder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(LinuxArmSpecificFilePaths.LogSubFolder, "*console*"))
            {
                try
                {
                    if (new FileInfo(file).Length > MaxLogFileSize)
                    {
                        // FileMode.Truncate opens the existing file at zero length; disposing the
                        // stream at the end of the block releases it.
                        Log?.LogError("LogFileHelper.SanitizeLogFiles: file exceeds max size " + file);
                        using FileStream stream = new FileStream(file, FileMode.Truncate);
                    }
                }
                catch (Exception ex)
                {
                    // A file that fails is logged and skipped, and the loop goes on with the next;
                    // Log may be null.
                    Log?.LogError($"LogFileHelper.SanitizeLogFiles: {file}: {ex.Message}");
                }
            }
        }
    }
}
