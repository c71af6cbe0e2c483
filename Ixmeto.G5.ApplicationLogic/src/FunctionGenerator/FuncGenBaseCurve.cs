/*
 * Holds the block settings and system constraints given at construction and leaves minimum,
 * maximum and input limiting to derived curves. The shared method clamps an amplitude or offset to
 * the system peak limit for the physical quantity chosen in the settings.
 */
using System;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    internal abstract class FuncGenBaseCurve : IFuncGenCurve
    {
        protected ISystemConstraints SystemConstraints { get; private set; }

        internal FuncGenBlockSettings Settings { get; private set; }

        protected FuncGenBaseCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
        {
            this.Settings = settings;
            this.SystemConstraints = systemConstraints;
        }

        public abstract float GetMaximalValue();

        public abstract float GetMinimalValue();

        public abstract double LimitInputValueToConstraints(double inputValue);

        /// <summary>
        /// Clamps only the magnitude and keeps the sign, so negative offsets are bounded
        /// symmetrically.
        /// </summary>
        public double LimitAmplitudeAndOffsetToConstraints(double amplitudeOffset)
        {
            var result = amplitudeOffset;

            // Any quantity without a case below is returned unchanged.
            switch (this.Settings.PhysicalReferencePresetType)
            {
                case Common.FunctionGeneratorPhysicalQuantity.Voltage:
                    var maxVoltage = this.SystemConstraints.GetMaximalSystemVoltagePeakValue();
                    // With a limit of 10, an input of -12 becomes 10 * -1 = -10, while exactly -10
                    // passes unchanged because the comparison is strict.
                    result = Math.Abs(amplitudeOffset) > maxVoltage ? maxVoltage * Math.Sign(amplitudeOffset) : amplitudeOffset;
                    break;
                case Common.FunctionGeneratorPhysicalQuantity.Current:
                    var maxCurrent = this.SystemConstraints.GetMaximalSystemCurrentPeakValue();
                    result = Math.Abs(amplitudeOffset) > maxCurrent ? maxCurrent * Math.Sign(amplitudeOffset) : amplitudeOffset;
                    break;
                case Common.FunctionGeneratorPhysicalQuantity.Power:
                    var maxPower = this.SystemConstraints.GetMaximalSystemPowerPeakValue();
                    result = Math.Abs(amplitudeOffset) > maxPower ? maxPower * Math.Sign(amplitudeOffset) : amplitudeOffset;
                    break;
            }

            return result;
        }
    }
}
