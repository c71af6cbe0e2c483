namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Converts the raw firmware versions of the device objects to <see cref="Version"/>.
    /// </summary>
    public static class VersionConverter
    {
        /// <summary>
        /// A 16-bit version: major in the high byte, minor in the low byte.
        /// </summary>
        public static Version ConvertToVersion(ushort rawVersion)
        {
            return new Version(rawVersion >> 8, rawVersion & 0xFF);
        }

        /// <summary>
        /// A 32-bit version: major, minor, build and revision, one byte each from the highest.
        /// </summary>
        public static Version ConvertToVersion(uint rawVersion)
        {
            return new Version((int)(rawVersion >> 24), (int)((rawVersion >> 16) & 0xFF), (int)((rawVersion >> 8) & 0xFF), (int)(rawVersion & 0xFF));
        }

        /// <summary>
        /// A version string such as "1.2.3.4" or "V1.2.3"; text that holds no version gives 0.0.
        /// </summary>
        public static Version ConvertToVersion(string rawVersion)
        {
            var text = (rawVersion ?? string.Empty).Trim().TrimEnd('\0').TrimStart('v', 'V');
            return Version.TryParse(text, out var version) ? version : new Version(0, 0);
        }
    }
}
