using System;
using System.Collections.Generic;
using System.Linq;


namespace Ch.Ixmeto.Common.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// Static readonly, so it keeps the object AppCultureInfo returned when this class was
        /// first initialized; if that property later returns a different culture, the overloads
        /// that rely on this field will not see it.
        /// </summary>
        private static readonly System.Globalization.CultureInfo UsedCultureInfo = LocalizationSettingsBase.AppCultureInfo;

        /// <summary>
        /// Only null is replaced by the default; an empty string is returned as it is, so
        /// "".Parse("x") gives "" while ((string)null).Parse("x") gives "x".
        /// </summary>
        public static string Parse(this string valueSource, string defaultValue = "")
        {
            string result = defaultValue;
            if (valueSource != null)
            {
                result = valueSource;
            }
            return result;
        }

        /// <summary>
        /// Null or empty gives 0 with an empty message. Convert.ToInt32 takes base 2, 8, 10 or 16
        /// and reads base-16 input as a bit pattern, so "FFFFFFFF" with base 16 gives -1. An
        /// unsupported base or bad digits lands in the catch, which returns 0 and fills
        /// errorMessage.
        /// </summary>
        public static Int32 ToInt32FromBase(this string valueSource, int fromBase, out string errorMessage)
        {
            int result = 0;
            errorMessage = string.Empty;
            if (!string.IsNullOrEmpty(valueSource))
            {
                try
                {
                    result = Convert.ToInt32(valueSource, fromBase);
                }
                catch (Exception ex)
                {
                    errorMessage = string.Format("Value: {0} convertion to Int32 error. {1}", valueSource, ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// NumberStyles.HexNumber accepts digits and surrounding whitespace but no "0x" prefix, so
        /// "1A" gives 26 while "0x1A" and null both end in the catch and return fallBack.
        /// </summary>
        public static uint HexNumberToUInt32(this string hex, uint fallBack = 0)
        {
            try
            {
                return UInt32.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                return fallBack;
            }
        }

        /// <summary>
        /// Works like ToInt32FromBase but yields an unsigned value, so "ffffffff" with base 16
        /// gives 4294967295. Null or empty returns 0 without a message.
        /// </summary>
        public static uint ParseToUInt32FromBase(this string valueSource, int fromBase, out string errorMessage)
        {
            uint result = 0;
            errorMessage = string.Empty;
            if (!string.IsNullOrEmpty(valueSource))
            {
                try
                {
                    result = Convert.ToUInt32(valueSource, fromBase);
                }
                catch (Exception ex)
                {
                    errorMessage = string.Format("Value: {0} convertion to Int32 error. {1}", valueSource, ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Integer parsing is tried first, so any nonzero number counts as true ("2" and "-1" give
        /// true, "0" gives false). Only after that are "true" and "false" accepted, in any letter
        /// case. Everything else, including null, returns defaultValue.
        /// </summary>
        public static Boolean ToBool(this string inputString, bool defaultValue = false)
        {
            bool result = defaultValue;
            int valueInt;
            bool valueBool;
            if (int.TryParse(inputString, out valueInt))
            {
                result = (valueInt != 0);
            }
            else if (bool.TryParse(inputString, out valueBool))
            {
                result = valueBool;
            }

            return result;
        }

        /// <summary>
        /// The return value is false only for null. Non-null input always yields true, with
        /// byteResult 1 for "true", 0 for "false" or exactly "0", and 1 for any other text.
        /// </summary>
        public static bool BooleanToByte(this string inputString, out byte byteResult)
        {
            byteResult = 0;
            if (inputString == null)
            {
                return false;
            }
            else
            {
                bool result;
                if (bool.TryParse(inputString, out result))
                {
                    if (result == true)
                    {
                        byteResult = 1;
                    }
                    else
                    {
                        byteResult = 0;
                    }
                    return true;
                }
                else
                {
                    if (inputString == "0")
                    {
                        byteResult = 0;
                        return true;
                    }
                    else
                    {
                        byteResult = 1; // Everything shall be seen as 1 eg. "1""12.3" etc.. but not "0".
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Parses with UsedCultureInfo; see the culture overload for how failure is handled.
        /// </summary>
        public static DateTime ToDateTime(this string valueSource, DateTime defaultValue = default(DateTime))
        {
            return valueSource.ToDateTime(UsedCultureInfo, defaultValue);
        }

        public static DateTime ToDateTime(this string valueSource, System.Globalization.CultureInfo culture, DateTime defaultValue = default(DateTime))
        {
            DateTime result = defaultValue;
            if (!string.IsNullOrEmpty(valueSource))
            {
                // TryParse writes DateTime.MinValue into result when it fails, so the reset is
                // needed to hand back the caller's default instead.
                if (!DateTime.TryParse(valueSource, culture, System.Globalization.DateTimeStyles.None, out result))
                {
                    result = defaultValue;
                }
            }
            return result;
        }

        /// <summary>
        /// Parses with UsedCultureInfo; all the work is in the culture overload below.
        /// </summary>
        public static float ToFloat(this string inputString, float defaultValue = 0)
        {
            return inputString.ToFloat(UsedCultureInfo, defaultValue);
        }

        public static Single ToFloat(this string inputString, System.Globalization.CultureInfo culture, float defaultValue = 0)
        {
            float result = defaultValue;
            if (!string.IsNullOrEmpty(inputString))
            {
                float valueFloat;
                // Only text that starts with lower-case "0x" takes this branch. It is parsed as an
                // unsigned 64-bit hex value and cast to float, so "0x10" gives 16. On failure the
                // default is cast to ulong on its way in, which drops its fraction: a default of
                // 2.5 comes back as 2.
                if (inputString.HasHexNumberPrefix())
                {
                    try
                    {
                        bool fallBackUsed;
                        return (float)inputString.HexToUInt64((ulong)defaultValue, out fallBackUsed);
                    }
                    catch
                    {
                        return defaultValue;
                    }
                }
                else
                {
                    // After this rewrite the text uses a dot as its only decimal mark. The value
                    // matches that reading only if culture also treats a dot as the decimal mark;
                    // under a culture with a dot as group separator, NumberStyles.Any would read
                    // "123.45" as 12345.
                    if (inputString.Contains(","))
                    {
                        if (inputString.Contains("."))
                        {
                            // Case like this  1,000.00;  5,40000.1234 etc.. remove middle comma coz could also be interpreted as Vector value from DBC-files.
                            inputString = inputString.Replace(",", "");
                        }
                        else
                        {
                            // Case like this 123,45 or "1,0" " --> we consider as decimal-delimiter.
                            inputString = inputString.Replace(",", ".");
                        }
                    }

                    // NumberStyles.Any also admits whitespace, a currency symbol, parentheses for
                    // negatives and an exponent, so "1e3" gives 1000. A failed parse leaves result
                    // at defaultValue.
                    if (Single.TryParse(inputString, System.Globalization.NumberStyles.Any, culture, out valueFloat))
                    {
                        result = valueFloat;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Parses with UsedCultureInfo; all the work is in the culture overload below.
        /// </summary>
        public static double ToDouble(this string inputString, double defaultValue = 0)
        {
            return inputString.ToDouble(UsedCultureInfo, defaultValue);
        }

        public static Double ToDouble(this string inputString, System.Globalization.CultureInfo culture, double defaultValue = 0)
        {
            double result = defaultValue;
            if (!string.IsNullOrEmpty(inputString))
            {
                Double valueDouble;
                // Same hex rule as ToFloat. The unsigned 64-bit result converts to double
                // implicitly, so values above 2^53 lose their low digits.
                if (inputString.HasHexNumberPrefix())
                {
                    try
                    {
                        bool fallBackUsed;
                        return inputString.HexToUInt64((ulong)defaultValue, out fallBackUsed);
                    }
                    catch
                    {
                        return defaultValue;
                    }
                }
                else
                {
                    if (inputString.Contains(","))
                    {
                        if (inputString.Contains("."))
                        {
                            inputString = inputString.Replace(",", ""); // Case like this  1,000.00;  5,40000.1234 etc.. remove middle comma coz could also be interpreted as Vector value from DBC-files.
                        }
                        else
                        {
                            inputString = inputString.Replace(",", "."); // Case like this 123,45 or "1,0" " --> we consider as decimal-delimiter.
                        }
                    }

                    // Same permissive NumberStyles.Any parse as ToFloat; on failure result stays
                    // at defaultValue.
                    if (Double.TryParse(inputString, System.Globalization.NumberStyles.Any, culture, out valueDouble))
                    {
                        result = valueDouble;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the overloads above, this one does no comma rewriting and no hex handling. A null
        /// formatProvider means InvariantCulture, and null or empty text returns valueFallback.
        /// </summary>
        public static Double ToDouble(
            this string sourceValue, double valueFallback, System.IFormatProvider formatProvider)
        {
            try
            {
                if (!string.IsNullOrEmpty(sourceValue))
                {
                    Double result;
                    if (formatProvider != null)
                    {
                        if (!Double.TryParse(sourceValue, System.Globalization.NumberStyles.Any, formatProvider, out result))
                        {
                            return valueFallback;
                        }
                    }
                    else
                    {
                        if (Double.TryParse(sourceValue, System.Globalization.NumberStyles.Any,
                                                System.Globalization.CultureInfo.InvariantCulture, out result))
                        {
                            return result;
                        }
                        else
                        {
                            return valueFallback;
                        }
                    }
                    // Reached only when a formatProvider was given and the parse succeeded.
                    return result;
                }
                return valueFallback;
            }
            catch
            {
                return valueFallback;
            }
        }

        /// <summary>
        /// GetHexStringWithoutOxPrefix strips a leading lower-case "0x" only, so "0x1F" gives 31
        /// while "0X1F" keeps its prefix, fails the parse and returns fallBack. More than 16
        /// significant hex digits overflows and also returns fallBack.
        /// </summary>
        public static ulong HexToUInt64(this string stringWithHexaContent, ulong fallBack = 0)
        {
            try
            {
                if (string.IsNullOrEmpty(stringWithHexaContent))
                {
                    return fallBack;
                }

                stringWithHexaContent = stringWithHexaContent.GetHexStringWithoutOxPrefix();
                return UInt64.Parse(stringWithHexaContent, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                return fallBack;
            }
        }

        /// <summary>
        /// Same parse as the overload above, but fallBackUsed tells the caller whether the result
        /// came from the text. It is set on empty input and on any parse failure, so a fallback
        /// that happens to equal a real value can still be told apart.
        /// </summary>
        public static ulong HexToUInt64(this string stringWithHexaContent, ulong fallBack, out bool fallBackUsed)
        {
            fallBackUsed = false;
            try
            {
                if (string.IsNullOrEmpty(stringWithHexaContent))
                {
                    fallBackUsed = true;
                    return fallBack;
                }

                stringWithHexaContent = stringWithHexaContent.GetHexStringWithoutOxPrefix();

                return UInt64.Parse(stringWithHexaContent, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                fallBackUsed = true;
                return fallBack;
            }
        }

        /// <summary>
        /// HexNumber reads the digits as a 32-bit pattern, so "FFFFFFFF" gives -1 and "80000000"
        /// gives int.MinValue. More than eight significant digits overflows, which sets
        /// fallBackUsed.
        /// </summary>
        public static int HexToInt32(this string stringWithHexaContent, int fallBack, out bool fallBackUsed)
        {
            fallBackUsed = false;

            try
            {
                if (string.IsNullOrEmpty(stringWithHexaContent))
                {
                    fallBackUsed = true;
                    return fallBack;
                }

                stringWithHexaContent = stringWithHexaContent.GetHexStringWithoutOxPrefix();
                return Int32.Parse(stringWithHexaContent, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                fallBackUsed = true;
                return fallBack;
            }
        }

        /// <summary>
        /// The 16-bit version of the rule above: "FFFF" gives -1, "8000" gives -32768, and more
        /// than four significant digits returns fallBack.
        /// </summary>
        public static short HexToInt16(this string stringWithHexaContent, short fallBack, out bool fallBackUsed)
        {
            fallBackUsed = false;

            try
            {
                if (string.IsNullOrEmpty(stringWithHexaContent))
                {
                    fallBackUsed = true;
                    return fallBack;
                }

                stringWithHexaContent = stringWithHexaContent.GetHexStringWithoutOxPrefix();
                return Int16.Parse(stringWithHexaContent, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                fallBackUsed = true;
                return fallBack;
            }
        }

        /// <summary>
        /// Unlike the flag overload, this one accepts an upper-case "0X" prefix as well. Null input
        /// throws inside the try on Contains, so it also returns fallBack.
        /// </summary>
        public static int HexToInt32(this string hex, int fallBack = 0)
        {
            try
            {
                string hexValue = hex;
                if (hex.Contains("0x") || hex.Contains("0X"))
                {
                    hexValue = hex.Substring(2, hex.Length - 2);
                }
                return int.Parse(hexValue, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                return fallBack;
            }
        }

        /// <summary>
        /// Unsigned 32-bit version of the flag-returning hex parsers: "FFFFFFFF" gives 4294967295,
        /// and more than eight significant digits sets fallBackUsed.
        /// </summary>
        public static uint HexToUInt32(this string stringWithHexaContent, uint fallBack, out bool fallBackUsed)
        {
            fallBackUsed = false;

            try
            {
                if (string.IsNullOrEmpty(stringWithHexaContent))
                {
                    fallBackUsed = true;
                    return fallBack;
                }

                stringWithHexaContent = stringWithHexaContent.GetHexStringWithoutOxPrefix();

                return UInt32.Parse(stringWithHexaContent, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                fallBackUsed = true;
                return fallBack;
            }
        }

        public static ushort HexToUInt16(this string stringWithHexaContent, ushort fallBack, out bool fallBackUsed)
        {
            fallBackUsed = false;

            try
            {
                if (string.IsNullOrEmpty(stringWithHexaContent))
                {
                    fallBackUsed = true;
                    return fallBack;
                }

                stringWithHexaContent = stringWithHexaContent.GetHexStringWithoutOxPrefix();

                // A bare "0x" is stripped down to an empty string, and this check turns that into
                // the fallback without raising an exception.
                if (!string.IsNullOrEmpty(stringWithHexaContent))
                {
                    return UInt16.Parse(stringWithHexaContent, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    fallBackUsed = true;
                    return fallBack;
                }

            }
            catch
            {
                fallBackUsed = true;
                return fallBack;
            }
        }

        /// <summary>
        /// Null or empty yields "0", and "0x1F" yields "1F". Text with no "0x" at all is returned
        /// unchanged, so "1F" stays "1F". The ordinal comparison keeps the prefix check
        /// case-sensitive, so "0X" is left in place.
        /// </summary>
        public static string GetHexStringWithoutOxPrefix(this string stringWithHexaContent)
        {
            string stringOut = "0";

            if (!string.IsNullOrEmpty(stringWithHexaContent))
            {
                if (stringWithHexaContent.Contains("0x"))
                {
                    if (stringWithHexaContent.IndexOf("0x", StringComparison.Ordinal) == 0)
                    {
                        stringOut = stringWithHexaContent.Remove(0, 2);
                    }
                }
                else
                {
                    stringOut = stringWithHexaContent;
                }
            }

            return stringOut;
        }

        /// <summary>
        /// True only when the text starts with lower-case "0x". " 0x10" with a leading space and
        /// "0X10" both give false, which sends them down the decimal path of the callers.
        /// </summary>
        public static Boolean HasHexNumberPrefix(this string stringWithHexaContent)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(stringWithHexaContent))
            {
                if (stringWithHexaContent.Contains("0x"))
                {
                    if (stringWithHexaContent.IndexOf("0x", StringComparison.Ordinal) == 0)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The separator present picks the culture. Text containing a dot is parsed as US format,
        /// so "1,000.5" gives 1000.5. Text with only a comma uses a culture whose decimal mark is a
        /// comma, so "1,5" gives 1.5. Anything else is parsed as US format. inputString must not be
        /// null, since Contains is called before any check.
        /// </summary>
        public static float ToFloatTryCommaAndDot(this string inputString, float defaultValue = 0)
        {
            // An IFormatProvider for US floating-point number formatting.
            var provider1 = new System.Globalization.CultureInfo("en-US");
            var provider2 = new System.Globalization.CultureInfo("de-AT");
            float result = defaultValue;

            float valueFloat;
            if (inputString.Contains("."))
            {
                if (Single.TryParse(inputString, System.Globalization.NumberStyles.Any, provider1, out valueFloat))
                {
                    result = valueFloat;
                }
            }
            else if (inputString.Contains(","))
            {
                if (Single.TryParse(inputString, System.Globalization.NumberStyles.Any, provider2, out valueFloat))
                {
                    result = valueFloat;
                }
            }
            else if (Single.TryParse(inputString, System.Globalization.NumberStyles.Any, provider1, out valueFloat))
            {
                result = valueFloat;
            }
            return result;
        }

        /// <summary>
        /// The text goes through ToFloat, so it gets UsedCultureInfo, the comma rewriting and hex
        /// handling, and is then written out in the file culture. Unparsable input becomes 0 and is
        /// written as "0".
        /// </summary>
        public static string FloatStringToFileIoCultureFloatString(this string inputString)
        {
            var value = inputString.ToFloat();
            return value.ToString(LocalizationSettingsBase.FileIOCultureInfo);
        }

        /// <summary>
        /// Both helpers format with FileIOCultureInfo rather than the current thread culture, so
        /// the output does not change with the user's regional settings.
        /// </summary>
        public static string FloatToString(this float number)
        {
            return number.ToString(LocalizationSettingsBase.FileIOCultureInfo);
        }

        public static string Int32ToString(this int number)
        {
            return number.ToString(LocalizationSettingsBase.FileIOCultureInfo);
        }

        public static int ToInt32(this string inputString, int defaultValue = 0)
        {
            int result = defaultValue;
            int valueInt;
            // NumberStyles.Any lets an integer carry group separators and a decimal part made only
            // of zeros. With a dot as decimal mark, "12.0" gives 12, but "12.5" fails and returns
            // defaultValue.
            if (Int32.TryParse(inputString, System.Globalization.NumberStyles.Any, UsedCultureInfo, out valueInt))
            {
                result = valueInt;
            }
            return result;
        }

        public static int ToInt32(
            this string sourceValue, int valueFallback, System.IFormatProvider formatProvider)
        {
            try
            {
                if (!string.IsNullOrEmpty(sourceValue))
                {
                    int result;
                    if (formatProvider != null)
                    {
                        if (!Int32.TryParse(sourceValue, System.Globalization.NumberStyles.Any, formatProvider, out result))
                        {
                            return valueFallback;
                        }
                    }
                    else
                    {
                        if (Int32.TryParse(sourceValue, System.Globalization.NumberStyles.Any,
                                                System.Globalization.CultureInfo.InvariantCulture, out result))
                        {
                            return result;
                        }
                        else
                        {
                            return valueFallback;
                        }
                    }
                    return result;
                }
                return valueFallback;
            }
            catch
            {
                return valueFallback;
            }
        }

        public static UInt32 ToUInt32(this string inputString, UInt32 defaultValue = 0)
        {
            uint result = defaultValue;
            // Text with a "0x" prefix is parsed as hex, so "0x10" gives 16. Otherwise, text with a
            // minus sign such as "-1" fails the unsigned parse and returns defaultValue. Null
            // fails both checks and also returns defaultValue.
            if (inputString.HasHexNumberPrefix())
            {
                bool fallBackUsed;
                result = inputString.HexToUInt32(defaultValue, out fallBackUsed);
            }
            else
            {
                uint valueUint;
                if (UInt32.TryParse(inputString, System.Globalization.NumberStyles.Any, UsedCultureInfo, out valueUint))
                {
                    result = valueUint;
                }
            }

            return result;
        }

        public static uint ToUInt32(this string valueSource, System.Globalization.CultureInfo culture, uint defaultValue = 0)
        {
            uint result = defaultValue;
            if (!string.IsNullOrEmpty(valueSource))
            {
                // Text with a minus sign is parsed as int and cast to uint, so the bit pattern is
                // kept: "-1" gives 4294967295. NumberStyles.Integer admits only whitespace and a
                // sign, so "1,000" returns defaultValue.
                if (valueSource.Contains("-"))
                {
                    int tmpValue;
                    if (!int.TryParse(valueSource, System.Globalization.NumberStyles.Integer, culture, out tmpValue))
                    {
                        result = defaultValue;
                    }
                    else
                    {
                        result = (uint)tmpValue;
                    }

                    return result;
                }
                // A failed TryParse sets result to 0, so the reset is needed to return the
                // caller's default.
                if (!uint.TryParse(valueSource, System.Globalization.NumberStyles.Integer, culture, out result))
                {
                    result = defaultValue;
                }
            }
            return result;
        }

        /// <summary>
        /// Same fallback rules as the other provider overloads, using NumberStyles.Any, so a
        /// negative value fails the unsigned parse and returns valueFallback.
        /// </summary>
        public static uint ToUInt32(
            this string sourceValue, uint valueFallback, System.IFormatProvider formatProvider)
        {
            try
            {
                if (!string.IsNullOrEmpty(sourceValue))
                {
                    UInt32 result;
                    if (formatProvider != null)
                    {
                        if (!UInt32.TryParse(sourceValue, System.Globalization.NumberStyles.Any, formatProvider, out result))
                        {
                            return valueFallback;
                        }
                    }
                    else
                    {
                        if (UInt32.TryParse(sourceValue, System.Globalization.NumberStyles.Any,
                                                System.Globalization.CultureInfo.InvariantCulture, out result))
                        {
                            return result;
                        }
                        else
                        {
                            return valueFallback;
                        }
                    }
                    return result;
                }
                return valueFallback;
            }
            catch
            {
                return valueFallback;
            }
        }

        public static Int16 ToInt16(this string inputString, Int16 defaultValue = 0)
        {
            short result = defaultValue;
            short valueInt;
            // Values outside -32768 to 32767 fail the parse and return defaultValue.
            if (Int16.TryParse(inputString, System.Globalization.NumberStyles.Any, UsedCultureInfo, out valueInt))
            {
                result = valueInt;
            }
            return result;
        }

        public static UInt16 ToUInt16(this string inputString, UInt16 defaultValue = 0)
        {
            ushort result = defaultValue;
            // Same hex rule as ToUInt32. HexToUInt16 returns defaultValue for more than four
            // significant hex digits, and the decimal path rejects values above 65535.
            if (inputString.HasHexNumberPrefix())
            {
                bool fallBackUsed;
                result = inputString.HexToUInt16(defaultValue, out fallBackUsed);
            }
            else
            {
                ushort valueInt;
                if (UInt16.TryParse(inputString, System.Globalization.NumberStyles.Any, UsedCultureInfo, out valueInt))
                {
                    result = valueInt;
                }
            }

            return result;
        }

        public static Int64 ToInt64(this string inputString, Int64 defaultValue = 0)
        {
            long result = defaultValue;
            long valueInt;
            // Plain NumberStyles.Any parse with UsedCultureInfo. This method has no hex branch, so
            // "0x10" returns defaultValue.
            if (Int64.TryParse(inputString, System.Globalization.NumberStyles.Any, UsedCultureInfo, out valueInt))
            {
                result = valueInt;
            }
            return result;
        }

        public static UInt64 ToUInt64(this string inputString, UInt64 defaultValue = 0)
        {
            ulong result = defaultValue;
            try
            {
                ulong valueUInt;
                // Also has no hex branch, so "0x10" returns defaultValue; a negative number fails
                // the unsigned parse and returns defaultValue as well.
                if (UInt64.TryParse(inputString, System.Globalization.NumberStyles.Any, UsedCultureInfo, out valueUInt))
                {
                    result = valueUInt;
                }
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }

        public static byte ToByte(this string inputString, byte defaultValue = 0)
        {
            byte result = defaultValue;
            try
            {
                byte valueInByte;
                // Values outside 0 to 255 fail the parse, so "256" returns defaultValue.
                if (byte.TryParse(inputString, System.Globalization.NumberStyles.Any, UsedCultureInfo, out valueInByte))
                {
                    result = valueInByte;
                }
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }

        public static byte ToByte(this String inputString, int fromBase, byte defaultValue = 0)
        {
            try
            {
                // Convert.ToByte takes base 2, 8, 10 or 16: "ff" with base 16 gives 255, while
                // "100" with base 16 is 256, overflows and returns defaultValue. An unsupported
                // base also ends in the catch.
                byte result = Convert.ToByte(inputString, fromBase);
                return result;
            }
            catch
            {
                return defaultValue;
            }
        }
    }

}
