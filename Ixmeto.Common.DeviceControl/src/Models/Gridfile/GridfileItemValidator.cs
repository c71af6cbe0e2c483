/*
 * Validates and normalises user-entered grid item values against a data-type name. ParseValue
 * gives empty input a default, passes the value through GridfileItem.CutVerifiedValue, and then
 * dispatches on the type string to one private parser per type. Most parsers read the text in the
 * application culture, clamp it or replace invalid input with a default, fill an error message
 * that names that default, and write the result in the file I/O culture. The public
 * Parse...ToByte/Int and Format... helpers expose the same per-type rules to callers that need the
 * parsed number, or that need to turn a stored number back into text. The only shared state is the
 * two cultures and the message text.
 */
using System;
using System.Globalization;

using Ch.Ixmeto.Common.Extensions;

namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public static class GridfileItemValidator
    {
        /// <summary>
        /// Returns the normalised text for value under dataType, which must equal one of the
        /// DataType constants exactly; an unrecognised type yields an empty string. errorMessage
        /// stays empty when the value is accepted as it is, and otherwise names the default that
        /// was used.
        /// </summary>
        public static string ParseValue(string dataType, string value, out string errorMessage)
        {
            const string ValueSetToDefault = "Value set to default:";
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            errorMessage = string.Empty;

            string resultValue = string.Empty;

            // Empty or null input gets a default before parsing: "0" for every type except
            // VISIBLE_STRING, where null becomes an empty string and an empty string is kept
            // without a message.
            if (String.IsNullOrEmpty(value))
            {
                if (dataType != "VISIBLE_STRING")
                {
                    value = "0";
                    errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, value);
                }
                else if (value == null)
                {
                    value = string.Empty;
                    errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, "''");

                }
            }

            // Every typed parser works on the value returned by GridfileItem.CutVerifiedValue;
            // only the VISIBLE_STRING case below returns the value without it.
            string verifiedValue = GridfileItem.CutVerifiedValue(value);
            // The switch compares the type text ordinally, so "uint16" matches no case and leaves
            // resultValue empty.
            switch (dataType)
            {
                case DataType.Boolean:
                    resultValue = ParseBooleanValueToString(verifiedValue, out errorMessage);
                    break;

                case DataType.Iq24:
                    resultValue = ParseIq24ValueToString(verifiedValue, out errorMessage);
                    break;

                case DataType.Float:
                    resultValue = ParseFloatValue(verifiedValue, out errorMessage);
                    break;

                case DataType.Uint16:
                    resultValue = ParseUint16Value(verifiedValue, out errorMessage);
                    break;

                case DataType.Sint16:
                    resultValue = ParseSint16Value(verifiedValue, out errorMessage);
                    break;

                case DataType.Uint32:
                    resultValue = ParseUint32Value(verifiedValue, out errorMessage);
                    break;

                case DataType.Sint32:
                    resultValue = ParseSint32Value(verifiedValue, out errorMessage);
                    break;

                case DataType.Ascii:
                    resultValue = ParseAsciiValueToString(verifiedValue, out errorMessage);
                    break;

                case DataType.Byte:
                case DataType.Uint8:
                    resultValue = ParseByteValueToString(verifiedValue, out errorMessage);
                    break;

                case DataType.Bin:
                    resultValue = ParseBinValueToString(verifiedValue, out errorMessage);
                    break;

                case DataType.Bit0:
                case DataType.Bit1:
                case DataType.Bit2:
                case DataType.Bit3:
                case DataType.Bit4:
                case DataType.Bit5:
                case DataType.Bit6:
                case DataType.Bit7:
                case DataType.Bit8:
                case DataType.Bit9:
                case DataType.Bit10:
                case DataType.Bit11:
                case DataType.Bit12:
                case DataType.Bit13:
                case DataType.Bit14:
                case DataType.Bit15:
                    resultValue = ParseBitValueToString(verifiedValue, out errorMessage);
                    break;

                case DataType.Hex:
                    resultValue = ParseHexValueToString(verifiedValue, out errorMessage);
                    break;

                // Returns the value as entered, not the cut one, and sets no message unless the
                // input was null.
                case DataType.VisibleString:
                    resultValue = value;
                    break;
            }
            return resultValue;
        }

        private static string ParseIq24ValueToString(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            double result = value.ToDouble(Double.NaN);
            if (!Double.IsNaN(result))
            {
                // Both bounds are checked in turn; each one replaces the value and rewrites the
                // message, while an in-range value leaves the message empty.
                if (result > 127.99999994)
                {
                    result = 127.99999994;
                    errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
                }
                if (result < -128d)
                {
                    result = -128d;
                    errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
                }
            }
            else
            {
                result = 0d;
                errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
            }
            // Written with FileIoCulture, so the decimal separator follows the file culture rather
            // than the application culture the input may have used.
            string valueString = result.ToString(FileIoCulture);
            return valueString;
        }

        /// <summary>
        /// Applies the same clamp as ParseIq24ValueToString but builds no message: out-of-range
        /// numbers are clamped and still return true, and only unparseable text returns false, with
        /// iq24Value left as NaN.
        /// </summary>
        public static bool ParseIq24Value(string value, out double iq24Value)
        {
            bool result = true;
            iq24Value = value.ToDouble(Double.NaN);
            if (!Double.IsNaN(iq24Value))
            {
                if (iq24Value > 127.99999994)
                {
                    iq24Value = 127.99999994;
                }
                if (iq24Value < -128d)
                {
                    iq24Value = -128d;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Decimal text is read in the application culture with NumberStyles.Any, so that culture's
        /// group separators, a sign or an exponent are accepted; text with a hex prefix goes
        /// through HexToUInt64 instead.
        /// </summary>
        private static string ParseFloatValue(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string strErrorNotValidForType = string.Format("Entered value ({0}) not valid for this type.", value);
            float result;
            if (value.HasHexNumberPrefix())
            {
                bool errorOccurred;
                // Convert.ToSingle gives the float with the same numeric value as the hex integer,
                // not the float with that bit pattern; on a hex error the message reports whatever
                // result now holds.
                result = Convert.ToSingle(value.HexToUInt64(0ul, out errorOccurred));
                if (errorOccurred)
                {
                    errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
                }
            }
            else if (!Single.TryParse(value, NumberStyles.Any, UsedCultureInfo, out result))
            {
                result = 0f;
                errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
            }

            // Returned in FileIoCulture; a float keeps only about seven significant digits, so
            // long decimal inputs come back rounded.
            return result.ToString(FileIoCulture);
        }

        /// <summary>
        /// Accepts text with a hex prefix through HexToUInt16, or decimal text in the application
        /// culture; a decimal outside 0..65535, such as "70000" or "-1", fails TryParse and yields
        /// "0" with a message.
        /// </summary>
        private static string ParseUint16Value(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            UInt16 result;
            if (value.HasHexNumberPrefix())
            {
                bool errorOccurred;
                result = value.HexToUInt16((ushort)0, out errorOccurred);
                if (errorOccurred)
                {
                    errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
                }
            }
            else if (!UInt16.TryParse(value, NumberStyles.Any, UsedCultureInfo, out result))
            {
                result = 0;
                errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
            }

            return result.ToString(FileIoCulture);
        }

        /// <summary>
        /// Unlike the unsigned parsers there is no hex branch, so text with a hex prefix fails
        /// TryParse and becomes "0"; the accepted range is -32768..32767.
        /// </summary>
        private static string ParseSint16Value(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            Int16 result;
            if (!Int16.TryParse(value, NumberStyles.Any, UsedCultureInfo, out result))
            {
                result = 0;
                errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
            }

            return result.ToString(FileIoCulture);
        }

        /// <summary>
        /// Same scheme as ParseUint16Value, with the range 0..4294967295 and HexToUInt32 for text
        /// with a hex prefix.
        /// </summary>
        private static string ParseUint32Value(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            UInt32 result;
            if (value.HasHexNumberPrefix())
            {
                bool errorOccurred;
                result = value.HexToUInt32(0u, out errorOccurred);
                if (errorOccurred)
                {
                    errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
                }
            }
            else if (!UInt32.TryParse(value, NumberStyles.Any, UsedCultureInfo, out result))
            {
                result = 0;
                errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
            }

            return result.ToString(FileIoCulture);
        }

        /// <summary>
        /// Signed 32-bit counterpart of ParseSint16Value: decimal only, and anything that is not
        /// numeric or lies outside -2147483648..2147483647 becomes "0".
        /// </summary>
        private static string ParseSint32Value(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            Int32 result;
            if (!Int32.TryParse(value, NumberStyles.Any, UsedCultureInfo, out result))
            {
                result = 0;
                errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
            }

            return result.ToString(FileIoCulture);
        }

        /// <summary>
        /// Turns an entry into a one-character string. The exact text "0" gives the four characters
        /// backslash-000. A backslash followed by a decimal code gives that code's character, e.g.
        /// "\65" gives "A". A single character after trimming is returned as itself by way of its
        /// code. Any other text longer than one character gives backslash-000 with a message.
        /// </summary>
        public static string ParseAsciiValueToString(string value, out string errorMessage)
        {
            string resultString = string.Empty;
            errorMessage = String.Empty;

            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            bool isValidInput = true;
            if (value == "0")
            {
                resultString = "\\000";
            }
            else
            {
                string tmp = value.Trim();
                // The backslash test uses the untrimmed value while the digits come from the
                // trimmed text, so the backslash must be the very first character.
                if (value.IndexOf("\\", StringComparison.Ordinal) == 0)
                {
                    tmp = tmp.Substring(1, tmp.Length - 1);
                }
                else if (tmp.Length != 1)
                {
                    errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, 0);
                    resultString = "\\000";
                    isValidInput = false;
                }
                else
                {
                    // A single character is turned into its code as text, so that the byte parse
                    // below handles both accepted forms the same way.
                    tmp = ParseAsciiValueToByte(tmp).ToString(UsedCultureInfo);
                }

                if (isValidInput)
                {
                    byte result;
                    // A code above 255, or non-numeric text after the backslash, fails
                    // Byte.TryParse and gives backslash-000 with a default message.
                    if (!Byte.TryParse(tmp, NumberStyles.Any, UsedCultureInfo, out result))
                    {
                        errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, 0);
                        resultString = "\\000";
                    }
                    else if (result <= 255)
                    {
                        // Encoding.ASCII decodes the byte to one character; codes above 127 come
                        // out as '?'.
                        resultString = System.Text.Encoding.ASCII.GetString(new[] { result });
                    }
                    else
                    {
                        result = 0;
                        errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, result);
                        resultString = "\000";
                    }
                }
            }
            return resultString;
        }

        /// <summary>
        /// Clamps the code to 255 and formats it as a backslash plus digits, so it goes through the
        /// same path as a user entry; e.g. 65 gives "A", and 300 is treated as 255.
        /// </summary>
        public static string FormatToAsciiValue(UInt16 value)
        {
            if (value > 255)
            {
                value = 255;
            }
            string errorMessage;
            return ParseAsciiValueToString(String.Format("\\{0}", value), out errorMessage);
        }

        /// <summary>
        /// Returns the code of the first character cast to byte; the string must not be empty, and
        /// ParseAsciiValueToString only ever passes exactly one character.
        /// </summary>
        public static byte ParseAsciiValueToByte(string oneCharacter)
        {
            return (byte)(oneCharacter.ToCharArray()[0]);
        }

        /// <summary>
        /// Leaves the accepted spellings to the BooleanToByte extension; on failure it returns "0"
        /// with a message, otherwise the byte that the extension produced, as decimal text.
        /// </summary>
        private static string ParseBooleanValueToString(string value, out string errorMessage)
        {
            byte bValue;
            errorMessage = String.Empty;
            string result;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            if (!ParseBooleanValueToByte(value, out bValue))
            {
                errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, 0);
                result = "0";
            }
            else
            {
                result = string.Format("{0}", bValue);
            }
            return result;
        }

        public static bool ParseBooleanValueToByte(string value, out byte bValue)
        {
            return value.BooleanToByte(out bValue);
        }

        /// <summary>
        /// Maps any nonzero value to "1", so 0 gives "0" while both 1 and 7 give "1".
        /// </summary>
        public static string FormatBooleanValue(UInt16 value)
        {
            if (value == 0)
            {
                return "0";
            }
            return "1";
        }

        /// <summary>
        /// Decimal text for 0..255 in the application culture comes back in plain numeric form,
        /// e.g. "007" gives "7"; anything else gives "0" with a message.
        /// </summary>
        private static string ParseByteValueToString(string value, out string errorMessage)
        {
            byte bValue;
            errorMessage = String.Empty;
            string result;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            if (!ParseByteValueToByte(value, out bValue))
            {
                errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, 0);
                result = "0";
            }
            else
            {
                result = string.Format("{0}", bValue);
            }
            return result;
        }

        /// <summary>
        /// Reports whether the text parses as a byte in the application culture with
        /// NumberStyles.Any, so "256" and "-1" return false.
        /// </summary>
        public static bool ParseByteValueToByte(string value, out byte bValue)
        {
            var result = false;
            if (!Byte.TryParse(value, NumberStyles.Any, UsedCultureInfo, out bValue))
            {
                result = false;
            }
            else if (bValue <= 255)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Clamps to 255 before formatting, e.g. 300 gives "255".
        /// </summary>
        public static string FormatByteValue(UInt16 value)
        {
            if (value > 255)
            {
                value = 255;
            }
            return string.Format("{0}", value);
        }

        /// <summary>
        /// Parses a binary string and writes it back in one canonical form with a "b" prefix, e.g.
        /// "101" and "b101" both give "b000000000000101"; on failure it returns the zero pattern
        /// with a message.
        /// </summary>
        public static string ParseBinValueToString(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string result;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            UInt16 intValue16;

            if (ParseBinValueToInt16(value, out intValue16))
            {
                result = FormatBinValue(intValue16);
            }
            else
            {
                // The same text that FormatBinValue(0) produces.
                result = "b000000000000000";
                errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, (short)0);
            }
            return result;
        }

        public static string FormatBinValue(UInt16 intValue16)
        {
            // Pads to 15 digits, so values below 0x8000 get exactly 15 digits, while values with
            // the top bit set come out with 16, e.g. 0x8000 gives "b1000000000000000".
            string resultIntString = Convert.ToString(intValue16, 2).PadLeft(15, '0');
            return string.Format("b{0}", resultIntString);
        }

        /// <summary>
        /// Trims the text, drops one leading lowercase "b" and converts the rest as base 2; an
        /// uppercase "B" is not removed and so fails. Any exception ends in false with intValue16
        /// at 0: null or empty text, digits other than 0 and 1, or more than 16 digits.
        /// </summary>
        public static bool ParseBinValueToInt16(string value, out UInt16 intValue16)
        {
            intValue16 = 0;
            bool result;
            try
            {
                string upperValue = value.Trim();
                if (upperValue.Substring(0, 1) == "b")
                {
                    upperValue = upperValue.Substring(1, upperValue.Length - 1);
                }

                intValue16 = Convert.ToUInt16(upperValue, 2);
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// When parsing fails, the result is "0", the default that the message reports.
        /// </summary>
        public static string ParseBitValueToString(string value, out string errorMessage)
        {
            string result = string.Empty;
            errorMessage = String.Empty;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            byte byteValue;
            if (!ParseBitValueToByte(value, out byteValue))
            {
                byteValue = 0;
                errorMessage = string.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, byteValue);
                result = string.Format("{0}", byteValue);
            }
            else
            {
                result = string.Format("{0}", byteValue);
            }
            return result;
        }

        /// <summary>
        /// Accepts only the values 0 and 1; a parsed value such as 2 is reset to 0 and the method
        /// returns false.
        /// </summary>
        public static bool ParseBitValueToByte(string value, out byte byteValue)
        {
            bool result;
            if (!byte.TryParse(value, NumberStyles.Any, UsedCultureInfo, out byteValue))
            {
                result = false;
                byteValue = 0;
            }

            if (byteValue == 0 || byteValue == 1)
            {
                result = true;
            }
            else
            {
                byteValue = 0;
                result = false;
            }

            return result;
        }

        private static string ParseHexValueToString(string value, out string errorMessage)
        {
            errorMessage = String.Empty;
            string strErrorNotValidForType = String.Format("Entered value ({0}) not valid for this type.", value);
            int value32;
            if (!ParseHexValueToInt32(value, out value32))
            {
                value32 = 0;
                errorMessage = String.Format("{0} {1} {2}", strErrorNotValidForType, ValueSetToDefault, (short)0);
            }

            // Formats as "0x" plus at least four uppercase hex digits, e.g. 255 gives "0x00FF" and
            // 0x12345 gives "0x12345".
            return $"0x{value32.ToString("X4")}";
        }

        /// <summary>
        /// Returns true when HexToInt32 reports no error.
        /// </summary>
        private static bool ParseHexValueToInt32(string value, out Int32 value32)
        {
            bool errorOccurred;
            value32 = value.HexToInt32(0, out errorOccurred);
            return (errorOccurred == false);
        }

        /// <summary>
        /// 16-bit variant with the same contract, using HexToInt16.
        /// </summary>
        public static bool ParseHexValueToInt16(string value, out Int16 value16)
        {
            bool errorOccurred;
            value16 = value.HexToInt16((short)0, out errorOccurred);
            return (errorOccurred == false);
        }

        #region data types
        /// <summary>
        /// Type names as they arrive in dataType; the switch in ParseValue compares against these
        /// exact strings, and BIT0 to BIT15 all share one parser that accepts only 0 or 1.
        /// </summary>
        private struct DataType
        {
            public const string Bit0 = "BIT0";
            public const string Bit1 = "BIT1";
            public const string Bit2 = "BIT2";
            public const string Bit3 = "BIT3";
            public const string Bit4 = "BIT4";
            public const string Bit5 = "BIT5";
            public const string Bit6 = "BIT6";
            public const string Bit7 = "BIT7";
            public const string Bit8 = "BIT8";
            public const string Bit9 = "BIT9";
            public const string Bit10 = "BIT10";
            public const string Bit11 = "BIT11";
            public const string Bit12 = "BIT12";
            public const string Bit13 = "BIT13";
            public const string Bit14 = "BIT14";
            public const string Bit15 = "BIT15";
            public const string Boolean = "BOOLEAN";
            public const string Bin = "BIN";
            public const string Float = "FLOAT";
            public const string Uint16 = "UINT16";
            public const string Sint16 = "SINT16";
            public const string Uint32 = "UINT32";
            public const string Sint32 = "SINT32";       
            public const string Ascii = "ASCII";
            public const string Byte = "BYTE";
            public const string Uint8 = "UINT8";
            public const string Iq24 = "IQ24";
            public const string Hex = "HEX";
            public const string VisibleString = "VISIBLE_STRING";
        }
        #endregion

        /// <summary>
        /// Used in every parser message, which reads "Entered value (x) not valid for this type.
        /// Value set to default: d".
        /// </summary>
        private const string ValueSetToDefault = "Value set to default:";
        /// <summary>
        /// Input is parsed in the application culture but results are written in the file I/O
        /// culture; both references are read once, when the class is first used.
        /// </summary>
        private static readonly CultureInfo UsedCultureInfo = Ch.Ixmeto.Common.LocalizationSettingsBase.AppCultureInfo;
        private static readonly CultureInfo FileIoCulture = Ch.Ixmeto.Common.LocalizationSettingsBase.FileIOCultureInfo;
    }
}
