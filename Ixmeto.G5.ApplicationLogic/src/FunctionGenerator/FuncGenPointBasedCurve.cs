using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    internal abstract class FuncGenPointBasedCurve : FuncGenBaseCurve
    {
        internal FuncGenPointBasedCurve(FuncGenBlockSettings settings, ISystemConstraints systemConstraints)
            : base(settings, systemConstraints)
        { }

        /// <summary>
        /// Gets the maximal value of the curve on the general unit (for this block type)
        /// </summary>
        /// <returns>Maximal (general unit) value of the curve</returns>
        public override float GetMaximalValue()
        {
            // Takes the largest Item2 of the data points and scales it, e.g. points 0, 2 and 5
            // with scale 1.5 give 7.5. Empty DataPoints makes Max throw InvalidOperationException.
            return Settings.DataPoints.Max(x => x.Item2) * Settings.ScaleValue;
        }

        /// <summary>
        /// Gets the minimal value of the curve on the general unit (for this block type)
        /// </summary>
        /// <returns>Minimal (general unit) value of the curve</returns>
        public override float GetMinimalValue()
        {
            // Same rules as the maximum: the smallest Item2 is scaled, and empty data points
            // throw.
            return Settings.DataPoints.Min(x => x.Item2) * Settings.ScaleValue;
        }
    }
}
