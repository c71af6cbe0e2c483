/*
 * Clamps function generator AAP settings to the limits reported by SystemConstraints: the input
 * scale percentage, the input filter cut-off frequency and the raw input value. For the scale and
 * the input value, Settings.AapInputType selects the voltage, current or power range. Any other
 * type leaves both bounds at zero. All three methods return a clamped value and change no state.
 */
using System.Linq;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    /// <summary>
    /// Represents a point based curve.
    /// </summary>
    internal class FuncGenAapCurve : FuncGenPointBasedCurve
    {

        #region constructor(s)

        /// <summary>
        /// Passes the settings and constraints straight to the point-based base curve; Settings and
        /// SystemConstraints are not declared in this class.
        /// </summary>
        internal FuncGenAapCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints) :
            base(settings, systemConstraints)
        {
        }

        #endregion constructor(s)

        #region private methods

        /// <summary>
        /// Treats the argument as a percentage applied to the data point X values (Item1) and
        /// bounds it so the scaled smallest and largest X stay within the system range. Example:
        /// maximum voltage 10, largest X 20 and scale 80 give 16 &gt; 10, so the result is 10 / 20
        /// * 100 = 50.
        /// </summary>
        internal float LimitAapInputScaleToConstraints(float aapInputScaleValue)
        {
            var maxValue = 0.0f;
            var minValue = 0.0f;
            var newValue = aapInputScaleValue;
            // With no data points both extremes are 0, so any bound check that then fires sets the
            // result to 0 rather than dividing by zero.
            var minDataPointValue = (Settings.DataPoints.Count > 0) ? Settings.DataPoints.Min(dataPoint => dataPoint.Item1) : 0.0f;
            var maxDataPointValue = (Settings.DataPoints.Count > 0) ? Settings.DataPoints.Max(dataPoint => dataPoint.Item1) : 0.0f;

            switch (Settings.AapInputType)
            {
                case FunctionGeneratorPhysicalQuantity.Voltage:
                    maxValue = SystemConstraints.GetMaximalSystemVoltage();
                    minValue = SystemConstraints.GetMinimalSystemVoltage();
                    break;

                case FunctionGeneratorPhysicalQuantity.Current:
                    maxValue = SystemConstraints.GetMaximalSystemCurrent();
                    minValue = SystemConstraints.GetMinimalSystemCurrent();
                    break;

                case FunctionGeneratorPhysicalQuantity.Power:
                    maxValue = SystemConstraints.GetMaximalSystemPower();
                    minValue = SystemConstraints.GetMinimalSystemPower();
                    break;
            }

            // AAP Input scale is in % of minimal/maximal data point value
            if (aapInputScaleValue < 0.0f)
            {
                newValue = 0.0f;
            }

            // Each check tests the original argument, not newValue, so a later check overrides an
            // earlier one. The maximum check runs last and wins when both fire.
            if ((aapInputScaleValue / 100.0f) * minDataPointValue < minValue)
            {
                // A smallest X of zero would make the division below infinite, so the scale falls
                // back to 0.
                if (minDataPointValue.AlmostEquals(0.0f, float.Epsilon))
                {
                    newValue = 0.0f;
                }
                else
                {
                    // Inverts the scaling to find the percentage at which the smallest X lands
                    // exactly on minValue: minValue -5 and smallest X -10 give 50.
                    newValue = minValue / minDataPointValue * 100.0f;
                }
            }

            if (maxValue < ((aapInputScaleValue / 100.0f) * maxDataPointValue))
            {
                if (maxDataPointValue.AlmostEquals(0.0f, float.Epsilon))
                {
                    newValue = 0.0f;
                }
                else
                {
                    newValue = maxValue / maxDataPointValue * 100.0f;
                }
            }

            return newValue;
        }

        internal float LimitAapInputFilterCutOffFrequencyToConstraints(float aapInputFilterCutOffFrequencyValue)
        {
            // This is a plain clamp between the system filter frequency limits. If the minimum
            // exceeded the maximum, the maximum check runs second and wins.
            var maxValue = SystemConstraints.GetMaximalAapInputFilterFrequency();
            var minValue = SystemConstraints.GetMinimalAapInputFilterFrequency();
            var newValue = aapInputFilterCutOffFrequencyValue;

            if (newValue < minValue)
            {
                newValue = minValue;
            }

            if (newValue > maxValue)
            {
                newValue = maxValue;
            }

            return newValue;
        }

        /// <inheritdoc/>
        public override double LimitInputValueToConstraints(double inputValue)
        {
            // Both bounds stay 0 for an input type outside the three handled cases, so the value
            // is then clamped to 0.
            var maxValue = 0.0;
            var minValue = 0.0;
            var newValue = inputValue;

            switch (Settings.AapInputType)
            {
                case FunctionGeneratorPhysicalQuantity.Voltage:
                    maxValue = SystemConstraints.GetMaximalSystemVoltage();
                    minValue = SystemConstraints.GetMinimalSystemVoltage();
                    break;

                case FunctionGeneratorPhysicalQuantity.Current:
                    maxValue = SystemConstraints.GetMaximalSystemCurrent();
                    minValue = SystemConstraints.GetMinimalSystemCurrent();
                    break;

                case FunctionGeneratorPhysicalQuantity.Power:
                    maxValue = SystemConstraints.GetMaximalSystemPower();
                    minValue = SystemConstraints.GetMinimalSystemPower();
                    break;
            }

            if (newValue < minValue)
            {
                newValue = minValue;
            }

            if (newValue > maxValue)
            {
                newValue = maxValue;
            }

            return newValue;
        }

        #endregion private methods
    }
}
