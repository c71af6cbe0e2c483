using System;
using System.Globalization;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Reads the text of object-directory XML elements.
    /// </summary>
    public static partial class DeviceObjectDirectoryElementParser
    {
        /// <summary>
        /// Reads a date as TimeStamp writes it (sortable "s" format, e.g. 2024-05-01T13:45:00),
        /// independent of the culture; the kind is not stored, so it stays unspecified.
        /// </summary>
        public static DateTime GetDate(string value)
        {
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
