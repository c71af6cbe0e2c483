/*
 * Turns firmware version strings into System.Version values and parses manifest firmware names
 * into EnumFirmwareType. GetVersionFromVersionString strips non-digits, then
 * FormatVersionDependingOnLength chooses a split by digit count, cutting fixed-width fields from
 * the right. The Sw*Format methods rebuild the "V" display form from those parts. CreateVersion
 * accepts a bare single digit or any string Version.Parse accepts.
 */
using Ixmeto.Common.FirmwareUpdateManifest.FwUpdate;
using System;
using System.Text.RegularExpressions;

namespace Ixmeto.Common.FirmwareUpdateManifest
{
    public static class ManifestHelper
    {
        /// <summary>
        /// Digit counts after stripping: 4 is sub-version and revision only, 5 adds a one-digit
        /// main version, 7 adds a two-digit build number.
        /// </summary>
        private const int vLenghtWithoutMajorNr = 4;
        private const int vLenghtWithoutBuildNr = 5;
        private const int vLenghtFullVersion = 7;

        public static Version GetVersionFromVersionString(string version)
        {
            version = version.RemoveVersioningStrings();

            var formattedVersion = FormatVersionDependingOnLength(version, out ushort iMainVer, out ushort iSubVer, out ushort iRevision, out ushort iBuild);

            var ret = new Version(iMainVer, iSubVer, iRevision, iBuild);

            return ret;
        }

        /// <summary>
        /// Names match ignoring case, so "dsp" gives Dsp; a name Enum.TryParse rejects raises
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static EnumFirmwareType TryParseFwType(this FwUpdate.FirmwareType firmwareTypeM)
        {
            if (!Enum.TryParse<EnumFirmwareType>(firmwareTypeM.Name, true, out EnumFirmwareType firmwareType))
            {
                throw new ArgumentOutOfRangeException("An xml node contains a wrong Firmware type name string: " + firmwareTypeM.Name);
            }

            return firmwareType;
        }


        /*
        * ...V3.23.28....compact version string
        * ...V3.23.28-10..full version string
        */
        public static string FormatVersionDependingOnLength(string sVersionNew, out ushort iMainVer, out ushort iSubVer, out ushort iRev, out ushort iBuild)
        {
            // With zeroed outputs, a length that matches no branch returns the input unchanged and
            // leaves every part at 0.
            iMainVer = iSubVer = iRev = iBuild = 0;

            // A 5-digit string "32328" splits as 3, 23, 28; a 4-digit string "2328" has no main
            // version and splits as 0, 23, 28 because the fields are cut from the right.
            if (sVersionNew.Length.Equals(vLenghtWithoutBuildNr) || sVersionNew.Length.Equals(vLenghtWithoutMajorNr))
            {
                SwVersionCompactStringSplit(sVersionNew, out iMainVer, out iSubVer, out iRev);
                sVersionNew = SwVersionCompactStringFormat(iMainVer, iSubVer, iRev);
            }
            else if (sVersionNew.Length.Equals(vLenghtFullVersion))
            {
                SwVersionFullStringSplit(sVersionNew, out iMainVer, out iSubVer, out iRev, out iBuild);
                sVersionNew = SwVersionFullStringFormat(iMainVer, iSubVer, iRev, iBuild);
            }
            return sVersionNew;
        }

        private static void SwVersionCompactStringSplit(string version, out ushort mainVer, out ushort subVer, out ushort rev)
        {
            mainVer = subVer = rev = 0;
            if (string.IsNullOrEmpty(version) || version.ToLower().Equals("v"))
            {
                return;
            }

            int l = version.Length;
            // Needs at least 4 characters; a shorter string makes Substring throw.
            string revision = version.Substring(l - 2, 2);
            string subV = version.Substring(l - 4, 2);
            // With 4 characters there is no main version digit, so it is taken as 0.
            string mainV = l >= vLenghtWithoutBuildNr ? version.Substring(l - 5, 1) : "0";

            // Convert.ToUInt16 throws FormatException when a cut field holds a non-digit, which
            // can happen if the input was not stripped first.
            rev = Convert.ToUInt16(revision);
            subVer = Convert.ToUInt16(subV);
            mainVer = Convert.ToUInt16(mainV);
        }

        private static void SwVersionFullStringSplit(string version, out ushort mainVer, out ushort subVer, out ushort rev, out ushort build)
        {
            build = mainVer = subVer = rev = 0;
            if (string.IsNullOrEmpty(version) || version.ToLower().Equals("v"))
            {
                return;
            }

            int l = version.Length;
            // Only the last seven characters are read: "3232810" gives build "10", revision "28",
            // sub-version "23" and main "3".
            string buildNr = version.Substring(l - 2, 2);
            string revision = version.Substring(l - 4, 2);
            string subV = version.Substring(l - 6, 2);
            string mainV = version.Substring(l - 7, 1);

            build = Convert.ToUInt16(buildNr);
            rev = Convert.ToUInt16(revision);
            subVer = Convert.ToUInt16(subV);
            mainVer = Convert.ToUInt16(mainV);
        }

        public static string SwVersionFullStringFormat(ushort mainVersion, ushort subVersion, ushort revision, ushort buildNr)
        {
            // The "00" format pads to two digits: 3, 5, 8, 1 gives "V3.05.08-01"; the main version
            // is not padded.
            return "V" + mainVersion.ToString() + "." + subVersion.ToString("00") + "." + revision.ToString("00") + "-" + buildNr.ToString("00");
        }

        public static string SwVersionCompactStringFormat(ushort mainVersion, ushort subVersion, ushort revision)
        {
            return "V" + mainVersion.ToString() + "." + subVersion.ToString("00") + "." + revision.ToString("00");
        }

        public static Version CreateVersion(string firmwareType)
        {
            string digitsPattern = "^\\d$"; // Here is a regex for validating 1 digit
            Version version;

            // The length check also rejects "5\n", which the regex alone would accept because $
            // matches before a trailing newline.
            if (Regex.Match(firmwareType, digitsPattern).Success && firmwareType.Length == 1)
            {
                // Version needs at least major and minor parts, so "5" becomes "5.0".
                version = new Version(firmwareType + ".0");
            }
            else
            {
                version = Version.Parse(firmwareType);
            }

            return version;
        }
    }
}
