/*
 * Parses, checks and formats text lists of value ranges for a DataType. GetRanges is the shared
 * parser: it splits the text on ";" and "..", parses each bound with the CLR type that matches the
 * data type, and returns typed ranges. ValidateValue, GetLowerBoundMinimum and
 * GetUpperBoundMaximum hand those ranges to RangeHelper for containment checks and bound searches.
 * ValidateRange skips GetRanges and only passes each bound's text to the data type's Validate
 * extension, while GetRangeString turns typed ranges back into the same text form. The class holds
 * no state; the two separator constants are the only values its methods share, so parsing and
 * formatting agree on them.
 */
using System;
using System.Text;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using Ixmeto.Common.Utilities.Generics;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Range strings list ranges separated by ";", each either a single value or "lower..upper",
    /// for example "1..5;10" meaning 1 to 5 or exactly 10.
    /// </summary>
    public static class RangeString
    {
        /// <summary>
        /// string.Split matches both separators as plain text, so a bound whose own text contains
        /// ".." or ";" cannot be written in a range string.
        /// </summary>
        private const string BoundarySeparator = "..";
        private const string RangeSeparator = ";";

        /// <summary>
        /// Returns true only when the text holds at least one range and every bound present passes
        /// dataType.Validate; a null rangeString throws NullReferenceException at the first Split
        /// call.
        /// </summary>
        public static bool ValidateRange(string rangeString, DataType dataType)
        {
            // Empty entries are dropped, so "1..5;;" reads as one range and ";" alone yields no
            // ranges.
            string[] ranges = rangeString.Split(new string[] { RangeSeparator }, StringSplitOptions.RemoveEmptyEntries);
            if (ranges.Length == 0)
            {
                // An empty range string, or one of only separators, is rejected rather than taken
                // as unrestricted.
                return false;
            }

            foreach (string rangeValue in ranges)
            {
                // Splitting "..5" or "5.." drops the empty side, so each bound present is checked
                // but a missing bound is not reported here.
                string[] lowerUpperBounds = rangeValue.Split(new string[] { BoundarySeparator }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string bound in lowerUpperBounds)
                {
                    // Bounds are only checked as values of the data type; their order and the
                    // count of bounds are not checked here.
                    if (dataType.Validate(bound) == false)
                    {
                        // The first failing bound ends the check, and later ranges are not looked
                        // at.
                        return false;
                    }
                }
            }

            // Reached only when every bound of every range has passed; for example "1..5;10" with
            // Int32 checks "1", "5" and "10" in turn.
            return true;
        }

        /// <summary>
        /// An empty value is always rejected; an empty range string means only the data type
        /// constrains the value.
        /// </summary>
        public static bool ValidateValue(string valueString, string rangeString, DataType dataType)
        {
            // This check comes first, so a null or empty value never reaches the parsers below,
            // even when the range string is empty.
            if (string.IsNullOrEmpty(valueString))
            {
                return false;
            }

            // With no ranges the check goes to the data type's Validate extension, and none of the
            // parsing or exception handling below is used.
            if (string.IsNullOrEmpty(rangeString))
            {
                return dataType.Validate(valueString);
            }

            // Holds a caught parse failure so it can be written out once, after the try block.
            Exception exception = null;
            try
            {
                // Each case parses the value with the type's own Parse using the current culture,
                // while bounds go through GetRanges for the same type.
                switch (dataType)
                {
                    // For Char the value must be exactly one character, or char.Parse throws
                    // FormatException, which is caught below and turns into false.
                    case DataType.Char:
                        return RangeHelper.IsValueContained<char>(GetRanges<char>(rangeString, dataType), char.Parse(valueString));
                    // For example, Int8 with the value "200" makes sbyte.Parse throw
                    // OverflowException, which is caught below and gives false.
                    case DataType.Int8:
                        return RangeHelper.IsValueContained<sbyte>(GetRanges<sbyte>(rangeString, dataType), sbyte.Parse(valueString));
                    case DataType.UInt8:
                        return RangeHelper.IsValueContained<byte>(GetRanges<byte>(rangeString, dataType), byte.Parse(valueString));
                    case DataType.Int16:
                        return RangeHelper.IsValueContained<short>(GetRanges<short>(rangeString, dataType), short.Parse(valueString));
                    case DataType.UInt16:
                        return RangeHelper.IsValueContained<ushort>(GetRanges<ushort>(rangeString, dataType), ushort.Parse(valueString));
                    case DataType.Int32:
                        return RangeHelper.IsValueContained<int>(GetRanges<int>(rangeString, dataType), int.Parse(valueString));
                    case DataType.UInt32:
                        return RangeHelper.IsValueContained<uint>(GetRanges<uint>(rangeString, dataType), uint.Parse(valueString));
                    case DataType.Float:
                        return RangeHelper.IsValueContained<float>(GetRanges<float>(rangeString, dataType), float.Parse(valueString));
                    case DataType.Int64:
                        return RangeHelper.IsValueContained<long>(GetRanges<long>(rangeString, dataType), long.Parse(valueString));
                    case DataType.UInt64:
                        return RangeHelper.IsValueContained<ulong>(GetRanges<ulong>(rangeString, dataType), ulong.Parse(valueString));
                    case DataType.Double:
                        return RangeHelper.IsValueContained<double>(GetRanges<double>(rangeString, dataType), double.Parse(valueString));
                    // Text types are not parsed; the value is compared as a string against the
                    // string bounds that GetRanges takes as written from the range text.
                    case DataType.Ascii:
                    case DataType.Unicode:
                        return RangeHelper.IsValueContained<string>(GetRanges<string>(rangeString, dataType), valueString);
                    // Boolean, OctetString and IQ24 reach this branch. ArgumentException is not
                    // among the caught exceptions, so it reaches the caller, as does the
                    // ArgumentException that GetRanges raises for a range with more than two
                    // bounds.
                    default:
                        throw new ArgumentException($"Data type {dataType} is not supported.", nameof(dataType));
                }
            }
            catch (FormatException formatException)
            {
                exception = formatException;
            }
            catch (OverflowException overflowException)
            {
                exception = overflowException;
            }

            // Every switch branch returns or throws, so control gets here only after a
            // FormatException or OverflowException; the failure is written to standard output and
            // false is returned.
            if (exception != null)
            {
                Console.WriteLine(exception);
            }

            return false;
        }

        /// <summary>
        /// A range whose bounds compare equal is written as the single value, so "3..3" round-trips
        /// as "3".
        /// </summary>
        public static string GetRangeString<T>(IEnumerable<IRange<T>> ranges)
            where T : IComparable<T>
        {
            // Ranges are written in the order the sequence yields them, with no sorting or
            // merging, and string interpolation formats the bounds with the current culture.
            StringBuilder sb = new StringBuilder();
            foreach (IRange<T> range in ranges)
            {
                if(range.LowerBound.CompareTo(range.UpperBound) == 0)
                {
                    sb.Append($"{range.LowerBound}");
                }
                else
                {
                    sb.Append($"{range.LowerBound}{BoundarySeparator}{range.UpperBound}");
                }
                // A separator follows every range, so the ranges [1,5] and [10,10] build
                // "1..5;10;", and cutting the trailing ";" below leaves "1..5;10".
                sb.Append($"{RangeSeparator}");
            }
            string result = sb.ToString();
            // Drops the trailing separator appended after the last range; with no ranges the
            // result is empty.
            if (result.EndsWith(RangeSeparator))
            {
                result = result.Substring(0, result.Length - RangeSeparator.Length);
            }
            return result;
        }

        /// <summary>
        /// T must match the CLR type for dataType; each range is built for the data type and cast
        /// through object, so a mismatch throws InvalidCastException.
        /// </summary>
        public static IEnumerable<IRange<T>> GetRanges<T>(string rangeString, DataType dataType)
            where T : IComparable<T>
        {
            // A new list is built on each call and returned as IEnumerable. It is empty when the
            // text holds only separators or when a range fails to parse.
            IList<IRange<T>> ranges = new List<IRange<T>>();
            string[] rangeArray = rangeString.Split(new string[] { RangeSeparator }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string rangeValue in rangeArray)
            {
                string lowerBound;
                string upperBound;
                // For "-5..-1" the split gives "-5" and "-1", and a lone value such as "7" gives
                // one element.
                string[] lowerUpperBounds = rangeValue.Split(new string[] { BoundarySeparator }, StringSplitOptions.RemoveEmptyEntries);
                // Only one or two bounds are allowed; "1..2..3" throws ArgumentException instead
                // of being skipped.
                switch (lowerUpperBounds.Length)
                {
                    // A single value becomes a range whose lower and upper bounds are the same
                    // text, and GetRangeString writes such a range back as the single value.
                    case 1:
                        lowerBound = lowerUpperBounds[0];
                        upperBound = lowerUpperBounds[0];
                        break;
                    // The bounds are taken in the order written and are not swapped, so "5..1"
                    // reaches Range with 5 as the lower bound and 1 as the upper bound.
                    case 2:
                        lowerBound = lowerUpperBounds[0];
                        upperBound = lowerUpperBounds[1];
                        break;
                    default:
                        throw new ArgumentException("Invalid range string format.", nameof(rangeString));
                }

                // Reset for each range, so a failure belongs to the range being parsed.
                Exception exception = null;
                try
                {
                    switch (dataType)
                    {
                        case DataType.Char:
                            // char.TryParse needs exactly one character per bound, so "a..z" is
                            // kept while "ab..z" is skipped. No exception is raised for Char, so
                            // the clearing below never applies to it.
                            char lb, ub;
                            // Char bounds above 255 are silently left out rather than failing the
                            // whole string.
                            if(char.TryParse(lowerBound, out lb) == true 
                                && char.TryParse(upperBound, out ub) == true
                                && lb <= byte.MaxValue
                                && ub <= byte.MaxValue)
                            {
                                ranges.Add((IRange<T>)(object)new Range<char>(lb, ub));
                            }
                            break;
                        case DataType.Int8:
                            // Numeric bounds use Parse with the current culture. A FormatException
                            // or OverflowException from either bound goes to the catch blocks
                            // below; for example, "0..300" with UInt8 overflows on the upper
                            // bound.
                            ranges.Add((IRange<T>)(object)new Range<sbyte>(sbyte.Parse(lowerBound), sbyte.Parse(upperBound)));
                            break;
                        case DataType.UInt8:
                            ranges.Add((IRange<T>)(object)new Range<byte>(byte.Parse(lowerBound), byte.Parse(upperBound)));
                            break;
                        case DataType.Int16:
                            ranges.Add((IRange<T>)(object)new Range<short>(short.Parse(lowerBound), short.Parse(upperBound)));
                            break;
                        case DataType.UInt16:
                            ranges.Add((IRange<T>)(object)new Range<ushort>(ushort.Parse(lowerBound), ushort.Parse(upperBound)));
                            break;
                        case DataType.Int32:
                            ranges.Add((IRange<T>)(object)new Range<int>(int.Parse(lowerBound), int.Parse(upperBound)));
                            break;
                        case DataType.UInt32:
                            ranges.Add((IRange<T>)(object)new Range<uint>(uint.Parse(lowerBound), uint.Parse(upperBound)));
                            break;
                        case DataType.Float:
                            ranges.Add((IRange<T>)(object)new Range<float>(float.Parse(lowerBound), float.Parse(upperBound)));
                            break;
                        case DataType.Int64:
                            ranges.Add((IRange<T>)(object)new Range<long>(long.Parse(lowerBound), long.Parse(upperBound)));
                            break;
                        case DataType.UInt64:
                            ranges.Add((IRange<T>)(object)new Range<ulong>(ulong.Parse(lowerBound), ulong.Parse(upperBound)));
                            break;
                        case DataType.Double:
                            ranges.Add((IRange<T>)(object)new Range<double>(double.Parse(lowerBound), double.Parse(upperBound)));
                            break;
                        case DataType.Ascii:
                        case DataType.Unicode:
                            // String bounds are stored exactly as written, including any
                            // surrounding spaces, because the parser trims nothing.
                            ranges.Add((IRange<T>)(object)new Range<string>(lowerBound, upperBound));
                            break;
                        default:
                            // This ArgumentException is not caught here, so it leaves GetRanges at
                            // once and reaches the caller.
                            throw new ArgumentException($"Data type {dataType} is not supported.", nameof(dataType));
                    }
                }
                catch (FormatException formatException)
                {
                    exception = formatException;
                }
                catch (OverflowException overflowException)
                {
                    exception = overflowException;
                }
                // One unparsable or overflowing range empties the whole result, so callers see no
                // ranges rather than a partial list.
                if (exception != null)
                {
                    // For example, with Int32 the text "1..5;x;10" clears the list when "x" fails
                    // and stops, so "10" is never parsed.
                    ranges.Clear();
                    break;
                }
            }

            return ranges;
        }

        /// <summary>
        /// Returns the smallest lower bound over all ranges, for example "2..5;0..1" gives "0"; an
        /// empty range string gives an empty result.
        /// </summary>
        public static string GetLowerBoundMinimum(string rangeString, DataType dataType)
        {
            // This check runs before GetRanges, so a null or empty range string returns an empty
            // string instead of reaching Split on null.
            if (string.IsNullOrEmpty(rangeString))
            {
                return string.Empty;
            }

            // Each case pairs the DataType with its CLR type so the cast inside GetRanges
            // succeeds, then formats the bound that is found with ToString.
            switch (dataType)
            {
                // For Char the result is the bound as a one-character string; for example, "a..z"
                // gives "a".
                case DataType.Char:
                    return RangeHelper.LowerBoundMinimum<char>(GetRanges<char>(rangeString, dataType)).ToString();
                case DataType.Int8:
                    return RangeHelper.LowerBoundMinimum<sbyte>(GetRanges<sbyte>(rangeString, dataType)).ToString();
                case DataType.UInt8:
                    return RangeHelper.LowerBoundMinimum<byte>(GetRanges<byte>(rangeString, dataType)).ToString();
                case DataType.Int16:
                    return RangeHelper.LowerBoundMinimum<short>(GetRanges<short>(rangeString, dataType)).ToString();
                case DataType.UInt16:
                    return RangeHelper.LowerBoundMinimum<ushort>(GetRanges<ushort>(rangeString, dataType)).ToString();
                case DataType.Int32:
                    return RangeHelper.LowerBoundMinimum<int>(GetRanges<int>(rangeString, dataType)).ToString();
                case DataType.UInt32:
                    return RangeHelper.LowerBoundMinimum<uint>(GetRanges<uint>(rangeString, dataType)).ToString();
                case DataType.Float:
                    // Floating point bounds are formatted with the current culture so the text
                    // can be parsed back by this class's parsers.
                    return RangeHelper.LowerBoundMinimum<float>(GetRanges<float>(rangeString, dataType)).ToString();
                case DataType.Int64:
                    return RangeHelper.LowerBoundMinimum<long>(GetRanges<long>(rangeString, dataType)).ToString();
                case DataType.UInt64:
                    return RangeHelper.LowerBoundMinimum<ulong>(GetRanges<ulong>(rangeString, dataType)).ToString();
                case DataType.Double:
                    return RangeHelper.LowerBoundMinimum<double>(GetRanges<double>(rangeString, dataType)).ToString();
                case DataType.Ascii:
                case DataType.Unicode:
                    // String bounds are already text, so they are returned as written without a
                    // ToString call.
                    return RangeHelper.LowerBoundMinimum<string>(GetRanges<string>(rangeString, dataType));
                // Boolean, OctetString and IQ24 end here with ArgumentException.
                default:
                    throw new ArgumentException($"Data type {dataType} is not supported.", nameof(dataType));
            }
        }

        /// <summary>
        /// Returns the largest upper bound over all ranges, for example "2..5;0..1" gives "5"; an
        /// empty range string gives an empty result.
        /// </summary>
        public static string GetUpperBoundMaximum(string rangeString, DataType dataType)
        {
            // Mirrors GetLowerBoundMinimum, with the same empty-text shortcut and the same pairing
            // of DataType to CLR type, but searches the upper bounds instead.
            if (string.IsNullOrEmpty(rangeString))
            {
                return string.Empty;
            }

            switch (dataType)
            {
                case DataType.Char:
                    // For Char, "a..c;x" gives "x" as the largest upper bound, shown as a
                    // one-character string.
                    return RangeHelper.UpperBoundMaximum<char>(GetRanges<char>(rangeString, dataType)).ToString();
                case DataType.Int8:
                    return RangeHelper.UpperBoundMaximum<sbyte>(GetRanges<sbyte>(rangeString, dataType)).ToString();
                case DataType.UInt8:
                    return RangeHelper.UpperBoundMaximum<byte>(GetRanges<byte>(rangeString, dataType)).ToString();
                case DataType.Int16:
                    return RangeHelper.UpperBoundMaximum<short>(GetRanges<short>(rangeString, dataType)).ToString();
                case DataType.UInt16:
                    return RangeHelper.UpperBoundMaximum<ushort>(GetRanges<ushort>(rangeString, dataType)).ToString();
                case DataType.Int32:
                    return RangeHelper.UpperBoundMaximum<int>(GetRanges<int>(rangeString, dataType)).ToString();
                case DataType.UInt32:
                    return RangeHelper.UpperBoundMaximum<uint>(GetRanges<uint>(rangeString, dataType)).ToString();
                case DataType.Float:
                    return RangeHelper.UpperBoundMaximum<float>(GetRanges<float>(rangeString, dataType)).ToString();
                case DataType.Int64:
                    return RangeHelper.UpperBoundMaximum<long>(GetRanges<long>(rangeString, dataType)).ToString();
                case DataType.UInt64:
                    return RangeHelper.UpperBoundMaximum<ulong>(GetRanges<ulong>(rangeString, dataType)).ToString();
                case DataType.Double:
                    return RangeHelper.UpperBoundMaximum<double>(GetRanges<double>(rangeString, dataType)).ToString();
                case DataType.Ascii:
                case DataType.Unicode:
                    // As in the lower-bound search, string bounds are returned as written, with no
                    // formatting.
                    return RangeHelper.UpperBoundMaximum<string>(GetRanges<string>(rangeString, dataType));
                default:
                    // Also reached for Boolean, OctetString and IQ24, so these types need a check
                    // before their bounds are asked for.
                    throw new ArgumentException($"Data type {dataType} is not supported.", nameof(dataType));
            }
        }
    }
}
