using System;
using System.Diagnostics.CodeAnalysis;
using Ch.Ixmeto.Common.Mathematics;

namespace Ch.Ixmeto.Common.Extensions {
    public static class DoubleExtension {
        /// <summary>
        /// With the default delta, the tolerance becomes |a|·1e-14, relative to a only. If a is 0,
        /// only an exact match counts.
        /// </summary>
        public static bool AlmostEquals(this double a, double b, double delta = double.Epsilon) {
            if(a == b) {
                return true;
            }
            // NaN equals NaN here, and infinities match only the same sign.
            if(double.IsNaN(a) || double.IsNaN(b)) {
                return (double.IsNaN(a) && double.IsNaN(b));
            }
            if(double.IsNegativeInfinity(a) || double.IsNegativeInfinity(b)) {
                return (double.IsNegativeInfinity(a) && double.IsNegativeInfinity(b));
            }
            if(double.IsPositiveInfinity(a) || double.IsPositiveInfinity(b)) {
                return (double.IsPositiveInfinity(a) && double.IsPositiveInfinity(b));
            }
            if(double.Epsilon == delta) {
                delta = Math.Abs(a) / 100000000000000;
            }
            return Math.Abs(a - b) <= delta;
        }

        [Obsolete]
        public static bool AlmostEqualsOld(this double a, double b, double epsilon = double.Epsilon) {
            double absA = Math.Abs(a);
            double absB = Math.Abs(b);
            double diff = Math.Abs(a - b);

            if(a == b) { // shortcut, handles infinities
                return true;
            }
            else if(a == 0 || b == 0) {
                // a or b is zero or both are extremely close to it
                // relative error is less meaningful here
                return diff < epsilon;
            }
            else { // use relative error
                return diff / (absA + absB) < epsilon;
            }
        }

     
        /// <summary>
        ///   Rounds a double-precision floating-point value by formatting it with a composite format string and parsing the result.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format">
        ///   Composite format string, e.g.:
        ///    "{0:F8}", "{0:F6}", "{0:F4}", "{0:F2}"
        /// </param>
        /// <returns>double result</returns>
        public static double Format(this double value, string format) {
            // The formatted text is parsed back with the current culture; if the parse fails, the
            // original value is returned.
            return (string.Format(format, value)).ToDouble(System.Globalization.CultureInfo.CurrentCulture, value);
        }

        /// <summary>
        /// Rounds to the nearest multiple; halves round up. Example: 7 to 5 gives diff 2 &lt; 2.5,
        /// so the result is 5; 8 gives diff 3, so the result is 10.
        /// </summary>
        public static double RoundTo(this double value, double roundToValue) {
            // Negative inputs are rejected. A roundToValue of 0 gives a NaN remainder, and the
            // result is then NaN.
            if(value < 0 || roundToValue < 0) {
                throw new ArgumentException();
            }
            else {
                double resultValue = value;
                double diff = value % roundToValue;
                if(diff == 0) {
                    return resultValue;
                }
                if (diff >= roundToValue/2) {
                    resultValue += roundToValue;
                    // The remainder is subtracted again to snap back onto the multiple after
                    // adding one step.
                    resultValue -= resultValue % roundToValue;
                }
                else {
                    resultValue -= diff;
                }
                return resultValue;
            }                       
        }
    }
}
