/*
 * Converts a float resistance between two units that are fixed at construction, using UnitsNet for
 * the arithmetic. CalculateY reads its argument in the X unit and returns it in the Y unit, and
 * CalculateX does the reverse. Both first map the project's own unit enum to the UnitsNet unit
 * through ParseElectricResistanceUnit. They then read the UnitsNet property that matches the
 * output unit and narrow that double to float. The units are read-only, so a clone made by
 * CloneStructure converts the same way.
 */
using Ixmeto.Common.DeepCloneable;
using UnitsNet;
using UnitsNet.Units;

namespace Ixmeto.Common.Functions
{
    public class FloatElectricResistanceFunction : Function, IFloatFunction, IObjectClone
    {
        public FloatElectricResistanceFunction(EElectricResistanceUnit xElectricResistanceUnit,
            EElectricResistanceUnit yElectricResistanceUnit)
        {
            XElectricResistanceUnit = xElectricResistanceUnit;
            YElectricResistanceUnit = yElectricResistanceUnit;
            // A clone gets this name again, since CloneStructure passes only the two units.
            Name = "FloatElectricResistanceFunction";
        }

        public string Name { get; set; }

        private EElectricResistanceUnit XElectricResistanceUnit { get; }

        private EElectricResistanceUnit YElectricResistanceUnit { get; }

        /// <summary>
        /// Example: X unit Kiloohm, Y unit Ohm and x = 2 give From(2, Kiloohm), whose Ohms is 2000,
        /// so 2000f is returned.
        /// </summary>
        public float CalculateY(float x)
        {
            // The input unit goes through ParseElectricResistanceUnit, so Undefined on the input side
            // is read as Gigaohm.
            var inputElectricResistanceUnit = ParseElectricResistanceUnit(XElectricResistanceUnit);

            var inputElectricResistance = UnitsNet.ElectricResistance.From(x, inputElectricResistanceUnit);

            if (YElectricResistanceUnit == EElectricResistanceUnit.Gigaohm)
            {
                // The double from UnitsNet is cast to float, so results beyond float range become
                // infinity and very small ones lose precision or become zero.
                return (float)inputElectricResistance.Gigaohms;
            }
            else if (YElectricResistanceUnit == EElectricResistanceUnit.Kiloohm)
            {
                return (float)inputElectricResistance.Kiloohms;
            }
            else if (YElectricResistanceUnit == EElectricResistanceUnit.Megaohm)
            {
                return (float)inputElectricResistance.Megaohms;
            }
            else if (YElectricResistanceUnit == EElectricResistanceUnit.Milliohm)
            {
                return (float)inputElectricResistance.Milliohms;
            }
            else if (YElectricResistanceUnit == EElectricResistanceUnit.Ohm)
            {
                return (float)inputElectricResistance.Ohms;
            }

            // Reached when the output unit is Undefined or any value not listed above.
            return float.NaN;
        }

        /// <summary>
        /// With the same units, y = 2000 is read as 2000 ohms and returned as 2f kiloohms, undoing
        /// CalculateY up to float rounding.
        /// </summary>
        public float CalculateX(float y)
        {
            var inputElectricResistanceUnit = ParseElectricResistanceUnit(YElectricResistanceUnit);

            var inputElectricResistance = UnitsNet.ElectricResistance.From(y, inputElectricResistanceUnit);

            if (XElectricResistanceUnit == EElectricResistanceUnit.Gigaohm)
            {
                return (float) inputElectricResistance.Gigaohms;
            }
            else if (XElectricResistanceUnit == EElectricResistanceUnit.Kiloohm)
            {
                return (float) inputElectricResistance.Kiloohms;
            }
            else if (XElectricResistanceUnit == EElectricResistanceUnit.Megaohm)
            {
                return (float) inputElectricResistance.Megaohms;
            }
            else if (XElectricResistanceUnit == EElectricResistanceUnit.Milliohm)
            {
                return (float) inputElectricResistance.Milliohms;
            }
            else if (XElectricResistanceUnit == EElectricResistanceUnit.Ohm)
            {
                return (float) inputElectricResistance.Ohms;
            }

            // Same as CalculateY: an X unit of Undefined or an unlisted value gives NaN.
            return float.NaN;
        }

        /// <summary>
        /// Maps each named member one to one onto the UnitsNet unit of the same name; only the
        /// input side of each conversion goes through this.
        /// </summary>
        private ElectricResistanceUnit ParseElectricResistanceUnit(EElectricResistanceUnit electricResistanceUnit)
        {
            if (electricResistanceUnit == EElectricResistanceUnit.Gigaohm)
            {
                return ElectricResistanceUnit.Gigaohm;
            }
            else if (electricResistanceUnit == EElectricResistanceUnit.Kiloohm)
            {
                return ElectricResistanceUnit.Kiloohm;
            }
            else if (electricResistanceUnit == EElectricResistanceUnit.Megaohm)
            {
                return ElectricResistanceUnit.Megaohm;
            }
            else if (electricResistanceUnit == EElectricResistanceUnit.Milliohm)
            {
                return ElectricResistanceUnit.Milliohm;
            }
            else if (electricResistanceUnit == EElectricResistanceUnit.Ohm)
            {
                return ElectricResistanceUnit.Ohm;
            }
            else if (electricResistanceUnit == EElectricResistanceUnit.Undefined)
            {
                // Undefined maps to Gigaohm only when it is the input unit. As an output unit, Undefined
                // still gives NaN.
                return ElectricResistanceUnit.Gigaohm;
            }

            // UnitsNet 5 has no Undefined member; the zero value names no unit, and converting
            // from it throws.
            return default;
        }

        /// <summary>
        /// For the listed units, each conversion multiplies by a positive factor, so a larger input
        /// gives a larger output.
        /// </summary>
        public bool IsMonotonic()
        {
            return true;
        }

        /// <summary>
        /// The pool is not used; the copy shares no state with this instance because both units are
        /// enum values.
        /// </summary>
        public object CloneStructure(ObjectPool pool)
        {
            return new FloatElectricResistanceFunction(XElectricResistanceUnit, YElectricResistanceUnit);
        }
    }
}
