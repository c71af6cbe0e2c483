using System;
using System.Collections.Generic;

namespace Ixmeto.Common.Utilities.Generics
{
    /// <summary>
    /// A closed range [LowerBound, UpperBound]; both bounds belong to the range.
    /// </summary>
    public class Range<T> : IRange<T> where T : IComparable<T>
    {
        public Range(T lowerBound, T upperBound)
        {
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }

        public T LowerBound { get; }

        public T UpperBound { get; }

        public bool Contains(T value)
        {
            return LowerBound.CompareTo(value) <= 0 && UpperBound.CompareTo(value) >= 0;
        }

        public bool Contains(IRange<T> range)
        {
            return Contains(range.LowerBound) && Contains(range.UpperBound);
        }

        public bool IsContainedBy(IRange<T> range)
        {
            return range.Contains(this);
        }

        public bool Overlaps(IRange<T> range)
        {
            return LowerBound.CompareTo(range.UpperBound) <= 0 && range.LowerBound.CompareTo(UpperBound) <= 0;
        }

        /// <summary>
        /// Closed ranges are contiguous when they share at least one point, so their union is one range.
        /// </summary>
        public bool IsContiguousWith(IRange<T> range)
        {
            return Overlaps(range);
        }

        /// <returns>The common part, or <see langword="null"/> when the ranges do not overlap.</returns>
        public IRange<T> Intersect(IRange<T> range)
        {
            if (!Overlaps(range))
            {
                return null;
            }

            return new Range<T>(Max(LowerBound, range.LowerBound), Min(UpperBound, range.UpperBound));
        }

        /// <returns>The joined range, or <see langword="null"/> when the ranges are not contiguous.</returns>
        public IRange<T> Union(IRange<T> range)
        {
            if (!IsContiguousWith(range))
            {
                return null;
            }

            return new Range<T>(Min(LowerBound, range.LowerBound), Max(UpperBound, range.UpperBound));
        }

        /// <returns>
        /// This range when they do not overlap, <see langword="null"/> when range covers it, else the part left
        /// on one side (sharing the bound with range); an exclusion that would leave two parts throws.
        /// </returns>
        public IRange<T> Complement(IRange<T> range)
        {
            if (!Overlaps(range))
            {
                return this;
            }

            if (range.Contains(this))
            {
                return null;
            }

            bool keepsLower = LowerBound.CompareTo(range.LowerBound) < 0;
            bool keepsUpper = UpperBound.CompareTo(range.UpperBound) > 0;
            if (keepsLower && keepsUpper)
            {
                throw new InvalidOperationException("Excluding the range would split this range in two.");
            }

            return keepsLower ? new Range<T>(LowerBound, range.LowerBound) : new Range<T>(range.UpperBound, UpperBound);
        }

        public IEnumerable<IRange<T>> Split(T position)
        {
            if (!Contains(position))
            {
                yield break;
            }

            if (LowerBound.CompareTo(position) == 0 || UpperBound.CompareTo(position) == 0)
            {
                yield return this;
                yield break;
            }

            yield return new Range<T>(LowerBound, position);
            yield return new Range<T>(position, UpperBound);
        }

        public IEnumerable<T> Iterate(Func<T, T> incrementor)
        {
            for (T value = LowerBound; Contains(value); value = incrementor(value))
            {
                yield return value;
            }
        }

        public IEnumerable<T> ReverseIterate(Func<T, T> decrementor)
        {
            for (T value = UpperBound; Contains(value); value = decrementor(value))
            {
                yield return value;
            }
        }

        public override string ToString()
        {
            return $"{LowerBound}..{UpperBound}";
        }

        private static T Min(T a, T b) => a.CompareTo(b) <= 0 ? a : b;

        private static T Max(T a, T b) => a.CompareTo(b) >= 0 ? a : b;
    }

    /// <summary>
    /// Queries over a set of ranges.
    /// </summary>
    public static class RangeHelper
    {
        public static bool IsValueContained<T>(IEnumerable<IRange<T>> ranges, T value) where T : IComparable<T>
        {
            foreach (IRange<T> range in ranges)
            {
                if (range.Contains(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <returns>The smallest lower bound, or default(T) when there is no range.</returns>
        public static T LowerBoundMinimum<T>(IEnumerable<IRange<T>> ranges) where T : IComparable<T>
        {
            return Extreme(ranges, r => r.LowerBound, -1);
        }

        /// <returns>The largest upper bound, or default(T) when there is no range.</returns>
        public static T UpperBoundMaximum<T>(IEnumerable<IRange<T>> ranges) where T : IComparable<T>
        {
            return Extreme(ranges, r => r.UpperBound, 1);
        }

        private static T Extreme<T>(IEnumerable<IRange<T>> ranges, Func<IRange<T>, T> bound, int sign) where T : IComparable<T>
        {
            T result = default;
            bool first = true;
            foreach (IRange<T> range in ranges)
            {
                T value = bound(range);
                if (first || Math.Sign(value.CompareTo(result)) == sign)
                {
                    result = value;
                    first = false;
                }
            }

            return result;
        }
    }
}
