/*
 * Reads the EditionID value of the Windows registry and reports true when it contains IoT or
 * Embedded, ignoring case; any other platform, a missing value or a read error gives false.
 */
using System;
using Microsoft.Win32;

namespace Ixmeto.G5.WebAPI.Helper
{
    /// <summary>
    /// Tells whether the program runs on an embedded (IoT) edition of Windows.
    /// </summary>
    public static class EmbeddedWindowsBasedValidation
    {
        public static bool IsWindowsEmbeddedTarget()
        {
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }
            try
            {
                // A missing key, or a value that is not a string, leaves edition null.
                string edition = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "EditionID", null) as string;
                return edition != null && (edition.Contains("IoT", StringComparison.OrdinalIgnoreCase) || edition.Contains("Embedded", StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
