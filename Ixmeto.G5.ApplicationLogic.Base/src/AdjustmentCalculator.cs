using System;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Class for calculating adjustment values.
    /// </summary>
    public class AdjustmentCalculator
    {
        /// <summary>
        /// Calculates the offset adjustment value for an ADC.
        /// </summary>
        /// <param name="rawValue">The raw value of the ADC.</param>
        /// <returns>The offset adjustment value.</returns>
        public static float AdcOffsetAdjustment(int rawValue)
        {
            // The offset is the negated raw reading, e.g. a raw value of 12 at zero input gives an
            // offset of -12, so that raw plus offset is 0.
            return rawValue * -1;
        }

        /// <summary>
        /// Calculates an ADC gain adjustment value with adding an old gain adjustment value.
        /// </summary>
        /// <param name="referenceValue">Reference value to which the ADC should be adjusted to.</param>
        /// <param name="outputValue">The current ADC output with old gain.</param>
        /// <param name="oldGain">The old gain adjustment value.</param>
        /// <returns>The gain adjustment value.</returns>
        public static float AdcGainAdjustmentWithOldGain(float referenceValue, float outputValue, float oldGain)
        {
            // Calls the float overload: result = reference * oldGain / output, e.g. 10 * 1.0 / 9.8
            // gives about 1.0204.
            return GainAdjustment(referenceValue, outputValue, oldGain);
        }

        /// <summary>
        /// Calculates an ADC gain adjustment value with an offset adjustment value.
        /// </summary>
        /// <param name="referenceValue">Reference value to which the ADC should be adjusted to.</param>
        /// <param name="rawValue">The raw value of the ADC.</param>
        /// <param name="offset">The offset adjustment value.</param>
        /// <returns>The gain adjustment value.</returns>
        public static float AdcGainAdjustmentWithOffset(float referenceValue, int rawValue, float offset)
        {
            // Calls the int overload because rawValue is an int: result = reference / (raw +
            // offset), e.g. 10 / (1012 - 12) = 0.01.
            return GainAdjustment(referenceValue, rawValue, offset);
        }

        /// <summary>
        /// Calculates a normalized offset value according to the settings-class of device control for a DAC.
        /// </summary>
        /// <param name="outputValue">Output value of the DAC in Volts or Ampere.</param>
        /// <param name="oldOffset">The old offset adjustment value.</param>
        /// <param name="outputMaximum">Maximum possible output value of the DAC.</param>
        /// <param name="outputMinimum">Minimum possible output value of the DAC.</param>
        /// <param name="adcResolution">The resolution of the ADC used for adjusting the DAC. Usually 16-Bit.</param>
        /// <returns>The normalized offset adjustment value.</returns>
        public static float DacNormalizedOffsetAdjustment(float outputValue, float oldOffset, float outputMaximum,
            float outputMinimum, ushort adcResolution)
        {
            var ret = 0F;
            try
            {
                // The output value is scaled to ADC counts and subtracted from the old offset,
                // e.g. 0.01 V with 16 bit over a 10 V span gives 0.01 * 65536 / 10 = 65.536, so an
                // old offset of 0 becomes -65.536.
                ret = oldOffset - (float) (outputValue *
                                           (Math.Pow(2, adcResolution) / (outputMaximum - outputMinimum)));
                // Float division never throws, so a zero span (maximum equal to minimum) shows up
                // as NaN or infinity; NaN is reported as an offset of 0.
                if (float.IsNaN(ret))
                {
                    ret = 0;
                }

                // Infinities are clamped to the largest finite floats so callers always get a
                // finite number.
                if (float.IsNegativeInfinity(ret))
                {
                    ret = float.MinValue;
                }

                if (float.IsPositiveInfinity(ret))
                {
                    ret = float.MaxValue;
                }
            }
            catch (DivideByZeroException)
            {
            }

            return ret;
        }

        /// <summary>
        /// Calculates a DAC gain adjustment value with adding an old gain adjustment value.
        /// </summary>
        /// <param name="referenceValue">Reference value to which the ADC should be adjusted to.</param>
        /// <param name="outputValue">The current DAC output with old gain.</param>
        /// <param name="oldGain">The old gain adjustment value.</param>
        /// <returns>The gain adjustment value.</returns>
        public static float DacGainAdjustmentWithOldGain(float referenceValue, float outputValue, float oldGain)
        {
            return GainAdjustment(referenceValue, outputValue, oldGain);
        }

        /// <summary>
        /// Calculates a gain adjustment of a specific channel of an ADC or DAC based on a reference value and the raw value (ADC) or output value (DAC) of the channel.
        /// </summary>
        /// <param name="referenceValue">Reference value to which the ADC or DAC channel should be adjusted to.</param>
        /// <param name="rawValue">The raw value in case of an ADC, the output value in case of a DAC.</param>
        /// <param name="offset">The offset adjustment value.</param>
        /// <returns>The gain adjustment value.</returns>
        private static float GainAdjustment(float referenceValue, int rawValue, float offset)
        {
            var ret = 0F;
            try
            {
                // The sum is float, so a zero sum gives infinity or NaN rather than an exception;
                // the checks below turn these into finite values.
                ret = referenceValue / (float) (rawValue + offset);
                // NaN appears with 0 / 0, that is a zero reference and raw plus offset equal to 0;
                // it is reported as a gain of 0.
                if (float.IsNaN(ret))
                {
                    ret = 0;
                }

                if (float.IsNegativeInfinity(ret))
                {
                    ret = float.MinValue;
                }

                if (float.IsPositiveInfinity(ret))
                {
                    ret = float.MaxValue;
                }
            }
            catch (DivideByZeroException)
            {
            }

            return ret;
        }

        /// <summary>
        /// Calculates a gain adjustment of a specific channel of an ADC or DAC based on a reference value and the raw value (ADC) or output value (DAC) of the channel.
        /// </summary>
        /// <param name="referenceValue">Reference value to which the ADC or DAC channel should be adjusted to.</param>
        /// <param name="outputValue">The raw value in case of an ADC, the output value in case of a DAC.</param>
        /// <param name="oldGain">The old gain adjustment value.</param>
        /// <returns>The gain adjustment value.</returns>
        private static float GainAdjustment(float referenceValue, float outputValue, float oldGain)
        {
            var ret = 0F;
            try
            {
                // With oldGain 1 and output equal to the reference the result is 1; an output of 0
                // yields infinity, clamped below.
                ret = referenceValue * oldGain / outputValue;
                if (float.IsNaN(ret))
                {
                    // NaN, e.g. from 0 * gain / 0, is reported as 0 instead of propagating.
                    ret = 0;
                }

                if (float.IsNegativeInfinity(ret))
                {
                    ret = float.MinValue;
                }

                if (float.IsPositiveInfinity(ret))
                {
                    ret = float.MaxValue;
                }
            }
            catch (DivideByZeroException)
            {
            }

            return ret;
        }
    }
}
