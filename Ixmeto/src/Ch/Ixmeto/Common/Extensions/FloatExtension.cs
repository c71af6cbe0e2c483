/*
 * Float counterparts of the double helpers: a tolerance comparison that handles NaN and
 * infinities, an obsolete relative-error comparison, and rounding of non-negative values to the
 * nearest multiple.
 */
using System;
using Ch.Ixmeto.Common.Mathematics;

namespace Ch.Ixmeto.Common.Extensions {
    public static class FloatExtension {
        public static bool AlmostEquals(this float a, float b, float delta = float.Epsilon) {
            if(a == b) {
                return true;
            }
            if(float.IsNaN(a) || float.IsNaN(b)) {
                return (float.IsNaN(a) && float.IsNaN(b));
            }
            if(float.IsNegativeInfinity(a) || float.IsNegativeInfinity(b)) {
                return (float.IsNegativeInfinity(a) && float.IsNegativeInfinity(b));
            }
            if(float.IsPositiveInfinity(a) || float.IsPositiveInfinity(b)) {
                return (float.IsPositiveInfinity(a) && float.IsPositiveInfinity(b));
            }
            // Only the default delta switches to a tolerance of |a| / 100000, scaled by a alone;
            // e.g. a = 100000 gives tolerance 1, so 100000.5 matches. With a = 0 the tolerance is
            // 0 and only exact equality passes.
            if(float.Epsilon == delta) {
                delta = Math.Abs(a) / 100000;
            }
            return Math.Abs(a - b) <= delta;
        }

        [Obsolete]
        public static bool AlmostEqualsOld(this float a, float b, float epsilon = float.Epsilon) {
            float absA = Math.Abs(a);
            float absB = Math.Abs(b);
            float diff = Math.Abs(a - b);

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

        public static float RoundTo(this float value, float roundToValue) {
            if (value < 0 || roundToValue < 0) {
                throw new ArgumentException();
            }
            else {
                float resultValue = value;
                // Example: 8 to a multiple of 5 leaves remainder 3, at least half of 5, so 8 + 5 =
                // 13 minus 13 % 5 gives 10; 7 leaves 2 and rounds down to 5. A roundToValue of 0
                // makes the remainder NaN, and the result is NaN.
                float diff = value % roundToValue;
                if (diff == 0) {
                    return resultValue;
                }

                if(diff >= (roundToValue / 2)) {
                    resultValue += roundToValue;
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
