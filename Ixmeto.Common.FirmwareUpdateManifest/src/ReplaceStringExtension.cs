/*
 * Removes every character that is not an ASCII digit, so "V3.23.28-10" becomes "3232810".
 */
using System.Text.RegularExpressions;

namespace Ixmeto.Common.FirmwareUpdateManifest
{
    public static class ReplaceStringExtension
    {
        public static string RemoveVersioningStrings(this string str)
        {
            return Regex.Replace(str, "[^0-9]", "");
        }
    }
}
