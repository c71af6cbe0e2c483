using System;
using System.Globalization;
using System.Linq;

namespace Ixmeto.Common.ObjectDirectory
{
    public static class DataTypeExtension
    {
        /// <summary>
        /// Tells whether the text is a value of the data type, parsed with the current culture like
        /// RangeString does: a number in the type's range, one character for Char, 7-bit text for
        /// Ascii, true/false or 0/1 for Boolean, a number for IQ24; any text for Unicode and OctetString.
        /// </summary>
        public static bool Validate(this DataType dataType, string value)
        {
            if (value == null)
            {
                return false;
            }

            switch (dataType)
            {
                case DataType.Int8: return sbyte.TryParse(value, out _);
                case DataType.UInt8: return byte.TryParse(value, out _);
                case DataType.Char: return char.TryParse(value, out _);
                case DataType.Int16: return short.TryParse(value, out _);
                case DataType.UInt16: return ushort.TryParse(value, out _);
                case DataType.Int32: return int.TryParse(value, out _);
                case DataType.UInt32: return uint.TryParse(value, out _);
                case DataType.Float:
                case DataType.IQ24: return float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out _);
                case DataType.Int64: return long.TryParse(value, out _);
                case DataType.UInt64: return ulong.TryParse(value, out _);
                case DataType.Double: return double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out _);
                case DataType.Ascii: return value.All(c => c <= 0x7F);
                case DataType.Boolean: return bool.TryParse(value, out _) || value == "0" || value == "1";
                case DataType.Unicode:
                case DataType.OctetString: return true;
                default: return false;
            }
        }
    }
}
