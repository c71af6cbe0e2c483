/*
 * Turns doubles into engineering-style text in two ways. ParseToExponentialNotation and
 * ToEngineeringExpNotation share one path: SplitEngineeringParts splits the value into a sign, a
 * mantissa and an exponent that is a multiple of three. ComposeEngineeringFormat then picks enough
 * decimals for the requested significant figures and appends an "e" exponent when it is not zero.
 * ToEngineeringNotation instead scales by powers of 1000 and appends an SI prefix letter,
 * formatting with LocalizationSettingsBase.AppCultureInfo, while the exponent path formats with
 * the current culture.
 */
using System;

namespace Ch.Ixmeto.Common.Extensions {
    public static class EngineeringNotation {
        [Serializable]
        public enum SignificantFigures {
            One = 1,
            Two = 2,
            Three = 3,
            Four = 4,
            Five = 5,
            Six = 6,
            Seven = 7,
            Eight = 8,
            Nine = 9
        }

        public static string ParseToExponentialNotation(double value, SignificantFigures esignificantDigits = SignificantFigures.Four) {
            SplitEngineeringParts(value, out int sign, out double newValue, out int exponent);
            return ComposeEngineeringFormat((int)esignificantDigits, sign, newValue, exponent);
        }

        public static string ToEngineeringExpNotation(this double value, SignificantFigures esignificantDigits = SignificantFigures.Four) {
            SplitEngineeringParts(value, out int sign, out double newValue, out int exponent);
            return ComposeEngineeringFormat((int)esignificantDigits, sign, newValue, exponent);
        }


        /// <summary>
        /// Example: -12345 gives sign -1, Log10 of 12345 is about 4.09, floor(4.09 / 3) * 3 = 3, so
        /// exponent 3 and mantissa 12.345. For 0.00047, floor(-3.33 / 3) = -2 gives exponent -6 and
        /// mantissa 470. Zero skips Log10, which would be negative infinity, and keeps exponent 0.
        /// </summary>
        private static void SplitEngineeringParts(double value, out int sign, out double newValue, out int exponent) {
            sign = Math.Sign(value);
            value = Math.Abs(value);
            if(value > 0) {
                exponent = ((int)Math.Floor(Math.Log10(value) / 3)) * 3;
            }
            else {
                exponent = 0;
            }
            newValue = value * Math.Pow(10, -exponent);
            // Corrects the mantissa when Log10 rounding leaves it at 1000 or above, or at 0.001 or
            // below, by moving the exponent one step of three.
            if(newValue >= 1000) {
                newValue = newValue / 1000;
                exponent += 3;
            }
            if(newValue <= 0.001 && newValue > 0) {
                newValue = newValue * 1000;
                exponent -= 3;
            }            
        }

        private static string ComposeEngineeringFormat(int significantDigits, int sign, double v, int exponent) {
            int expSign = System.Math.Sign(exponent);
            exponent = Math.Abs(exponent);

            int intLen = v > 0 ? (int)Math.Log10(v) + 1 : 0;
            int decDigits = Math.Max(significantDigits - intLen, 0);

            // The integer digits are counted a second time on the value plus half a unit of the
            // last kept decimal, so rounding that carries into a new digit drops a decimal.
            // Example with three figures: 99.99 first has 2 integer digits and 1 decimal, but
            // 99.99 + 0.05 = 100.04 has 3, so no decimals are kept and the text is "100" rather
            // than "100.0".
            double roundOffset = Math.Pow(10, -decDigits);
            intLen = v > 0 ? (int)Math.Log10(v + 0.5 * roundOffset) + 1 : 0;
            decDigits = Math.Max(significantDigits - intLen, 0);

            string result;
            // Exponent 0 prints only the mantissa; otherwise the exponent's sign is put back, so
            // -6 becomes "e-6", and 12.345 with four figures and exponent 3 gives "12.35e3".
            if(exponent == 0) {
                result = string.Format("{0:F" + decDigits.ToString() + "}", sign * v);
            }
            else {
                result = string.Format("{0:F" + decDigits.ToString() + "}e{1}", sign * v, expSign * exponent);
            }
            return result;
        }

        /// <summary>
        /// Chooses the prefix from floor(Log10 |d|) in bands of three. Example: 12345 has floor 4,
        /// giving 12.345 and "k"; 0.0047 has floor -3, giving 4.7 and "m". Values from 1e24 up fall
        /// to the default and use "Y", values below 1e-21 use "y". Zero and NaN fail both range
        /// tests and return "0".
        /// </summary>
        public static string ToEngineeringNotation(this double d) {
            double log = Math.Log10(Math.Abs(d));
            if(Math.Abs(d) >= 1) {
                switch((int)Math.Floor(log)) {
                    case 0:
                    case 1:
                    case 2:
                        return d.ToString(LocalizationSettingsBase.AppCultureInfo);
                    case 3:
                    case 4:
                    case 5:
                        return (d / 1000).ToString(LocalizationSettingsBase.AppCultureInfo) + "k";
                    case 6:
                    case 7:
                    case 8:
                        return (d / 1000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "M";
                    case 9:
                    case 10:
                    case 11:
                        return (d / 1000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "G";
                    case 12:
                    case 13:
                    case 14:
                        return (d / 1000000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "T";
                    case 15:
                    case 16:
                    case 17:
                        return (d / 1000000000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "P";
                    case 18:
                    case 19:
                    case 20:
                        return (d / 1000000000000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "E";
                    case 21:
                    case 22:
                    case 23:
                        return (d / 1e21).ToString(LocalizationSettingsBase.AppCultureInfo) + "Z";
                    default:
                        return (d / 1e24).ToString(LocalizationSettingsBase.AppCultureInfo) + "Y";
                }
            }
            else if(Math.Abs(d) > 0) {
                switch((int)Math.Floor(log)) {
                    case -3:
                    case -2:
                    case -1:
                        return (d * 1000).ToString(LocalizationSettingsBase.AppCultureInfo) + "m";
                    case -6:
                    case -5:
                    case -4:
                        return (d * 1000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "μ";
                    case -9:
                    case -8:
                    case -7:
                        return (d * 1000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "n";
                    case -12:
                    case -11:
                    case -10:
                        return (d * 1000000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "p";
                    case -15:
                    case -14:
                    case -13:
                        return (d * 1000000000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "f";
                    case -18:
                    case -17:
                    case -16:
                        return (d * 1000000000000000000).ToString(LocalizationSettingsBase.AppCultureInfo) + "a";
                    case -21:
                    case -20:
                    case -19:
                        return (d * 1e21).ToString(LocalizationSettingsBase.AppCultureInfo) + "z";
                    default:
                        return (d * 1e24).ToString(LocalizationSettingsBase.AppCultureInfo) + "y";

                }
            }
            else {
                return "0";
            }
        }
    }
}
