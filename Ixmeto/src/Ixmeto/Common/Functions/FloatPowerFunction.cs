using System;
using Ixmeto.Common.DeepCloneable;
using UnitsNet.Units;

namespace Ixmeto.Common.Functions
{
    /// <summary>
    /// Converts a power from the X unit to the Y unit with UnitsNet, and back in CalculateX.
    /// Example: X in Watt, Y in Milliwatt: CalculateY(2) = 2000 and CalculateX(2000) = 2.
    /// An Undefined unit gives NaN.
    /// </summary>
    public class FloatPowerFunction : Function, IFloatFunction, IObjectClone
    {
        public FloatPowerFunction(EPowerUnit xPowerUnit, EPowerUnit yPowerUnit)
        {
            XPowerUnit = xPowerUnit;
            YPowerUnit = yPowerUnit;
        }

        private EPowerUnit XPowerUnit { get; }

        private EPowerUnit YPowerUnit { get; }

        public float CalculateY(float x)
        {
            return Convert(x, XPowerUnit, YPowerUnit);
        }

        public float CalculateX(float y)
        {
            return Convert(y, YPowerUnit, XPowerUnit);
        }

        private static float Convert(float value, EPowerUnit from, EPowerUnit to)
        {
            // The EPowerUnit members carry UnitsNet's PowerUnit names.
            if (!Enum.TryParse(from.ToString(), out PowerUnit fromUnit) || !Enum.TryParse(to.ToString(), out PowerUnit toUnit)
                || from == EPowerUnit.Undefined || to == EPowerUnit.Undefined)
            {
                return float.NaN;
            }

            return (float)UnitsNet.Power.From(value, fromUnit).As(toUnit);
        }

        public bool IsMonotonic()
        {
            return true;
        }

        public object CloneStructure(ObjectPool pool)
        {
            return new FloatPowerFunction(XPowerUnit, YPowerUnit);
        }
    }
}
