using System;
using System.Collections.Generic;
using Ixmeto.Common.Functions;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// This class calculates the normalized voltage or absolute voltage according to a measurement or setting range of an analog input or output.
    /// </summary>
    public class AnalogInputOutputRangeConverter
    {
        /// <summary>
        /// This field holds the minimum value of normalized input and output values.
        /// </summary>
        private const float NormalizedRangeMinimum = 0;

        /// <summary>
        /// This field holds the maximum value of normalized input and output values.
        /// </summary>
        private const float NormalizedRangeMaximum = 1;

        /// <summary>
        /// The Dictionary holding the minimal and maximal absolute voltage of analog input ranges.
        /// </summary>
        private static readonly Dictionary<AnalogInputRange, Tuple<float, float>> AnalogInputRanges =
            new Dictionary<AnalogInputRange, Tuple<float, float>>
            {
                {AnalogInputRange.Range0, new Tuple<float, float>(-10.24F, 10.24F)},
                {AnalogInputRange.Range1, new Tuple<float, float>(-5.12F, 5.12F)},
                {AnalogInputRange.Range2, new Tuple<float, float>(-2.56F, 2.56F)},
                {AnalogInputRange.Range3, new Tuple<float, float>(0.0F, 10.24F)},
                {AnalogInputRange.Range4, new Tuple<float, float>(0.0F, 5.12F)},
            };

        /// <summary>
        /// The Dictionary holding the minimal and maximal absolute voltage of analog output ranges.
        /// </summary>
        private static readonly Dictionary<AnalogOutputRange, Tuple<float, float>> AnalogOutputRanges =
            new Dictionary<AnalogOutputRange, Tuple<float, float>>
            {
                {AnalogOutputRange.Range0, new Tuple<float, float>(0.0F, 5.0F)},
                {AnalogOutputRange.Range1, new Tuple<float, float>(0.0F, 10.0F)},
                {AnalogOutputRange.Range2, new Tuple<float, float>(0.0F, 10.8F)},
                {AnalogOutputRange.Range3, new Tuple<float, float>(-5.0F, 5.0F)},
                {AnalogOutputRange.Range4, new Tuple<float, float>(-10.0F, 10.0F)},
                {AnalogOutputRange.Range5, new Tuple<float, float>(-10.8F, 10.8F)}
            };

        /// <summary>
        /// This method gets an absolute voltage based on a range and a normalized voltage.
        /// </summary>
        /// <param name="range">Analog input range.</param>
        /// <param name="normalizedVoltage">The normalized voltage (between 0 and 1).</param>
        /// <returns>The absolute voltage.</returns>
        public static float GetAnalogInputAbsoluteVoltage(AnalogInputRange range, float normalizedVoltage)
        {
            // Check if input range is supported
            if (!AnalogInputRanges.ContainsKey(range))
            {
                // Every public method checks the range first and throws ArgumentException for enum
                // values missing from the table, so a new enum member needs a table entry to be
                // usable.
                throw new ArgumentException("Input-Range not supported.", nameof(range));
            }

            // Check if normalized voltage is 0 <= x <= 1. If not, throw exception.
            if (normalizedVoltage < NormalizedRangeMinimum || NormalizedRangeMaximum < normalizedVoltage)
            {
                // The bounds are inclusive: 0 and 1 are accepted, anything outside throws before
                // conversion.
                throw new ArgumentOutOfRangeException(nameof(normalizedVoltage));
            }

            // Calculate absolute voltage based on input range and normalized voltage and return the value.
            return GetAnalogInputVoltageConversionFunction(range).CalculateY(normalizedVoltage);
        }

        /// <summary>
        /// This method gets the absolute maximum voltage based on a given analog input range.
        /// </summary>
        /// <param name="range">Analog input range.</param>
        /// <returns>The absolute maximum voltage.</returns>
        public static float GetAnalogInputMaximumAbsoluteVoltage(AnalogInputRange range)
        {
            // Check if input range is supported
            if (!AnalogInputRanges.ContainsKey(range))
            {
                // Item2 of each tuple is the maximum, Item1 the minimum.
                throw new ArgumentException("Input-Range not supported.", nameof(range));
            }

            // Get the maximum value of the analog input range.
            return AnalogInputRanges[range].Item2;
        }

        /// <summary>
        /// This method gets the absolute minimum voltage based on a given analog input range.
        /// </summary>
        /// <param name="range">Analog input range.</param>
        /// <returns>The absolute minimum voltage.</returns>
        public static float GetAnalogInputMinimumAbsoluteVoltage(AnalogInputRange range)
        {
            // Check if input range is supported
            if (!AnalogInputRanges.ContainsKey(range))
            {
                throw new ArgumentException("Input-Range not supported.", nameof(range));
            }

            // Get the minimum value of the analog input range.
            return AnalogInputRanges[range].Item1;
        }

        /// <summary>
        /// This method gets a normalized voltage based on a range and an absolute voltage.
        /// </summary>
        /// <param name="range">Analog input range.</param>
        /// <param name="absoluteVoltage">The absolute voltage.</param>
        /// <returns>The normalized voltage.</returns>
        public static float GetAnalogInputNormalizedVoltage(AnalogInputRange range, float absoluteVoltage)
        {
            // Check if input range is supported
            if (!AnalogInputRanges.ContainsKey(range))
            {
                // Rejects unknown ranges before the table is indexed, which would otherwise throw
                // KeyNotFoundException.
                throw new ArgumentException("Input-Range not supported.", nameof(range));
            }

            // Check if absolute voltage is inside the minimum and maximum of analog input range. If not, throw exception.
            if (absoluteVoltage < AnalogInputRanges[range].Item1 || AnalogInputRanges[range].Item2 < absoluteVoltage)
                throw new ArgumentOutOfRangeException(nameof(absoluteVoltage));

            // Calculate normalized voltage based on input range and absolute voltage and return the value.
            return GetAnalogInputVoltageConversionFunction(range).CalculateX(absoluteVoltage);
        }

        /// <summary>
        /// This method gets the conversion function that converts a normalized voltage to an absolute voltage and back based on a given analog input range.
        /// </summary>
        /// <param name="range">Analog input range.</param>
        /// <returns>
        /// The conversion function.
        /// X is a normalized voltage (between 0 and 1)
        /// Y is the absolute voltage based on the range, e.g. if range is -10.24 V to 10.24 V; an x of 0.5 results in y = 0 V.
        /// </returns>
        public static IFloatFunction GetAnalogInputVoltageConversionFunction(AnalogInputRange range)
        {
            // Check if input range is supported
            if (!AnalogInputRanges.ContainsKey(range))
            {
                throw new ArgumentException("Input-Range not supported.", nameof(range));
            }

            // Get the minimum and maximum value of the analog input range.
            var rangeMinimum = AnalogInputRanges[range].Item1;
            // The line runs through (0, minimum) and (1, maximum), e.g. for Range3 (0 V to 10.24
            // V) x = 0.25 gives 2.56 V, and CalculateX inverts it.
            var rangeMaximum = AnalogInputRanges[range].Item2;

            // Construct function y = m* (x - x1) + y1. In this specific case
            // y is the absolute voltage, x is the normalized voltage, m is (y2 - y1) / (x2 - x1),
            // x1 is the normalized input range minimum, y1 is the analog input minimum, x2 is the normalized input range maximum, y2 is the analog input range maximum.
            // X is a normalized voltage (between 0 and 1)
            // Y is the absolute voltage based on the range, e.g. if range is -10.24 V to 10.24 V; an x of 0.5 results in y = 0 V.
            return new FloatLinearFunction(NormalizedRangeMinimum, rangeMinimum, NormalizedRangeMaximum, rangeMaximum);
        }

        /// <summary>
        /// This method gets an absolute voltage based on a range and a normalized voltage.
        /// </summary>
        /// <param name="range">Analog output range.</param>
        /// <param name="normalizedVoltage">The normalized voltage (between 0 and 1).</param>
        /// <returns>The absolute voltage.</returns>
        public static float GetAnalogOutputAbsoluteVoltage(AnalogOutputRange range, float normalizedVoltage)
        {
            // Check if output range is supported
            if (!AnalogOutputRanges.ContainsKey(range))
            {
                // Same order of checks as for inputs: range first, then the 0 to 1 bound.
                throw new ArgumentException("Output-Range not supported.", nameof(range));
            }

            // Check if normalized voltage is 0 <= x <= 1. If not, throw exception.
            if (normalizedVoltage < NormalizedRangeMinimum || NormalizedRangeMaximum < normalizedVoltage)
            {
                // Inclusive bounds; values just outside 0 to 1 throw instead of being clamped.
                throw new ArgumentOutOfRangeException(nameof(normalizedVoltage));
            }

            // Calculate absolute voltage based on output range and normalized voltage and return the value.
            return GetAnalogOutputVoltageConversionFunction(range).CalculateY(normalizedVoltage);
        }

        /// <summary>
        /// This method gets the absolute maximum voltage based on a given analog output range.
        /// </summary>
        /// <param name="range">Analog output range.</param>
        /// <returns>The absolute maximum voltage.</returns>
        public static float GetAnalogOutputMaximumAbsoluteVoltage(AnalogOutputRange range)
        {
            // Check if output range is supported
            if (!AnalogOutputRanges.ContainsKey(range))
            {
                // Item2 of each tuple is the maximum, Item1 the minimum.
                throw new ArgumentException("Output-Range not supported.", nameof(range));
            }

            // Get the maximum value of the analog output range.
            return AnalogOutputRanges[range].Item2;
        }

        /// <summary>
        /// This method gets the absolute minimum voltage based on a given analog output range.
        /// </summary>
        /// <param name="range">Analog output range.</param>
        /// <returns>The absolute minimum voltage.</returns>
        public static float GetAnalogOutputMinimumAbsoluteVoltage(AnalogOutputRange range)
        {
            // Check if output range is supported
            if (!AnalogOutputRanges.ContainsKey(range))
            {
                throw new ArgumentException("Output-Range not supported.", nameof(range));
            }

            // Get the minimum value of the analog output range.
            return AnalogOutputRanges[range].Item1;
        }

        /// <summary>
        /// This method gets a normalized voltage based on a range and an absolute voltage.
        /// </summary>
        /// <param name="range">Analog output range.</param>
        /// <param name="absoluteVoltage">The absolute voltage.</param>
        /// <returns>The normalized voltage.</returns>
        public static float GetAnalogOutputNormalizedVoltage(AnalogOutputRange range, float absoluteVoltage)
        {
            // Check if output range is supported
            if (!AnalogOutputRanges.ContainsKey(range))
            {
                // Unknown ranges throw ArgumentException before the table is indexed.
                throw new ArgumentException("Output-Range not supported.", nameof(range));
            }

            // Check if absolute voltage is inside the minimum and maximum of analog output range. If not, throw exception.
            if (absoluteVoltage < AnalogOutputRanges[range].Item1 || AnalogOutputRanges[range].Item2 < absoluteVoltage)
                throw new ArgumentOutOfRangeException(nameof(absoluteVoltage));

            // Calculate normalized voltage based on output range and absolute voltage and return the value.
            return GetAnalogOutputVoltageConversionFunction(range).CalculateX(absoluteVoltage);
        }

        /// <summary>
        /// This method gets the conversion function that converts a normalized voltage to an absolute voltage and back based on a given analog output range.
        /// </summary>
        /// <param name="range">Analog output range.</param>
        /// <returns>
        /// The conversion function.
        /// X is a normalized voltage (between 0 and 1)
        /// Y is the absolute voltage based on the range, e.g. if range is -10 V to 10 V; an x of 0.5 results in y = 0 V.
        /// </returns>
        public static IFloatFunction GetAnalogOutputVoltageConversionFunction(AnalogOutputRange range)
        {
            // Check if output range is supported
            if (!AnalogOutputRanges.ContainsKey(range))
            {
                throw new ArgumentException("Output-Range not supported.", nameof(range));
            }

            // Get the minimum and maximum value of the analog output range.
            var rangeMinimum = AnalogOutputRanges[range].Item1;
            // For Range2 (0 V to 10.8 V) a normalized 0.5 gives 5.4 V; for Range5 (-10.8 V to 10.8
            // V) it gives 0 V.
            var rangeMaximum = AnalogOutputRanges[range].Item2;

            // Construct function y = m* (x - x1) + y1. In this specific case
            // y is the absolute voltage, x is the normalized voltage, m is (y2 - y1) / (x2 - x1),
            // x1 is the normalized output range minimum, y1 is the analog output minimum, x2 is the normalized output range maximum, y2 is the analog output range maximum.
            // X is a normalized voltage (between 0 and 1)
            // Y is the absolute voltage based on the range, e.g. if range is -10 V to 10 V; an x of 0.5 results in y = 0 V.
            return new FloatLinearFunction(NormalizedRangeMinimum, rangeMinimum, NormalizedRangeMaximum, rangeMaximum);
        }
    }
}
