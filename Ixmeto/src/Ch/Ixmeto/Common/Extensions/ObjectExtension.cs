/*
 * Loose type tests and conversions for arbitrary objects, where null or DBNull stand for missing
 * values. IsNumeric and IsBoolean report whether a value can be read as a number or a boolean, and
 * IsNumericOrBoolean combines them. The Parse methods convert to bool, int, double, float, string
 * or long and fall back to a caller-supplied default instead of throwing. Most conversions format
 * the object with the invariant culture and parse the text back, so numeric types of any width
 * share one path. The strings "0" and "1" count as booleans besides the text bool.TryParse
 * accepts.
 */
using System;
using System.Globalization;

namespace Ch.Ixmeto.Common.Extensions {
    public static class ObjectExtension {

        /// <summary>
        /// Both tests return false for null, so null gives false here; a string such as "true"
        /// passes through IsBoolean even though IsNumeric rejects it.
        /// </summary>
        public static bool IsNumericOrBoolean(this object expression) {
            bool isNumber = expression.IsNumeric();

            bool isBool = expression.IsBoolean();

            return isNumber || isBool;
        }

        /// <summary>
        /// Checks if an object is a numeric value or if the object is a string containing a numeric: object of a type is string is interpreted as a numeric if it is convertable to double type.
        /// </summary>
        /// <param name="expression">Expression of type Object</param>
        /// <returns>True if expression obect is numeric, otherwise false</returns>
        public static bool IsNumeric(this object expression) {
            // DateTime is rejected before its ToString text can be tried as a number, and null
            // before any ToString call.
            if (expression == null || expression is DateTime) {
                return false;
            }

            // A boolean counts as numeric here. Types not listed, such as byte or uint, fall
            // through to the text checks below.
            if (expression is Int16 || expression is Int32 || expression is Int64 || expression is Decimal ||
                expression is Single || expression is Double || expression is Boolean) {

                return true;
            }

            string s;
            if (expression is string) {
                s = expression as string;
            }
            else {
                s = expression.ToString();
            }

            // Text that HasHexNumberPrefix accepts is parsed as unsigned 64-bit hexadecimal after
            // the prefix is removed; invalid digits or a value above UInt64.MaxValue make Parse
            // throw, which is reported as false without trying the decimal test.
            if(s.HasHexNumberPrefix() == true) {
                try {
                    s = s.GetHexStringWithoutOxPrefix();
                    UInt64.Parse(s, System.Globalization.NumberStyles.HexNumber);
                    return true;
                }
                catch {
                    return false;
                }
            }

            try {
                string str;
                if (expression is string) {
                    str = expression as string;
                }
                else {
                    str = expression.ToString();
                }
                bool isNum = false;
                double result;
                // Uses the current culture and default number styles, so whether text like "1,5"
                // counts depends on the thread culture. A parsed NaN, such as the culture's NaN
                // symbol, is refused.
                if (Double.TryParse(str, out result))
                {
                    if (!Double.IsNaN(result))
                        isNum = true;
                }
                return isNum; 
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Accepts booleans and, for strings, "1", "0" and anything bool.TryParse reads, which
        /// ignores case and surrounding white space. Other types are tested only through their
        /// ToString text with bool.TryParse, so the string "1" passes but the int 1 fails. DBNull
        /// returns false.
        /// </summary>
        public static bool IsBoolean(this object value) {
            if ((value != null) && (!(value is DBNull))) {
                switch (Type.GetTypeCode(value.GetType())) {
                    case System.TypeCode.Empty:
                        return false;
                    case System.TypeCode.Boolean:
                        return true;
                    case System.TypeCode.String:
                        String s = value.ToString();
                        if(s == "1") {
                            return true;
                        }
                        if(s == "0") {
                            return true;
                        }
                        if (s == "true") {
                            return true;
                        }
                        if (s == "True") {
                            return true;
                        }
                        if (s == "TRUE") {
                            return true;
                        }
                        if (s == "false") {
                            return true;
                        }
                        if (s == "False") {
                            return true;
                        }
                        if (s == "FALSE") {
                            return true;
                        }
                        bool booleanResult;
                        if (bool.TryParse(value.ToString(), out booleanResult)) {
                            return true;
                        }
                        else
                            return false;
                    default:
                        bool booleanResult2;
                        if (bool.TryParse(value.ToString(), out booleanResult2)) {
                            return true;
                        }
                        else
                            return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Gives the boolean meaning of the inputs IsBoolean accepts and defaultValueIfNull for
        /// everything else, including null, DBNull and non-string values whose text is not a
        /// boolean word. Example: the string "0" gives false, the int 0 gives the default.
        /// </summary>
        public static bool ParseToBoolean(this object value, bool defaultValueIfNull) {
            if ((value != null) && (!(value is DBNull))) {
                switch (Type.GetTypeCode(value.GetType())) {
                    case System.TypeCode.Empty:
                        return defaultValueIfNull;
                    case System.TypeCode.Boolean:
                        return (bool)value;
                    case System.TypeCode.String:
                        String s = value.ToString();
                        if (s == "1") {
                            return true;
                        }
                        if (s == "0") {
                            return false;
                        }
                        if (s == "true") {
                            return true;
                        }
                        if (s == "True") {
                            return true;
                        }
                        if (s == "TRUE") {
                            return true;
                        }
                        if (s == "false") {
                            return false;
                        }
                        if (s == "False") {
                            return false;
                        }
                        if (s == "FALSE") {
                            return false;
                        }
                        bool booleanResult;
                        if (bool.TryParse(value.ToString(), out booleanResult)) {
                            return booleanResult;
                        }
                        else
                            return defaultValueIfNull;
                    default:
                        bool booleanResult2;
                        if (bool.TryParse(value.ToString(), out booleanResult2)) {
                            return booleanResult2;
                        }
                        else
                            return defaultValueIfNull;
                }
            }
            else
                return defaultValueIfNull;
        }


        /// <summary>
        /// Unlike ParseToBoolean, every non-boolean value is judged by its ToString text, then by
        /// the "0"/"1" checks, so the int 1 yields true. DBNull is not singled out; its empty text
        /// does not parse and false is returned. parsedBool stays false whenever the method returns
        /// false.
        /// </summary>
        public static bool TryParseToBoolean(this object value, out bool parsedBool) {
            parsedBool = false;
            if (value != null) {
                switch (Type.GetTypeCode(value.GetType())) {
                    case System.TypeCode.Empty:
                        return false;
                    case System.TypeCode.Boolean:
                        parsedBool = (bool)value;
                        return true;
                    default:
                        bool booleanResult;
                        String s = value.ToString();
                        if (bool.TryParse(s, out booleanResult)) {
                            parsedBool = booleanResult;
                            return true;
                        }
                        
                        if(s == "0") {
                            parsedBool = false;
                            return true;
                        }

                        if(s == "1") {
                            parsedBool = true;
                            return true;
                        }

                        return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Parses an Object type and returns if success an Int32 value otherwise it returns defaultValueIfNull (exception caught).
        /// </summary>
        /// <param name="value">Input value</param>
        /// <param name="defaultValueIfNull">Return value if value could not be converted in to an Int32, e.g. null value</param>
        /// <returns>Int32 value</returns>
        public static int ParseToInt32(this object value, int defaultValueIfNull) {
            // Example: the double 3.0 formats as "3" and returns 3, while 3.5 fails to parse and
            // yields the default, as does any value outside the Int32 range. NumberStyles.Any also
            // accepts group separators, so the string "1,000" gives 1000.
            if ((value != null) && (!(value is DBNull))) {
                switch (Type.GetTypeCode(value.GetType())) {
                    case System.TypeCode.Empty:
                        return defaultValueIfNull;
                    // true maps to 1 and false to 0 directly, since the text "True" would not
                    // parse as a number.
                    case System.TypeCode.Boolean:
                        if ((bool)value)
                            return 1;
                        else
                            return 0;
                    default:
                        int result;
                        if (int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
                            return result;
                        }
                        else
                            return defaultValueIfNull;
                }
            }
            else
                return defaultValueIfNull;
        }

        /// <summary>
        /// Parses an Object type and returns if success an Double value otherwise it returns defaultValueIfNull (exception caught).
        /// </summary>
        /// <param name="value">Input value</param>
        /// <param name="defaultValueIfNull">Return value if value could not be converted in to an Double, e.g. null value</param>
        /// <returns>Double value</returns>
        public static double ParseToDouble(this object value, double defaultValueIfNull) {
            if ((value != null) && (!(value is DBNull))) {
                switch (Type.GetTypeCode(value.GetType())) {
                    case System.TypeCode.Empty:
                        return defaultValueIfNull;
                    case System.TypeCode.Boolean:
                        if ((bool)value)
                            return 1;
                        else
                            return 0;
                    // Other numeric types are formatted and then parsed with the invariant culture.
                    case System.TypeCode.Double:
                        // A float such as 0.1f goes through the default branch as the text "0.1",
                        // so it becomes the double 0.1 rather than its exact widened value.
                        return (double)value;
                    default:
                        double result;
                        if (double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
                            return result;
                        }
                        else
                            return defaultValueIfNull;
                }
            }
            else
                return defaultValueIfNull;
        }

        /// <summary>
        /// Parses the ToString text with the supplied culture and NumberStyles.Any, with no boolean
        /// case, so true gives the default. Example: "1,5" gives 1.5 under a culture with a comma
        /// decimal separator, but 15 under the invariant culture, where the comma groups digits.
        /// </summary>
        public static double ParseToDouble(this object value, CultureInfo cultureInfo, double defaultValue) {
            if ((value != null) && (!(value is DBNull))) {
                double result;
                if (double.TryParse(value.ToString(), NumberStyles.Any, cultureInfo, out result)) {
                    return result;
                }
                else
                    return defaultValue;
            }
            else
                return defaultValue;
        }

        public static float ParseToSingle(this object value, float defaultValueIfNull) {
            if ((value != null) && (!(value is DBNull))) {
                switch (Type.GetTypeCode(value.GetType())) {
                    case System.TypeCode.Empty:
                        return defaultValueIfNull;
                    case System.TypeCode.Boolean:
                        if ((bool)value)
                            return 1;
                        else
                            return 0;
                    // A double is narrowed by a cast, which drops precision and turns values
                    // beyond float range into infinity; other types use the invariant text.
                    case System.TypeCode.Double:
                        return (float)(double)value;
                    default:
                        float result;
                        if (float.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
                            return result;
                        }
                        else
                            return defaultValueIfNull;
                }
            }
            else
                return defaultValueIfNull;
        }

        /// <summary>
        /// Not an extension method, so it is called as ObjectExtension.ParseToString; DBNull maps
        /// to the default like null.
        /// </summary>
        public static string ParseToString(Object value, string defaultValueIfNull) {
            if ((value != null) && (!(value is DBNull))) {
                return value.ToString();
            }
            else
                return defaultValueIfNull;
        }

        /// <summary>
        /// Same steps as ParseToInt32 with the long range, and likewise a plain static method
        /// rather than an extension.
        /// </summary>
        public static long ParseToLong(Object value, long defaultValueIfNull) {
            if ((value != null) && (!(value is DBNull))) {
                switch (Type.GetTypeCode(value.GetType())) {
                    case System.TypeCode.Empty:
                        return defaultValueIfNull;
                    case System.TypeCode.Boolean:
                        if ((bool)value)
                            return 1;
                        else
                            return 0;
                    default:
                        long result;
                        if (long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
                            return result;
                        }
                        else
                            return defaultValueIfNull;
                }
            }
            else
                return defaultValueIfNull;
        }
    }
}
