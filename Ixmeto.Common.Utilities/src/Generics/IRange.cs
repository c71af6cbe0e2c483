using System;
using System.Collections.Generic;

namespace Ixmeto.Common.Utilities.Generics
{
    /// <summary>
    /// Declares a range of values supporting comparisons and set operations.
    /// </summary>
    /// <typeparam name="T">The type represented by the range.</typeparam>
    public interface IRange<T> where T : IComparable<T>
    {
        /// <summary>
        /// Represents the lower bound of the range.
        /// </summary>
        /// <remarks>May return <see langword="null"/> if the range has no lower bound.</remarks>
        T LowerBound { get; }

        /// <summary>
        /// Represents the upper bound of the range.
        /// </summary>
        /// <remarks>May be <see langword="null"/> if the range has no upper bound.</remarks>
        T UpperBound { get; }

        /// <summary>
        /// Determines whether the supplied value is contained in the range.
        /// </summary>
        /// <param name="value">The value to test.</param>
        /// <returns><see langword="true"/> if the supplied value is contained in the range.</returns>
        bool Contains(T value);

        /// <summary>
        /// Determines whether the supplied range is contained completely in the range.
        /// </summary>
        /// <param name="range">The range to test.</param>
        /// <returns><see langword="true"/> if the supplied value is contained in the range.</returns>
        bool Contains(IRange<T> range);

        /// <summary>
        /// Determines whether an element is contained by the current <see cref="IRange"/>.
        /// </summary>
        /// <param name="range">The range to test.</param>
        /// <returns><see langword="true"/> if the supplied range both the lower and upper bounds of the range.</returns>
        bool IsContainedBy(IRange<T> range);

        /// <summary>
        /// Indicates whether the current range overlaps with a specified range.
        /// </summary>
        /// <param name="range">The range to test.</param>
        /// <returns><see langword="true"/> if the current range and range overlap; otherwise, <see langword="false"/>.</returns>
        bool Overlaps(IRange<T> range);

        /// <summary>
        /// Indicates whether the current range is contiguous with a specified range.
        /// </summary>
        /// <param name="range">The range to test.</param>
        /// <returns><see langword="true"/> if the current range and range are contiguous; otherwise, <see langword="false"/>.</returns>
        bool IsContiguousWith(IRange<T> range);

        /// <summary>
        /// Returns the intersection of the current range with a specified range.
        /// </summary>
        /// <param name="range">The range to intersect with the current range.</param>
        /// <returns>The <see cref="IRange"/> that results from the intersection of the current range and range.</returns>
        IRange<T> Intersect(IRange<T> range);

        /// <summary>
        /// Returns the union of the current range with a specified range.
        /// </summary>
        /// <param name="range">The range to union with the current range.</param>
        /// <returns>The <see cref="IRange"/> that results from the union of the current range and range.</returns>
        IRange<T> Union(IRange<T> range);

        /// <summary>
        /// Returns the range that results by excluding range from the current range.
        /// </summary>
        /// <param name="range">The range to exclude from the current range.</param>
        /// <returns>The <see cref="IRange"/> resulting from excluding range from the current range.</returns>
        IRange<T> Complement(IRange<T> range);

        /// <summary>
        /// Splits the current range in two at the supplied position.
        /// </summary>
        /// <param name="position">The position to split the range.</param>
        /// <returns>A set of ranges resulting from splitting the current range.</returns>
        /// <remarks>
        /// <para>May return a set with zero, one, or two elements. If the supplied value is inside or equal to the range, two ranges 
        /// will be returned. If the range is equal to the closed range, one range will be returned, and if the value is outside
        /// the range no ranges will be returned.</para>
        /// </remarks>
        IEnumerable<IRange<T>> Split(T position);

        /// <summary>
        /// Iterates from the lower to upper bound of the range using one of the specified incrementing functions.
        /// </summary>
        /// <param name="incrementor">Provides a function that advances the current value. The argument is the current iterated value that should
        /// be advanced to the left or right by one, depending on the orientation of the range.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> collection that represents the iterated values.</returns>
        IEnumerable<T> Iterate(Func<T, T> incrementor);

        /// <summary>
        /// Iterates from the upper to lower bound of the range using one of the specified decrementing functions.
        /// </summary>
        /// <param name="decrementor">Provides a function that advances the current value. The argument is the current iterated value that should
        /// be advanced to the left or right by one, depending on the orientation of the range.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> collection that represents the iterated values.</returns>
        IEnumerable<T> ReverseIterate(Func<T, T> decrementor);
    }
}
