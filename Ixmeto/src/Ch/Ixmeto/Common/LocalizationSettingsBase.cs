using System.Globalization;

namespace Ch.Ixmeto.Common
{
    /// <summary>
    /// The cultures used to show values (the application's current culture) and to read and write
    /// files (invariant, so files read the same on every machine).
    /// </summary>
    public class LocalizationSettingsBase
    {
        public static CultureInfo AppCultureInfo => CultureInfo.CurrentCulture;

        public static CultureInfo FileIOCultureInfo => CultureInfo.InvariantCulture;
    }
}
